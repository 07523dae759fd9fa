/*
 * Sells the Super Aim upgrade for 12 from the "cur" PlayerPrefs balance. ShowOnClick opens the
 * panel only during play, with no other panel open and Super Aim not yet owned. BuyOnClick either
 * sets PlayerHandler's Super Aim flag and hides the plus icon, or routes to the IAP panel when
 * funds are short. The shared currency panel is shown while this panel is open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter
{
	public class BuyUpgradePanel : MenuPanel
	{
		const int SuperAimPrice = 12;

		public GameObject PlusIcon;

		public void ShowOnClick()
		{
			// Any of these conditions makes the click do nothing; no sound plays and the panel
			// stays hidden.
			if (GameHandler.instance.IsGameOver || PanelController.instance.CurrentlyIn != null || PlayerHandler.instance.IsSuperAim) {
				return;
			}
			gameObject.SetActive(true);
			// Looks up the price label by its exact child name each time, so renaming that child
			// breaks this with a null reference.
			transform.Find("Text - Price").GetComponent<Text>().text = "Only " + SuperAimPrice;
			Show();
			Audio.instance.playSound("Click", 0.05f);
		}


		public void BuyOnClick()
		{
			// Blocks purchases while the panel is animating and a second purchase once Super Aim
			// is owned.
			if (IsMoving || PlayerHandler.instance.IsSuperAim) {
				return;
			}
			Audio.instance.playSound("Click", 0.05f);
			int currencyAmount = PlayerPrefs.GetInt("cur");
			if (SuperAimPrice > currencyAmount)
			{
				if (IAPPanel.CanShow())
				{
					// Makes the IAP panel return to this one after it closes.
					IAPPanel.instance.ShowAfterClose = this;
					Hide();
					IAPPanel.instance.Show();
				}
			}
			else
			{
				currencyAmount = currencyAmount - SuperAimPrice;
				PlayerPrefs.SetInt("cur", currencyAmount);
				PlayerHandler.instance.IsSuperAim = true;
				PlusIcon.SetActive(false);
				if (PanelController.instance.GameCurrencyPanel != null)
				{
					PanelController.instance.GameCurrencyPanel.UpdateAmount();
					PanelController.instance.GameCurrencyPanel.Hide();
				}
				Hide();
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
