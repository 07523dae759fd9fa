using UnityEngine.UI;
using System;

public class GiftPanel : MenuPanel
{
	public Text ItemDescription;
	public Image ItemImage;

	/// <summary>
	/// Runs once, when the panel is next closed.
	/// </summary>
	public Action OnClose;

	public override void Hide()
	{
		base.Hide();
		Action onClose = OnClose;
		OnClose = null;
		if (onClose != null)
			onClose();
	}
}
