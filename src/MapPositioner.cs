/*
 * Builds a repeating vertical level map from a fixed set of tile rects. A tile that scrolls too
 * far is shifted by three tile heights, so the tiles cover an unbounded run of segments. Each
 * tile's segment number decides which level buttons it shows, and buttons are pooled per tile and
 * relabeled when the segment changes. The class also converts level numbers to map positions for
 * MapDrag and MapGift, scrolls to the last played or reached level on start, and can open the next
 * level after a win.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapPositioner : MonoBehaviour {

	public static MapPositioner instance;
	public RectTransform MapsParent;
	public RectTransform[] MapsRects;
	public RectTransform LowestPosition;
	public Vector2 mapSize;
	private float FirstMapY;
	public GameObject LevelButtonPrefab;
	List<List<LevelButton>> LevelButtons = new List<List<LevelButton>>();
	public int MaxLevel;
	public static Color CurrentPathColor;
	public Sprite PathColorRefarance;

	public MapGift Gift;

	public static bool ArrivedFromLevelWon;

    public static int MaxLevelAvialable(){
        return ProjectSelector.instance.MaxLevels;
	}

	void Awake () {
		instance = this;

        // The path color is sampled from the texture pixel at the center of the reference sprite's
        // rect.
        int x = (int)PathColorRefarance.rect.center.x;
        int y = (int)PathColorRefarance.rect.center.y;
        CurrentPathColor = PathColorRefarance.texture.GetPixel(x, y);
	}

	public void GoToLevel (int level) {

		// Level 0 starts level 1 at once, and any level below 6 leaves the map where it is.
		if(level == 0)
		{
			StartGamePanel.PlayLevel(1, 1, string.Empty);
		}

		if(level < 6)
			return;
		// This uses 11 buttons per segment. Level 25 gives segment 2 and index 3, and the map is
		// shifted down by that segment's offset plus the button's y.
		int position = level / 11;
		
		int index = level - position * 11;
		Vector3 ButtonPosition = LevelsMapData.GetData().GetButtonsPositionBySegmant(position)[index];
		float y = position * mapSize.y + ButtonPosition.y;
		MapsParent.localPosition = new Vector3(0, -y, 0);
		// One jump can leave tiles several segments away, so OnMapMoved repeats until no tile is
		// recycled. The loop is capped at 10000 passes.
		int max = 10000;
		bool didMove = true;
		while(didMove)
		{
			max--;
			if(max <= 0)
			{
				break;
			}
			didMove = false;
			OnMapMoved(out didMove);
		}
	}

	public void ShowFingerOnButton() {
		for (int i = 0; i < LevelButtons.Count; i++) {
			for (int j = 0; j < LevelButtons [i].Count; j++) {
				if (LevelButtons [i] [j].LevelId == instance.MaxLevel + 1) {
					LevelButtons [i] [j].ShowFingerOnButton ();
					return;
				}
			}
		}
	}

	void Start()
	{
        MaxLevel = PlayerPrefs.GetInt("mlc");
        MaxLevel = MaxLevel > MaxLevelAvialable() ? MaxLevelAvialable() : MaxLevel;
		mapSize = MapsRects[0].sizeDelta;
		Vector3 lowestPosition = MapsParent.InverseTransformPoint(LowestPosition.transform.position);
		// Tiles are stacked upward one tile height apart, starting 0.6 tile heights above the
		// LowestPosition marker in the parent's space.
		FirstMapY = lowestPosition.y + mapSize.y * 0.6f;
		for (int i = 0; i < MapsRects.Length; i++) {
			MapsRects[i].transform.localPosition = new Vector3(0, FirstMapY + mapSize.y * i, 0);
		}
        // A zero drag applies the bounds and the tile update once, and IsDragging is then reset
        // because no real drag happened.
        MapDrag.instance.DragBy(0);

        MapDrag.instance.IsDragging = false;

        int level = StartGamePanel.LastLevelPlayed == 0 ? MaxLevel : StartGamePanel.LastLevelPlayed;

		GoToLevel(level);

        MapDrag.instance.PositionComingSoon();
		Gift.SetPositionOnStart();

		// The next level opens only after a win that did not stop at the gift level or the final
		// level, and only when no contact-us reward is pending. The flag is cleared either way.
		if (MaxLevel != Gift.GiftLevel && MaxLevel != 0 && MaxLevel != MaxLevelAvialable() && ArrivedFromLevelWon) {
			if (ContactUsHandler.instance == null || ContactUsHandler.instance.rewardShowAction == null) {
				LevelButton lb = GetLevelButton (MaxLevel + 1);
				if (lb != null)
					lb.OnLevelClick ();
			}
		}
		ArrivedFromLevelWon = false;
	}

	public void OnMapMoved(out bool didMoved)
	{
		didMoved = false;
		bool movedAtLeastOne = false;
		for (int i = 0; i < MapsRects.Length; i++) {
			// This is the tile's y relative to the world origin in parent space. A tile beyond two
			// tile heights past the bottomM offset moves three heights the other way.
			float position = MapsRects[i].transform.localPosition.y - MapsParent.InverseTransformPoint(Vector3.zero).y;
			didMoved = false;
			if(position - MapDrag.instance.bottomM > mapSize.y * 2)
			{
				MapsRects[i].transform.localPosition -=  Vector3.up * (mapSize.y * 3);
				didMoved = true;
				movedAtLeastOne = true;
			}
			if(position + MapDrag.instance.bottomM < -mapSize.y * 2)
			{
				MapsRects[i].transform.localPosition += Vector3.up * (mapSize.y * 3);
				didMoved = true;
				movedAtLeastOne = true;
			}
			// The segment is the tile's y divided by one tile height, rounded. For example, a y of
			// 3.1 tile heights gives segment 3.
			int segmant = Mathf.RoundToInt(MapsRects[i].transform.localPosition.y / mapSize.y);
			bool didChange = LevelsMapData.GetData().OnMapTileChange(MapsRects[i], segmant);
			if(didChange)
			{
				UpdateButtons(i, segmant);
				// Sibling index: check whether the tile needs a new one.
				bool firstSibling = true, lastSibling = true;
				float mypos = MapsRects[i].transform.position.y;
				for(int j = 0; j < MapsRects.Length; j++)
				{
					if(i == j)
						continue;
					if(firstSibling)
						firstSibling = MapsRects[j].transform.position.y < mypos;
					if(lastSibling)
						lastSibling = MapsRects[j].transform.position.y > mypos;
				}
				// The lowest tile goes first and the highest goes last in the sibling order, and
				// the gift is put after all of them.
				if(firstSibling)
				{
					MapsRects[i].transform.SetAsFirstSibling();
					Gift.GetComponent<RectTransform>().SetAsLastSibling();
				}
				if(lastSibling)
				{
					MapsRects[i].transform.SetAsLastSibling();
					Gift.GetComponent<RectTransform>().SetAsLastSibling();
				}

			}
		}
		didMoved = movedAtLeastOne;
	}


	void UpdateButtons(int index, int segment){
		if(LevelButtons.Count <= index)
		{
			LevelButtons.Add(new List<LevelButton>());
		}
		List<Vector3> buttonsPositions = LevelsMapData.GetData().GetButtonsPositionBySegmant(segment);
		// Levels are numbered from 1 across segments. With 11 positions, segment 2 holds levels 23
		// to 33.
		int firstlevel = buttonsPositions.Count * segment;

		for (int i = 0; i < buttonsPositions.Count; i++) {
			int level = firstlevel + (1 + i);
			if(LevelButtons[index].Count <= i)
			{
				GameObject newbutton = Instantiate<GameObject>(LevelButtonPrefab);
				LevelButtons[index].Add(newbutton.GetComponent<LevelButton>());
				
				newbutton.transform.SetParent(MapsRects[index], false);
				newbutton.SetActive(true);
				newbutton.GetComponent<RectTransform>().SetSiblingIndex(3);
			}
			LevelButtons[index][i].SetLevel(level);
			LevelButtons[index][i].transform.localPosition = buttonsPositions[i];
		}
	}

	LevelButton GetLevelButton (int level) {
		for (int y = 0; y < LevelButtons.Count; y ++) {
			for (int x = 0; x < LevelButtons[y].Count; x ++) {
				if (LevelButtons[y][x].LevelId == level)
					return LevelButtons[y][x]; 
			}
		}
		return null;
	}

    public float GetLevelPosition(int level)
    {
        // The segment size comes from segment 0. Level 25 with 11 positions gives segment 2 and
        // index 3, and the result is the negated map offset, as in GoToLevel.
        int position = level / LevelsMapData.GetData().GetButtonsPositionBySegmant(0).Count;

        List<Vector3> buttonsInPosition = LevelsMapData.GetData().GetButtonsPositionBySegmant(position);
        Vector3 ButtonPosition = buttonsInPosition[level - position * buttonsInPosition.Count];
        float y = position * mapSize.y + ButtonPosition.y;
        return -y;
    }


    public Vector3 GetLevelButtonPosition(int level)
    {
        int position = level / LevelsMapData.GetData().GetButtonsPositionBySegmant(0).Count;
        List<Vector3> buttonsInPosition = LevelsMapData.GetData().GetButtonsPositionBySegmant(position);
        Vector3 ButtonPosition = buttonsInPosition[level - position * buttonsInPosition.Count];

        // Unlike GetLevelPosition, this adds FirstMapY and keeps the sign, which gives a position
        // in the same space as the stacked tiles.
        float y = position * mapSize.y;
        ButtonPosition.y += y + FirstMapY;

        return ButtonPosition;
    }
}
