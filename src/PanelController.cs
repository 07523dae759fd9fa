using UnityEngine;

public class PanelController : MonoBehaviour
{
	public static PanelController instance;

	/// <summary>
	/// The open panel, or null when none is.
	/// </summary>
	public MenuPanel CurrentlyIn;
	public IAPPanel IAPShop;
	public MenuPanel GiftPanel;
	public GameCurrencyPanel GameCurrencyPanel;

	void Awake()
	{
		instance = this;
	}
}
