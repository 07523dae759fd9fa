using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Opened by a level button; Play starts that level. Found while hidden through IManageStart.
/// </summary>
public class StartGamePanel : MenuPanel, IManageStart
{
	public static StartGamePanel instance;

	/// <summary>
	/// The map level last started, 0 until one is.
	/// </summary>
	public static int LastLevelPlayed;

	public Text LevelText;
	int level;

	public int Priority()
	{
		return 0;
	}

	public void ManageStart()
	{
		instance = this;
	}

	public void SetUp(int level)
	{
		this.level = level;
		LevelText.text = "Level " + level;
		Show();
	}

	public void OnClickPlay()
	{
		PlayLevel(level, level, string.Empty);
	}

	/// <summary>
	/// Starts the map level from its file level, showing displayLevel, and loads the game scene.
	/// </summary>
	public static void PlayLevel(int level, int displayLevel, string json)
	{
		LastLevelPlayed = level;
		int[] fileLevel = OverRideEvents.instance.GetFileLevel(level);
		OverRideEvents.instance.OnPressedPlayLevelButton(fileLevel[0], fileLevel[1], json, new StartGameBoostData(), displayLevel);
		SceneManager.LoadScene(OverRideEvents.instance.GetGameSceneName());
	}
}
