using UnityEngine;
using System;

public class ContactUsHandler : MonoBehaviour
{
	public static ContactUsHandler instance;

	/// <summary>
	/// A reward waiting to be shown, or null when none is.
	/// </summary>
	public Action rewardShowAction;

	void Awake()
	{
		instance = this;
	}
}
