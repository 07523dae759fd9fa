/*
 * Holds the current game mode as static state and derives per-mode values from it: the map scene
 * name, a save-key prefix, whether hearts are active and whether tutorials may show. The
 * MonoBehaviour part registers itself as instance on Awake, keeps a currency label in sync with
 * the "cur" PlayerPrefs value, and opens the shop or the privacy policy page when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Common : MonoBehaviour
{
	public enum EGAME_MODE
	{
		NORMAL,
		TREE_EVENT,
		HILL_EVENT,
		BONUS_LEVELS_EVENT,
		COMPLETE_LEVELS_EVENT,
		COLLECT_STARS_EVENT,
		START_WITH_BOOSTER,
		COLLECT_ITEM_EVENT,
		TOP_SCORE_WEB_EVENT,
		COLLET_STARS_CHEST_EVENT,
		COMPLETE_LEVELS_CHEST_EVENT
	}

	/// <summary>
	/// As a static enum field it starts as NORMAL, the first member, until something assigns it.
	/// </summary>
	public static EGAME_MODE GAME_MODE;

	public static Common instance;

	public Text CurrencyText;

	public static string GetMapSceneName()
	{
		// Only NORMAL and the two map events have their own scene; every other mode falls back to
		// "Map".
		if (GAME_MODE == EGAME_MODE.NORMAL)
			return "Map";
		else if (GAME_MODE == EGAME_MODE.TREE_EVENT)
			return "TreeEventMap";
		else if (GAME_MODE == EGAME_MODE.HILL_EVENT)
			return "HillEventMap";
		return "Map";
	}

	public static bool IsHeartsActive()
	{
		return GAME_MODE == EGAME_MODE.TREE_EVENT || GAME_MODE == EGAME_MODE.HILL_EVENT;
	}

	public static string GetCurrentGameModePrefix()
	{
		return GetSpecificGameModePrefix(GAME_MODE);
	}

	public static string GetSpecificGameModePrefix(EGAME_MODE mode)
	{
		// NORMAL and every mode not listed here return string.Empty, so those modes share the same
		// prefixed keys.
		if (mode == EGAME_MODE.NORMAL)
			return string.Empty;
		else if (mode == EGAME_MODE.TREE_EVENT)
			return "te";
		else if (mode == EGAME_MODE.HILL_EVENT)
			return "he";
		else if (mode == EGAME_MODE.BONUS_LEVELS_EVENT)
			return "ble";
		else if (mode == EGAME_MODE.TOP_SCORE_WEB_EVENT)
			return "tsew";
		return string.Empty;
	}

	public static bool CanShowTutorial(){
		return GAME_MODE == EGAME_MODE.NORMAL;
	}

	void Awake()
	{
		// Every Awake overwrites instance, so the most recent Common to wake is the one
		// referenced.
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		RefreshCurrency();
	}
	
	public void RefreshCurrency()
	{
		// CurrencyText is optional; without it the refresh is a no-op. A missing "cur" key shows
		// 0.
		if (CurrencyText != null)
		{
			CurrencyText.text = PlayerPrefs.GetInt("cur").ToString();
		}
	}

	public void OnClickOpenShop()
	{
		// The shop opens only when no panel is open and in-app purchases are active.
		if (PanelController.instance.CurrentlyIn != null || !AnalyticsHandler.instance.IsIAPActive())
			return;
		Audio.instance.playSound("Click", 0.05f);
		PanelController.instance.IAPShop.Show();
	}
	
	public void PrivacyPolicyOnClick()
	{
		Application.OpenURL("https://policy-host.example/privacy/doc.html");
	}
}
