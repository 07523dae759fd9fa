/*
 * Plays the map through Host: the tile segments and labels it lays out, where it scrolls on start
 * and when dragged, how level and gift clicks open panels, the gift's schedule, the shop and
 * privacy buttons, and cloud drift. MapY is the map parent's local y, which the cases compare with
 * GetLevelPosition for the level in focus. The assembly attribute stops cases from running in
 * parallel; they all share static singletons, PlayerPrefs and Input.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
	static MapPositioner Map => MapPositioner.instance;

	static float MapY => Map.MapsParent.localPosition.y;

	static MenuPanel Open => PanelController.instance.CurrentlyIn;

	/// <summary>
	/// Gives the first level from 1 to 300 whose button position matches the gift within the
	/// tolerance of Vector3 ==, or 0 when none does.
	/// </summary>
	static int GiftAt()
	{
		return Enumerable.Range(1, 300).FirstOrDefault(l => Map.GetLevelButtonPosition(l) == Map.Gift.transform.localPosition);
	}

	[Fact]
	public void MapStartLaysTilesAndFocusesOnTheReachedLevel()
	{
		Host host = new Host("mlc=25");
		string screen = host.Screen();
		Assert.Contains("segment 0: 1 2 3 4 5 6 7 8 9 10 11", screen);
		// Locked levels carry an x: with 25 completed, 26 is open and 27 and 28 are locked.
		Assert.Contains("segment 2: 23 24 25 26 27x 28x", screen);
		Assert.Equal(Map.GetLevelPosition(25), MapY, 2);
		Assert.Contains("gift at level 29, locked, finger hidden", screen);
		Assert.True(MapDrag.instance.MoreComingSoon.transform.localPosition.y > Map.GetLevelButtonPosition(299).y);

		host.Click("level 26");
		host.Click("Play");
		SceneManager.LoadScene("Map");
		host.Frames(2);
		// After level 26 is played and the map reloads, the focus moves to 26.
		Assert.Equal(Map.GetLevelPosition(26), MapY, 2);
	}

	[Fact]
	public void FirstStartPlaysLevelOne()
	{
		Host host = new Host("mlc=0");
		// With no level completed, the start skips the map and opens level 1 in the game scene.
		Assert.StartsWith("scene GameBbl", host.Screen());
		Assert.Equal(1, BubbleShooter.GameHandler.LevelNumber);
	}

	[Fact]
	public void BackFromAWinOpensTheNextLevelOnce()
	{
		Host host = new Host("mlc=12", "won");
		Assert.Equal("Level 13", ((StartGamePanel)Open).LevelText.text);
		SceneManager.LoadScene("Map");
		host.Frames(2);
		// The won setting opens level 13's start panel only on the first map load; a reload opens
		// nothing.
		Assert.Null(Open);
	}

	/// <summary>
	/// Each row gives a case in which no panel opens: 13 completed, all 300 completed, or a reward
	/// action waiting on ContactUsHandler.
	/// </summary>
	[Theory]
	[InlineData(13, false)]
	[InlineData(300, false)]
	[InlineData(12, true)]
	public void BackFromAWinOpensNothingAtTheGiftTheLastLevelOrAPendingReward(int levelsCompleted, bool rewardPending)
	{
		Host host = new Host("mlc=" + levelsCompleted);
		if (rewardPending)
			ContactUsHandler.instance.rewardShowAction = () => { };
		MapPositioner.ArrivedFromLevelWon = true;
		SceneManager.LoadScene("Map");
		host.Frames(2);
		Assert.Null(Open);
	}

	[Fact]
	public void DragScrollsCoastsAndRelabelsTiles()
	{
		Host host = new Host("mlc=25");
		float start = MapY;
		host.Drag(500);
		// Ending more than 500 above the start shows the map keeps coasting after the drag.
		Assert.True(MapY > start + 500);
		host.Drag(-3500);
		// Scrolling back down relabels the tiles: segment 3 shows locked 34 and 35, and no active
		// button shows level 1.
		Assert.Contains("segment 3: 34x 35x", host.Screen());
		Assert.DoesNotContain(host.Find<LevelButton>(), b => b.LevelId == 1 && b.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(15, false)]
	[InlineData(25, true)]
	public void DragUnderATenthOfAUnitIsATap(float pixels, bool moves)
	{
		Host host = new Host("mlc=25");
		float start = MapY;
		host.Drag(pixels);
		// 15 pixels counts as a tap and 25 scrolls, so the threshold lies between them.
		Assert.Equal(moves, MapY != start);
	}

	[Fact]
	public void DragStopsAtTheTopAndAtTheLastLevel()
	{
		Host host = new Host("mlc=5", "max=20");
		host.Drag(5000);
		// The top stop is 20% of the map height; with 20 as the last level, the bottom stop is
		// level 20's position plus 1% of the height.
		Assert.Equal(Map.mapSize.y * 0.2f, MapY, 2);
		host.Drag(-20000);
		Assert.Equal(Map.GetLevelPosition(20) + Map.mapSize.y * 0.01f, MapY, 2);
	}

	[Fact]
	public void NoDragWhileAPanelIsOpen()
	{
		Host host = new Host("mlc=25");
		host.Click("level 20");
		float start = MapY;
		host.Drag(500);
		Assert.Equal(start, MapY);
	}

	[Fact]
	public void PlayALevelLoadsItsFileLevel()
	{
		Host host = new Host("mlc=299");
		host.Click("level 300");
		host.Click("Play");
		Assert.StartsWith("scene GameBbl", host.Screen());
		Assert.Equal(300, BubbleShooter.GameHandler.LevelNumber);
		Assert.Equal(108, BubbleShooter.GameHandler.FileLevel);
		Assert.Equal(1, BubbleShooter.GameHandler.RepeatCount);
		Assert.NotNull(BubbleShooter.GameHandler.LevelJson);
	}

	[Theory]
	[InlineData("locked")]
	[InlineData("panel open")]
	[InlineData("dragging")]
	public void LevelClickIsIgnored(string when)
	{
		Host host = new Host("mlc=25");
		string level = "level 20";
		if (when == "locked")
			level = "level 27";
		else if (when == "panel open")
			host.Click("Shop");
		else
		{
			Input.mousePosition = new Vector3(540, 960, 0);
			// The button stays held after the pointer has moved 140 pixels, so the click arrives
			// mid-drag.
			Input.mouseHeld = true;
			host.Frames(1);
			Input.mousePosition = new Vector3(540, 1100, 0);
			host.Frames(1);
		}
		MenuPanel before = Open;
		host.Click(level);
		Assert.Same(before, Open);
	}

	[Fact]
	public void ClaimTheGiftThenItMovesToTheNextGiftLevel()
	{
		Host host = new Host("mlc=5", "cur=3");
		host.Click("Gift");
		GiftPanel panel = (GiftPanel)Open;
		Assert.Equal("two Coins!", panel.ItemDescription.text);
		Assert.Same(Map.Gift.Coin, panel.ItemImage.sprite);
		// 3 coins plus the gift's two make 5, and the currency label shows it.
		Assert.Equal(5, PlayerPrefs.GetInt("cur"));
		Assert.Equal("5", Common.instance.CurrencyText.text);
		host.Click("Close");
		Assert.Equal(8, GiftAt());
		Assert.False(Map.Gift.GetComponent<Button>().interactable);

		Map.Gift.level = 8;
		Map.Gift.test = true;
		host.Frames(90);
		Assert.Equal(16, GiftAt());
	}

	[Theory]
	[InlineData(0, 3, 5, false)]
	[InlineData(0, 5, 5, true)]
	[InlineData(5, 8, 8, true)]
	[InlineData(8, 30, 32, false)]
	[InlineData(8, 32, 32, true)]
	public void GiftLevels(int lastGift, int levelsCompleted, int giftLevel, bool claimable)
	{
		new Host("giftlvl=" + lastGift, "mlc=" + levelsCompleted);
		Assert.Equal(giftLevel, GiftAt());
		Assert.Equal(claimable, Map.Gift.GetComponent<Button>().interactable);
		Assert.Equal(claimable, Map.Gift.Finger.activeSelf);
	}

	[Fact]
	public void GiftPastTheLastLevelIsHidden()
	{
		new Host("giftlvl=16", "mlc=20", "max=20");
		Assert.False(Map.Gift.gameObject.activeSelf);
	}

	[Fact]
	public void GiftClicksAreIgnoredWhileAPanelIsOpen()
	{
		Host host = new Host("mlc=5");
		host.Click("Shop");
		host.Click("Gift");
		Assert.Equal(0, PlayerPrefs.GetInt("giftlvl"));
		Assert.IsType<IAPPanel>(Open);
	}

	[Fact]
	public void GiftInOtherGamesGivesCoinsOrABoost()
	{
		Host host = new Host("mlc=5", "type=BlockBlast");
		host.Click("Gift");
		string title = ((GiftPanel)Open).ItemDescription.text;
		// The title decides the coins: two for two Coins!, one for A Coin.
		Assert.Equal(title == "two Coins!" ? 2 : 1, PlayerPrefs.GetInt("cur"));
		Assert.Contains(title, new[] { "two Coins!", "A Coin" });
	}

	[Theory]
	[InlineData("iap=on", false, true)]
	[InlineData("iap=off", false, false)]
	[InlineData("iap=on", true, false)]
	public void ShopOpensOnlyWithNoPanelAndPurchasesActive(string iap, bool panelOpen, bool opens)
	{
		Host host = new Host("mlc=25", "cur=7", iap);
		Assert.Equal("7", Common.instance.CurrencyText.text);
		if (panelOpen)
			host.Click("level 20");
		host.Click("Shop");
		Assert.Equal(opens, Open is IAPPanel);
	}

	[Fact]
	public void PrivacyOpensThePolicyAddress()
	{
		Host host = new Host("mlc=25");
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Output is captured around the click because the privacy address is printed there;
		// Console.Out is restored before the asserts.
		Console.SetOut(output);
		host.Click("Privacy");
		Console.SetOut(console);
		Assert.Contains("OpenURL https://policy-host.example/privacy/doc.html", output.ToString());
	}

	[Theory]
	[InlineData(700, -1)]
	[InlineData(-700, 1)]
	public void CloudsDriftAndTurnOutsideTheirParent(float x, int direction)
	{
		Host host = new Host("mlc=25");
		FloatingCloud cloud = host.Find<FloatingCloud>().First();
		cloud.transform.localPosition = new Vector3(x, 0, 0);
		host.Frames(2);
		float turned = cloud.transform.localPosition.x;
		host.Frames(10);
		// A cloud placed 700 units to either side turns within two frames, then drifts back toward
		// zero over the next ten.
		Assert.Equal(direction, Math.Sign(cloud.transform.localPosition.x - turned));
	}
}
