/*
 * Drifts a translucent image sideways at a random speed between 0.1 and 1 units per second, in a
 * random starting direction, and reverses at the edges of its parent.
 */
using UnityEngine;
using UnityEngine.UI;


public class FloatingCloud : MapObjectDataInjection {

	private float parentSize, selfSize;
	private bool left;
	private float speed;

	private void Start()
    {
    	GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
		parentSize = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
		selfSize = GetComponent<RectTransform>().sizeDelta.x;
		left = Random.Range(0, 2) == 1;
		speed = Random.Range(0.1f, 1f);
	}

	private void Update()
	{
		float direction = left ? -1 : 1;
		transform.position += new Vector3(direction, 0, 0) * speed * Time.deltaTime;
   		// The limits are half the parent width plus half the cloud width. For example, widths of
   		// 800 and 200 give ±500, so the cloud turns only once it is fully outside.
   		if (transform.localPosition.x < -parentSize / 2 - selfSize * 0.5f)
   		{
   			left = false;
   		}
   		if (transform.localPosition.x > parentSize / 2 + selfSize * 0.5f)
   		{
   			left = true;
   		}
   	}
}
