using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter
{
	/// <summary>
	/// An in-game boost button. Fill shows the charge; a full one is ready to use.
	/// </summary>
	public class BoostGui : MonoBehaviour
	{
		public Image Fill;
		public string BoostName;

		public void OnReady()
		{
			Fill.fillAmount = 1;
		}

		/// <summary>
		/// A charged boost loads its ball into the shooter; one that isn't offers to buy it.
		/// </summary>
		public void BoostOnClick()
		{
			if (Fill.fillAmount < 1)
			{
				BuyBoostPanel.instance.SetUp(this);
				return;
			}
			PlayerHandler.instance.BoostBall = BoostName;
			Fill.fillAmount = 0;
		}
	}
}
