using UnityEngine;

public class AnalyticsHandler : MonoBehaviour
{
	public static AnalyticsHandler instance;

	public bool IAPActive;

	void Awake()
	{
		instance = this;
	}

	public bool IsIAPActive()
	{
		return IAPActive;
	}
}
