using UnityEngine;

namespace BubbleShooter
{
	/// <summary>
	/// The shooter: Super Aim, and the boost ball loaded to be shot next.
	/// </summary>
	public class PlayerHandler : MonoBehaviour
	{
		public static PlayerHandler instance;

		public bool IsSuperAim;
		public string BoostBall;

		void Awake()
		{
			instance = this;
		}
	}
}
