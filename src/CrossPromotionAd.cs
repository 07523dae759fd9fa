using UnityEngine;

/// <summary>
/// Its object is active only while a cross-promotion ad shows, so it is found through
/// IManageStart. No ad service is part of this project, so nothing shows one here.
/// </summary>
public class CrossPromotionAd : MonoBehaviour, IManageStart
{
	public static CrossPromotionAd instance;

	public int Priority()
	{
		return 0;
	}

	public void ManageStart()
	{
		instance = this;
	}
}
