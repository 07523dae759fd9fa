/*
 * Gathers every IManageStart component on the direct children, sorts them by descending Priority
 * and calls ManageStart on each in that order. All startup work then runs in a set sequence from
 * this one Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MangeStartChildren : MonoBehaviour {

	// Use this for initialization
	void Start () {
		List<IManageStart> subscribers = new List<IManageStart>();
		for(int i = 0; i < transform.childCount; i++)
		{
			IManageStart[] ss = transform.GetChild(i).GetComponents<IManageStart>();
			for(int j = 0; j < ss.Length; j++)
				subscribers.Add(ss[j]);
		}
		if (subscribers.Count > 1) {
			bool swapped = false;
			do {
				swapped = false;
				// Bubble sort: each pass walks from the end and moves higher priorities forward,
				// and equal priorities keep their child order.
				for (int i = subscribers.Count - 2; i >= 0; i--) {
					IManageStart obj1 = subscribers [i + 1], obj2 = subscribers [i];
					if (obj1.Priority () > obj2.Priority ()) {
						subscribers [i] = obj1;
						subscribers [i + 1] = obj2;
						swapped = true;
					}
				}
			} while(swapped);
		}
		for (int i = 0; i < subscribers.Count; i++) {
			subscribers [i].ManageStart ();
		}
	}
}
