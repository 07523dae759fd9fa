using UnityEngine;

public class ProjectSelector : MonoBehaviour
{
	public enum GameType
	{
		BubbleShooter,
		BlockBlast,
		BlockBlast2
	}

	public static ProjectSelector instance;

	public GameType CurrentGameType;
	public int MaxLevels;

	void Awake()
	{
		instance = this;
	}
}
