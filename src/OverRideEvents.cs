using UnityEngine;

/// <summary>
/// The hooks through which the shared map and panels reach the game that is built.
/// </summary>
public abstract class OverRideEvents : MonoBehaviour
{
	public enum Boosts
	{
		MagicWand = 1,
		Hummer = 2,
		Color_Bomb = 3
	}

	public static OverRideEvents instance;

	public abstract void OnMoreMoves(int amount);
	public abstract void OnDidntGetMoreMoves();
	public abstract void OnDidntWinLowLevel();
	public abstract int GetScore();
	public abstract int GetStarsCount();
	public abstract string GetMapSceneName();
	public abstract string GetGameSceneName();
	public abstract void OnPressedPlayLevelButton(int level, int repeatTimes, string json, StartGameBoostData boostData, int fakeDisplayLevel = -1);
	public abstract int[] GetFileLevel(int level);
	public abstract int GetCurrentLevel();
	public abstract Sprite GetBoostSprite(int index, Sprite origin);
	public abstract string GetBoostKey(int index);
	public abstract string GetBoostName(int index);
	public abstract int[] GetMoreMovesAmounts();
	public abstract bool PBoostsActive();
	public abstract bool SpecialOfferActive();
}
