using UnityEngine;

public class ReferanceHandler : MonoBehaviour
{
	public static ReferanceHandler instance;

	public Sprite Coin;

	void Awake()
	{
		instance = this;
	}
}
