/*
 * Places a gift button on the map at a level derived from the stored progress, shows a finger hint
 * when the gift can be claimed, and grants a random prize on click. GetGiftLevel combines the last
 * claimed gift under "giftlvl" with the value under "mlc" and also sets whether the button is
 * interactable, so it must run before that flag is read. After the prize panel closes, the gift
 * glides to its next level. GiftPrize pairs a sprite and a title with the action that credits the
 * prize.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public class MapGift : MonoBehaviour {

    Button giftButton;
    public Sprite Coin, ColorBrush, Hammer, Wand;
	public int GiftLevel;
	public GameObject Finger;

	public bool test;
    public int level;


    void Awake () 
    {
        giftButton = GetComponentInChildren<Button>();
    }
	
    public void SetPositionOnStart()
    {
		// GetGiftLevel also sets the button's interactable state, which the finger check below
		// reads.
		GiftLevel = GetGiftLevel();
        if(MapPositioner.MaxLevelAvialable() < GiftLevel)
        {
        	gameObject.SetActive(false);
        	return;
        }

        Vector3 pos = MapPositioner.instance.GetLevelButtonPosition(GiftLevel);
        transform.localPosition = pos;

        if(giftButton.interactable)
        {
        	Finger.transform.position = transform.position;
        	Finger.SetActive(true);
        	Finger.transform.SetAsLastSibling();
        }
    }

    private int GetGiftLevel()
    {
        int difference = 8;
        int lastGift = PlayerPrefs.GetInt("giftlvl");
        // Gifts come at 5, at 8, and then every 8 levels after the last claimed one. A stored
        // value of 0 means none has been claimed yet.
        int nextGift = lastGift + difference;
        if (lastGift == 0)
            nextGift = 5;
        if (lastGift == 5)
            nextGift = 8;
        int maxLevel = PlayerPrefs.GetInt("mlc");
        maxLevel = maxLevel > MapPositioner.MaxLevelAvialable() ? MapPositioner.MaxLevelAvialable() : maxLevel;
        // This skips gifts already passed. With a last gift of 16 and maxLevel 30, 24 is below 30
        // so the next gift becomes 32, and the button stays disabled until the stored level
        // reaches 32.
        while(nextGift < maxLevel)
        {
            nextGift += difference;
        }
        // After the loop nextGift is at or above maxLevel, so the gift is claimable only when the
        // two are equal.
        giftButton.interactable = nextGift <= maxLevel;

        return nextGift;
    }

    public void OnGiftClick()
    {
        if(PanelController.instance.CurrentlyIn != null)
            return;
		Finger.SetActive(false);
        Audio.instance.playSound("Click", 0.05f);
        // Storing the current gift level makes the next GetGiftLevel call return the following
        // gift.
        PlayerPrefs.SetInt("giftlvl", GetGiftLevel());
        giftButton.interactable = false;
        GiftPrize gift = GetGiftPrize();
        gift.addAction();
        GiftPanel gp = (GiftPanel)PanelController.instance.GiftPanel;
        gp.ItemDescription.text = gift.Title;
        gp.ItemImage.sprite = gift.Prize;
		gp.OnClose = MoveToNextButton; 
        PanelController.instance.GiftPanel.Show();
    }


    private GiftPrize GetGiftPrize()
    {
        GiftPrize coin = new GiftPrize();
        coin.Prize = Coin;
        coin.Title = "two Coins!";
        coin.addAction = () => {
            int cur = PlayerPrefs.GetInt("cur");
            cur += 2;
            PlayerPrefs.SetInt("cur", cur);
            if (Common.instance != null && Common.instance.CurrencyText != null)
            {
                Common.instance.CurrencyText.text = PlayerPrefs.GetInt("cur").ToString();
            }
        };

        // Bubble-shooter projects always get coins. Other types pick among coins and three boosts.
        if(ProjectSelector.instance.CurrentGameType == ProjectSelector.GameType.BubbleShooter)
            return coin;
        
        List<GiftPrize> optionals = new List<GiftPrize>();
        optionals.Add(coin);

		GiftPrize magicwand = new GiftPrize();
        magicwand.Prize = OverRideEvents.instance.GetBoostSprite((int)OverRideEvents.Boosts.MagicWand, Wand);
        magicwand.Title = OverRideEvents.instance.GetBoostName((int)OverRideEvents.Boosts.MagicWand);
        magicwand.addAction = () => {
            // Boost counts live under keys supplied by OverRideEvents and rise by one per gift.
            // The currency text is refreshed from "cur" in every case.
            int cur = PlayerPrefs.GetInt(OverRideEvents.instance.GetBoostKey((int)OverRideEvents.Boosts.MagicWand));
            cur ++;
            PlayerPrefs.SetInt(OverRideEvents.instance.GetBoostKey((int)OverRideEvents.Boosts.MagicWand), cur);
            if (Common.instance != null && Common.instance.CurrencyText != null)
            {
                Common.instance.CurrencyText.text = PlayerPrefs.GetInt("cur").ToString();
            }
        };
        optionals.Add(magicwand);
        GiftPrize hummer = new GiftPrize();
        hummer.Prize = OverRideEvents.instance.GetBoostSprite((int)OverRideEvents.Boosts.Hummer, Hammer);
        hummer.Title = OverRideEvents.instance.GetBoostName((int)OverRideEvents.Boosts.Hummer);
        hummer.addAction = () => {
            int cur = PlayerPrefs.GetInt(OverRideEvents.instance.GetBoostKey((int)OverRideEvents.Boosts.Hummer));
            cur ++;
            PlayerPrefs.SetInt(OverRideEvents.instance.GetBoostKey((int)OverRideEvents.Boosts.Hummer), cur);
            if (Common.instance != null && Common.instance.CurrencyText != null)
            {
                Common.instance.CurrencyText.text = PlayerPrefs.GetInt("cur").ToString();
            }
        };
        optionals.Add(hummer);
        GiftPrize Bomb = new GiftPrize();
        Bomb.Prize = OverRideEvents.instance.GetBoostSprite((int)OverRideEvents.Boosts.Color_Bomb, ColorBrush);
        Bomb.Title = OverRideEvents.instance.GetBoostName((int)OverRideEvents.Boosts.Color_Bomb);
        Bomb.addAction = () => {
            int cur = PlayerPrefs.GetInt(OverRideEvents.instance.GetBoostKey((int)OverRideEvents.Boosts.Color_Bomb));
            cur ++;
            PlayerPrefs.SetInt(OverRideEvents.instance.GetBoostKey((int)OverRideEvents.Boosts.Color_Bomb), cur);
            if (Common.instance != null && Common.instance.CurrencyText != null)
            {
                Common.instance.CurrencyText.text = PlayerPrefs.GetInt("cur").ToString();
            }
        };
        optionals.Add(Bomb);
        
        // Random.Range with int arguments excludes the maximum, so each of the four options is
        // equally likely.
        return optionals[UnityEngine.Random.Range(0, optionals.Count)];
    }

	private void Update()
	{
		// Setting test in the Inspector stores level as the last claimed gift and runs the move
		// once, then clears the flag.
		if(test)
		{
			test = false;
			PlayerPrefs.SetInt("giftlvl", level);
			MoveToNextButton();
		}
	}

	public void MoveToNextButton()
	{
        // When this runs after a claim, GetGiftLevel already counts the stored gift and returns
        // the following one.
        int nextGiftLevel = GetGiftLevel();
        Finger.transform.position = transform.position;
        // As on start, the finger hint is shown only when the gift can be claimed.
        Finger.SetActive(giftButton.interactable);
        Finger.transform.SetAsLastSibling();
        // As on start, a gift beyond the last level the project offers is hidden.
        if(MapPositioner.MaxLevelAvialable() < nextGiftLevel)
        {
        	gameObject.SetActive(false);
        	return;
        }
        Vector3 buttonPosition = MapPositioner.instance.GetLevelButtonPosition(nextGiftLevel);
        StartCoroutine(GoToButtonC(buttonPosition));
	}
    
    private IEnumerator GoToButtonC(Vector3 buttonPosition)
    {
        // After a 0.3 s pause the gift eases in over one second with squared progress. Halfway in
        // time puts it a quarter of the way along, and the cap at 1 makes the last frame land
        // exactly.
        yield return new WaitForSeconds(0.3f);
        float startTime = Time.time;
        float normalize = 0;
        Vector3 startPosition = transform.localPosition;
        while (normalize < 1)
        {
            normalize = (Time.time - startTime) / 1;
            normalize = Mathf.Pow(normalize, 2);
            normalize = normalize > 1 ? 1 : normalize;
            transform.localPosition = Vector3.Lerp(startPosition, buttonPosition, normalize);
            yield return null;
        }
    }
}


/// <summary>
/// A prize shown in the gift panel, and addAction credits it to PlayerPrefs when claimed.
/// </summary>
public class GiftPrize
{
    public Sprite Prize;
    public string Title;
    public Action addAction;
}
