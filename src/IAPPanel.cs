/// <summary>
/// The in-app purchase shop. Found while hidden through IManageStart.
/// </summary>
public class IAPPanel : MenuPanel, IManageStart
{
	public static IAPPanel instance;

	/// <summary>
	/// Shown again once the shop closes.
	/// </summary>
	public MenuPanel ShowAfterClose;

	public static bool CanShow()
	{
		return instance != null && AnalyticsHandler.instance.IsIAPActive();
	}

	public int Priority()
	{
		return 0;
	}

	public void ManageStart()
	{
		instance = this;
	}

	public override void Hide()
	{
		base.Hide();
		MenuPanel showAfterClose = ShowAfterClose;
		ShowAfterClose = null;
		if (showAfterClose != null)
			showAfterClose.Show();
	}
}
