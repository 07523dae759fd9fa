using UnityEngine;
using SimpleJSON;

namespace BubbleShooter
{
	/// <summary>
	/// The game scene's handler. The static fields are set before the scene loads.
	/// </summary>
	public class GameHandler : MonoBehaviour
	{
		public static GameHandler instance;

		public static JSONNode LevelJson;
		public static int LevelNumber, FileLevel, RepeatCount;
		public static StartGameBoostData BoostData;

		public int ScoreMade, Moves;
		/// <summary>
		/// The score each star needs, lowest first.
		/// </summary>
		public int[] StarScores;
		public bool IsGameOver;

		void Awake()
		{
			instance = this;
		}

		public void OnMoreMoves(int amount)
		{
			Moves += amount;
			IsGameOver = false;
		}

		public void OnDidntGetMoreMoves()
		{
			IsGameOver = true;
		}

		public int GetStarsCount()
		{
			int stars = 0;
			for (int i = 0; i < StarScores.Length; i++)
			{
				if (ScoreMade >= StarScores[i])
					stars++;
			}
			return stars;
		}
	}
}
