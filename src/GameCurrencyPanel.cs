using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin counter shown beside the buy panels. It is no MenuPanel, so it never becomes
/// CurrentlyIn.
/// </summary>
public class GameCurrencyPanel : MonoBehaviour
{
	public Text Amount;

	public void Show()
	{
		gameObject.SetActive(true);
		UpdateAmount();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void UpdateAmount()
	{
		Amount.text = PlayerPrefs.GetInt("cur").ToString();
	}
}
