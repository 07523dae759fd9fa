using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level's button on the map. Levels above the next one to play are locked.
/// </summary>
public class LevelButton : MonoBehaviour
{
	public int LevelId;
	public Text LevelText;
	public GameObject Lock, Finger;

	/// <summary>
	/// Levels outside 1..MaxLevelAvialable() hide the button.
	/// </summary>
	public void SetLevel(int level)
	{
		LevelId = level;
		LevelText.text = level.ToString();
		Lock.SetActive(level > MapPositioner.instance.MaxLevel + 1);
		gameObject.SetActive(level >= 1 && level <= MapPositioner.MaxLevelAvialable());
	}

	public void ShowFingerOnButton()
	{
		Finger.SetActive(true);
	}

	public void OnLevelClick()
	{
		// Ignored while locked, while a panel is open or while the map is being dragged.
		if (Lock.activeSelf || PanelController.instance.CurrentlyIn != null || MapDrag.instance.IsDragging)
			return;
		Audio.instance.playSound("Click", 0.05f);
		StartGamePanel.instance.SetUp(LevelId);
	}
}
