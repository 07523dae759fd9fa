/*
 * Checks calls that work without any map input: Common's answers per game mode, the order in which
 * MangeStartChildren starts its children, the store description per game type, the
 * BubbleShooterOverrideEvents hooks, and how a map level maps to a file level and a repeat count.
 * Most cases build a Host from key=value settings and then read static singletons such as
 * OverRideEvents.instance and GameHandler.instance.
 */
using System.Collections.Generic;
using BubbleShooter;
using UnityEngine;
using Xunit;

public class CallTests
{
	[Theory]
	[InlineData(Common.EGAME_MODE.NORMAL, "Map", "", false, true)]
	[InlineData(Common.EGAME_MODE.TREE_EVENT, "TreeEventMap", "te", true, false)]
	[InlineData(Common.EGAME_MODE.HILL_EVENT, "HillEventMap", "he", true, false)]
	[InlineData(Common.EGAME_MODE.BONUS_LEVELS_EVENT, "Map", "ble", false, false)]
	public void GameModes(Common.EGAME_MODE mode, string mapScene, string prefix, bool hearts, bool tutorial)
	{
		// GAME_MODE is static, so each row overwrites it before the four lookups read it.
		Common.GAME_MODE = mode;
		Assert.Equal(mapScene, Common.GetMapSceneName());
		Assert.Equal(prefix, Common.GetCurrentGameModePrefix());
		Assert.Equal(hearts, Common.IsHeartsActive());
		Assert.Equal(tutorial, Common.CanShowTutorial());
	}

	class Subscriber : MonoBehaviour, IManageStart
	{
		/// <summary>
		/// Static, so every Subscriber appends to one list, and the list's order is the order
		/// ManageStart was called in.
		/// </summary>
		public static List<int> Started = new List<int>();
		public int priority;

		public int Priority()
		{
			return priority;
		}

		public void ManageStart()
		{
			Started.Add(priority);
		}
	}

	[Fact]
	public void OrderedStartCallsDirectChildrenHighestPriorityFirst()
	{
		Engine.Reset();
		Subscriber.Started.Clear();
		GameObject parent = new GameObject("Panels");
		parent.AddComponent<MangeStartChildren>();
		foreach (int priority in new[] { 1, 5, 3 })
		{
			GameObject child = new GameObject("Panel");
			child.transform.SetParent(parent.transform, false);
			// The priority-5 child is inactive yet comes first in the expected order, and the
			// grandchild's 9 never appears, so only direct children are started, inactive ones
			// included, highest priority first.
			child.SetActive(priority != 5);
			child.AddComponent<Subscriber>().priority = priority;
		}
		GameObject grandchild = new GameObject("Inner");
		grandchild.transform.SetParent(parent.transform.GetChild(0), false);
		grandchild.AddComponent<Subscriber>().priority = 9;
		Engine.Frame();
		Assert.Equal(new[] { 5, 3, 1 }, Subscriber.Started);
	}

	[Theory]
	[InlineData(ProjectSelector.GameType.BubbleShooter, false)]
	[InlineData(ProjectSelector.GameType.BlockBlast, true)]
	[InlineData(ProjectSelector.GameType.BlockBlast2, true)]
	public void StoreDescriptionOfTheGameType(ProjectSelector.GameType type, bool blockBlast)
	{
		new Host("mlc=5", "type=" + type);
		string description = BubbleDescriptions.GetDiscription("Zork Pop");
		Assert.Contains("Zork Pop", description);
		Assert.Equal(blockBlast, description.ToLower().Contains("toy"));
		// Splitting on the triple newline gives seven parts, so the description holds six such
		// breaks.
		Assert.Equal(6, description.Split("\n\n\n").Length - 1);
	}

	[Fact]
	public void BubbleShooterHooks()
	{
		new Host("mlc=0");
		OverRideEvents hooks = OverRideEvents.instance;
		new GameObject("Second").AddComponent<BubbleShooterOverrideEvents>();
		Assert.Same(hooks, OverRideEvents.instance);

		GameHandler game = GameHandler.instance;
		game.ScoreMade = 3500;
		Assert.Equal(3500, hooks.GetScore());
		// A score of 3500 is expected to earn two stars.
		Assert.Equal(2, hooks.GetStarsCount());
		hooks.OnDidntGetMoreMoves();
		Assert.True(game.IsGameOver);
		hooks.OnMoreMoves(hooks.GetMoreMovesAmounts()[0]);
		Assert.False(game.IsGameOver);
		Assert.Equal(30, game.Moves);
		Assert.Equal("Map", hooks.GetMapSceneName());
		Assert.Equal("GameBbl", hooks.GetGameSceneName());
		// The Hummer boost uses cur, the same key the coin count is stored under in the other
		// tests.
		Assert.Equal("cur", hooks.GetBoostKey((int)OverRideEvents.Boosts.Hummer));
		Assert.Same(ReferanceHandler.instance.Coin, hooks.GetBoostSprite((int)OverRideEvents.Boosts.Color_Bomb, null));
		Sprite origin = new Sprite(1, 1);
		// Index 0 hands back the sprite that was passed in.
		Assert.Same(origin, hooks.GetBoostSprite(0, origin));

		hooks.OnPressedPlayLevelButton(57, 1, "{\"rows\":3}", null, 249);
		Assert.Equal(249, hooks.GetCurrentLevel());
		Assert.Equal(57, GameHandler.FileLevel);
		Assert.Equal(1, GameHandler.RepeatCount);
		Assert.Equal("{\"rows\":3}", GameHandler.LevelJson.ToString());
		hooks.OnPressedPlayLevelButton(12, 0, string.Empty, null);
		Assert.Equal(12, GameHandler.LevelNumber);
	}

	[Theory]
	[InlineData(248, 248, 0)]
	[InlineData(249, 57, 1)]
	[InlineData(300, 108, 1)]
	[InlineData(440, 56, 2)]
	public void FileLevels(int level, int fileLevel, int repeat)
	{
		new Host("mlc=5");
		// 248 is the last level that is its own file level; in the other rows the file level is
		// the level minus 192 times the repeat count (249 − 192 = 57, 300 − 192 = 108, 440 − 384 =
		// 56).
		Assert.Equal(new[] { fileLevel, repeat }, OverRideEvents.instance.GetFileLevel(level));
	}
}
