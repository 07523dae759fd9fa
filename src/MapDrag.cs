/*
 * Scrolls the map vertically by dragging, clamps it between a top and a bottom bound, and lets it
 * coast after release with a decaying glide. Every move is reported to MapPositioner.OnMapMoved so
 * the map tiles can recycle. Input is ignored while a panel is open or the cross-promotion ad is
 * active. Awake publishes the singleton and sets normal game mode and time scale.
 */
using UnityEngine;
using System.Collections;

public class MapDrag : MonoBehaviour {

	public static MapDrag instance;
	private Vector3 mouseDownPos;
	private Vector3 lastMousePosition;
	public bool CanDrag;
	public Transform MapParent;
	private float lastDrag;
	public bool IsDragging;
	public GameObject MoreComingSoon;
	public RectTransform refMapTileRect, refCanvasRect;
	/// <summary>
	/// -100000 marks bottomM as not yet computed; CalculateConstraints fills it in on first use.
	/// </summary>
	public float bottomM = -100000;

	private void Awake()
	{
		Common.GAME_MODE = Common.EGAME_MODE.NORMAL;
        Time.timeScale = 1;

		CanDrag = true;
		instance = this;
	}

	// Update is called once per frame
	void Update () {
		if(PanelController.instance.CurrentlyIn != null || CrossPromotionAd.instance.gameObject.activeSelf)
			return;
		Vector3 mousePosition = Input.mousePosition;
		// A depth of 10 from the camera gives the world point, and z is then cleared so
		// comparisons use only x and y.
		mousePosition.z = 10;
		mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
		mousePosition.z = 0;
		if (Input.GetMouseButtonDown(0)) {
			OnMouseDown(mousePosition);
		} else if (Input.GetMouseButton(0)) {
			if(lastMousePosition != mousePosition)
				OnMouseMoved(mousePosition);
		} else if (Input.GetMouseButtonUp(0)) {
			OnMouseUp(mousePosition);
		}
	}

	void OnMouseDown(Vector3 mousePosition)
	{
		lastDrag = 0;
		mouseDownPos = mousePosition;
		lastMousePosition = mousePosition;
	}

	void OnMouseMoved(Vector3 mousePosition)
	{
		// Until the map first moves, vertical moves within 0.1 world units of the press point are
		// ignored. Small taps therefore never scroll the map.
		if(Mathf.Abs(mousePosition.y - mouseDownPos.y) < 0.1f)
		{
			lastMousePosition = mousePosition;
			return;
		}
		mouseDownPos.y = 10000;
		DragBy(mousePosition.y - lastMousePosition.y);
		lastMousePosition = mousePosition;
	}

	void OnMouseUp(Vector3 mousePosition)
	{
		IsDragging = false;
		StartCoroutine(elastic());
	}

	public void DragBy(float y)
	{
		IsDragging = true;
		lastDrag = y;
		MapParent.transform.position += Vector3.up * y;
		CalculateConstraints();
		bool didMove;
		MapPositioner.instance.OnMapMoved(out didMove);
	}

	IEnumerator elastic()
	{
		// The release speed is doubled, then each frame moves a tenth of it and shrinks it by 10%.
		// For example, a last drag of 0.5 starts at 1.0 and stops after 22 frames, once it falls
		// under 0.1.
		lastDrag *= 2;
		while(Mathf.Abs(lastDrag) > 0.1f)
		{
			MapParent.transform.position += Vector3.up * (lastDrag * 0.1f);
			CalculateConstraints();
			bool didMove;
			MapPositioner.instance.OnMapMoved(out didMove);
			lastDrag *= 0.9f;
			yield return null;
		}
	}

	void CalculateConstraints()
	{
		if (bottomM == -100000) {
			// This is half the difference between the tile and canvas heights. The top bound lets
			// the map rise a further 20% of a tile height above it.
			bottomM = refMapTileRect.sizeDelta.y - refCanvasRect.sizeDelta.y;
            bottomM *= 0.5f;
		}
		float top = bottomM + refMapTileRect.sizeDelta.y * 0.2f;
        if (MapParent.transform.localPosition.y > top)
			MapParent.transform.localPosition = new Vector3(0, top, 0);

		// The lower bound is the position of the highest available level plus 1% of a tile height,
		// so dragging cannot pass the last level.
		if (MapParent.transform.localPosition.y < YLimit()) {
			MapParent.transform.localPosition = Vector3.up * YLimit();
		}
	}

	private float YLimit(){
        float slackFactor = -0.01f;
        return MapPositioner.instance.GetLevelPosition(MapPositioner.MaxLevelAvialable()) - MapPositioner.instance.mapSize.y * slackFactor;
	}

	public void PositionComingSoon()
    {
         MoreComingSoon.transform.localPosition = new Vector3(0, -YLimit() + 
            MapPositioner.instance.mapSize.y * 0.27f, 0);
        MoreComingSoon.SetActive(true);
    }
}
