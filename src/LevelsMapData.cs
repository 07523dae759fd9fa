using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Where the level buttons sit inside a map tile, and which segment each tile showed last.
/// Every segment uses the same 11 positions, from the tile's bottom up.
/// </summary>
public class LevelsMapData
{
	static LevelsMapData data;

	List<Vector3> buttonsPositions = new List<Vector3> {
		new Vector3(0, -850, 0), new Vector3(250, -680, 0), new Vector3(320, -510, 0),
		new Vector3(150, -340, 0), new Vector3(-150, -170, 0), new Vector3(-320, 0, 0),
		new Vector3(-250, 170, 0), new Vector3(0, 340, 0), new Vector3(250, 510, 0),
		new Vector3(320, 680, 0), new Vector3(150, 850, 0)
	};
	Dictionary<RectTransform, int> tileSegments = new Dictionary<RectTransform, int>();

	public static LevelsMapData GetData()
	{
		if (data == null)
			data = new LevelsMapData();
		return data;
	}

	public List<Vector3> GetButtonsPositionBySegmant(int segment)
	{
		return buttonsPositions;
	}

	/// <summary>
	/// True when the tile now shows another segment than when last asked, the first time too.
	/// </summary>
	public bool OnMapTileChange(RectTransform tile, int segment)
	{
		int lastSegment;
		if (tileSegments.TryGetValue(tile, out lastSegment) && lastSegment == segment)
			return false;
		tileSegments[tile] = segment;
		return true;
	}
}
