/*
 * Buys boosts and the Super Aim upgrade through Host clicks, then checks the coins kept under cur,
 * what PlayerHandler holds and which panel PanelController reports as open; Open is null when no
 * panel shows.
 */
using System.Linq;
using BubbleShooter;
using UnityEngine;
using Xunit;

public class GameTests
{
	static MenuPanel Open => PanelController.instance.CurrentlyIn;

	[Fact]
	public void BuyABoost()
	{
		Host host = new Host("mlc=0", "cur=10");
		host.Click("Super Ball");
		Assert.Equal("Only 9", ((BuyBoostPanel)Open).BoostPrice.text);
		host.Click("Buy");
		// 10 coins minus the price of 9 leaves 1.
		Assert.Equal(1, PlayerPrefs.GetInt("cur"));
		Assert.Equal("Super Ball", PlayerHandler.instance.BoostBall);
		Assert.Equal(0, host.Find<BoostGui>().First().Fill.fillAmount);
		Assert.Null(Open);
		Assert.False(PanelController.instance.GameCurrencyPanel.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("iap=on")]
	[InlineData("iap=off")]
	public void BuyABoostWithTooFewCoins(string iap)
	{
		Host host = new Host("mlc=0", "cur=5", iap);
		host.Click("Super Ball");
		host.Click("Buy");
		Assert.Equal(5, PlayerPrefs.GetInt("cur"));
		// With purchases on, too few coins opens the shop over the boost panel, so it takes two
		// Close clicks to clear both.
		if (iap == "iap=on")
		{
			Assert.IsType<IAPPanel>(Open);
			host.Click("Close");
		}
		Assert.IsType<BuyBoostPanel>(Open);
		host.Click("Close");
		Assert.Null(Open);
		Assert.Null(PlayerHandler.instance.BoostBall);
	}

	[Fact]
	public void BuySuperAim()
	{
		Host host = new Host("mlc=0", "cur=20");
		host.Click("Super Aim");
		Assert.Equal("Only 12", Open.transform.Find("Text - Price").GetComponent<UnityEngine.UI.Text>().text);
		host.Click("Buy");
		// 20 coins minus the price of 12 leaves 8.
		Assert.Equal(8, PlayerPrefs.GetInt("cur"));
		Assert.True(PlayerHandler.instance.IsSuperAim);
		Assert.Null(Open);
		host.Click("Super Aim");
		// Once Super Aim is owned, its button opens no panel and its plus icon is hidden.
		Assert.Null(Open);
		Assert.False(host.Find<BuyUpgradePanel>().First().PlusIcon.activeSelf);
	}

	[Theory]
	[InlineData("cur=5", false)]
	[InlineData("cur=20", true)]
	public void SuperAimWithTooFewCoinsOpensTheShopAndNotWhenTheGameIsOver(string coins, bool gameOver)
	{
		Host host = new Host("mlc=0", coins);
		if (gameOver)
			OverRideEvents.instance.OnDidntGetMoreMoves();
		host.Click("Super Aim");
		host.Click("Buy");
		// At 5 coins, under the price of 12, the shop opens; after game over, even 20 coins buy
		// nothing and no panel stays open.
		Assert.Equal(gameOver ? null : typeof(IAPPanel), Open?.GetType());
		Assert.False(PlayerHandler.instance.IsSuperAim);
	}
}
