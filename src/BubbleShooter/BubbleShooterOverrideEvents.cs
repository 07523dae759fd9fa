/*
 * Connects the bubble shooter to the shared OverRideEvents hooks by forwarding move and score
 * queries to GameHandler and supplying fixed values for scene names, boosts and more-moves
 * amounts. OnPressedPlayLevelButton stores the chosen level's parsed JSON, numbers and boost data
 * in GameHandler's static fields before the game scene reads them. GetFileLevel maps a requested
 * level past the last authored level back into a repeating range and reports how many times that
 * range has wrapped. Boost queries all resolve to the coin currency stored under the "cur" key.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter
{
	public class BubbleShooterOverrideEvents : OverRideEvents
	{
		/// <summary>
		/// Registers as the shared instance only if none exists, so the first one to wake keeps the
		/// slot.
		/// </summary>
		void Awake()
		{
			if (OverRideEvents.instance == null)
			{
				OverRideEvents.instance = this;
			}
		}

		public override void OnMoreMoves(int amount)
		{
			GameHandler.instance.OnMoreMoves(amount);
		}

		public override void OnDidntGetMoreMoves()
		{
			GameHandler.instance.OnDidntGetMoreMoves();
		}
		
		public override void OnDidntWinLowLevel()
		{
			// Resets two PlayerPrefs flags to 0 after a low level is lost; their effect depends on
			// whatever reads those keys.
			PlayerPrefs.SetInt("SwitchBallFirstTime", 0);
			PlayerPrefs.SetInt("prsbost", 0);
		}

		public override int GetScore()
		{
			return GameHandler.instance.ScoreMade;
		}

		public override int GetStarsCount()
		{
			return GameHandler.instance.GetStarsCount();
		}
		
		public override string GetMapSceneName()
		{
			return "Map";
		}
		
		public override string GetGameSceneName()
		{
			return "GameBbl";
		}
		
		public override void OnPressedPlayLevelButton(int level, int repeatTimes, string json, StartGameBoostData boostData, int fakeDisplayLevel = -1)
		{
			// Parses the level JSON up front, so malformed JSON fails here rather than when the
			// game scene loads.
			GameHandler.LevelJson = SimpleJSON.JSONNode.Parse(json);
			// -1 means no fake number, so the real level is shown; otherwise LevelNumber holds the
			// display number while FileLevel keeps the real one.
			GameHandler.LevelNumber = fakeDisplayLevel == -1 ? level : fakeDisplayLevel;
			GameHandler.FileLevel = level;
			GameHandler.BoostData = boostData;
			GameHandler.RepeatCount = repeatTimes;
		}

		public override int[] GetFileLevel(int level)
		{
			int firstRepeatedLevel = 56;
			int lastRepeatedLevel = 248;
			int interval = lastRepeatedLevel - firstRepeatedLevel;
			// Levels up to 248 map to themselves. Above 248 they cycle through 56 onward with a
			// period of 192. Example: level 249 gives 56 + 1 % 192 = 57, and level 440 gives 56 +
			// 192 % 192 = 56.
			int displayLevel = lastRepeatedLevel < level ? firstRepeatedLevel + (level - lastRepeatedLevel) % interval : level;

			int levelsFromFirstRepeated = level - firstRepeatedLevel;
			// The repeat count is measured from level 56. Level 249 gives 193 / 192 = 1, level 440
			// gives 384 / 192 = 2, and any level up to 248 gives 0.
			int repeat = lastRepeatedLevel < level ? levelsFromFirstRepeated / interval : 0;

			return new int[] { displayLevel, repeat };
		}

		public override int GetCurrentLevel()
		{
			return GameHandler.LevelNumber;
		}

		public override Sprite GetBoostSprite(int index, Sprite origin)
		{
			// Indices 1, 2 and 3 all return the coin sprite; any other index keeps the sprite
			// passed in.
			if (index == 1)
			{
				return ReferanceHandler.instance.Coin;
			}
			else if (index == 2)
			{
				return ReferanceHandler.instance.Coin;
			}
			else if (index == 3)
			{
				return ReferanceHandler.instance.Coin;
			}
			return origin;
		}

		public override string GetBoostKey(int index)
		{
			return "cur";
		}

		public override string GetBoostName(int index)
		{
			return "A Coin";
		}

		public override int[] GetMoreMovesAmounts()
		{
			// Both more-moves offers grant 5 moves.
			return new int[] { 5, 5 };
		}

		public override bool PBoostsActive()
		{
			return false;
		}

		public override bool SpecialOfferActive()
		{
			return false;
		}
	}
}
