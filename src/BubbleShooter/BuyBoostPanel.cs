/*
 * Handles the in-game purchase of a single boost for a fixed price of 9 from the "cur" PlayerPrefs
 * balance. SetUp stores the chosen BoostGui, fills in its name and image, and shows the panel.
 * OnClickBuy then either deducts the price and fires the boost, or hands off to the IAP panel when
 * the balance is too low. The shared currency panel is shown once the panel finishes entering and
 * hidden on close or after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter
{
	public class BuyBoostPanel : MenuPanel,IManageStart
	{
		/// <summary>
		/// Set by SetInstance, so the last panel to run Awake or ManageStart wins.
		/// </summary>
		public static BuyBoostPanel instance;

		public Text BoostName;
		public Text BoostPrice;
		public Image BoostImage;
		BoostGui currentBoost;
		
		public int Priority(){

			return 0;
		}
		
		public void ManageStart()
		{
			SetInstance();
		}

		public void Awake()
		{
			SetInstance();
		}
		
		public void SetInstance()
		{
			instance = this;
		}
		
		void Start ()
		{
			// The text shows the literal price 9, which matches the amount OnClickBuy checks and
			// deducts.
			BoostPrice.text = "Only "+9;
		}

		public void SetUp(BoostGui boost)
		{
			currentBoost = boost;
			BoostImage.sprite = boost.Fill.sprite;
			BoostName.text = "Buy " + boost.BoostName;
			Show();
		}

		public void OnClickBuy()
		{
			// Clicks are ignored while the panel is animating.
			if (!IsMoving)
			{
				Audio.instance.playSound("Click", 0.05f);
				int currencyAmount = PlayerPrefs.GetInt("cur");
				if (9 > currencyAmount)
				{
					// If the IAP panel cannot be shown, the click does nothing and this panel
					// stays open.
					if (IAPPanel.CanShow())
					{
						// Makes the IAP panel reopen this one when it closes, so the purchase can
						// be retried.
						IAPPanel.instance.ShowAfterClose = this;
						Hide();
						IAPPanel.instance.Show();
					}
				}
				else
				{
					currencyAmount = currencyAmount - 9;
					PlayerPrefs.SetInt("cur", currencyAmount);
					// OnReady runs before BoostOnClick, so the boost is marked ready before it is
					// triggered. SetUp must have been called first, or currentBoost is null.
					currentBoost.OnReady();
					currentBoost.BoostOnClick();
					if (PanelController.instance.GameCurrencyPanel != null)
					{
						PanelController.instance.GameCurrencyPanel.UpdateAmount();
						PanelController.instance.GameCurrencyPanel.Hide();
					}
					Hide();
				}
			}
		}

		public void OnClickClose()
		{
			Audio.instance.playSound("Click", 0.05f);
			if (PanelController.instance.GameCurrencyPanel != null)
			{
				PanelController.instance.GameCurrencyPanel.Hide();
			}
			OnClickClosePanel();
		}

			
		public override void OnFinishEnter()
		{
			if (PanelController.instance.GameCurrencyPanel != null)
			{
				PanelController.instance.GameCurrencyPanel.Show();
			}
		}
	}
}
