using UnityEngine;
using System.Collections;

/// <summary>
/// A panel that slides in from below when shown and out when hidden. While shown it is
/// PanelController.instance.CurrentlyIn.
/// </summary>
public class MenuPanel : MonoBehaviour
{
	public bool IsMoving;

	public virtual void Show()
	{
		gameObject.SetActive(true);
		PanelController.instance.CurrentlyIn = this;
		StartCoroutine(Move(Vector3.up * -2000, Vector3.zero, true));
	}

	/// <summary>
	/// Stops being CurrentlyIn at once, so another panel may be shown right after.
	/// </summary>
	public virtual void Hide()
	{
		if (PanelController.instance.CurrentlyIn == this)
			PanelController.instance.CurrentlyIn = null;
		StartCoroutine(Move(Vector3.zero, Vector3.up * -2000, false));
	}

	public void OnClickClosePanel()
	{
		if (!IsMoving)
			Hide();
	}

	public virtual void OnFinishEnter()
	{
	}

	IEnumerator Move(Vector3 from, Vector3 to, bool entering)
	{
		IsMoving = true;
		float startTime = Time.time;
		float normalize = 0;
		while (normalize < 1)
		{
			normalize = (Time.time - startTime) / 0.25f;
			transform.localPosition = Vector3.Lerp(from, to, normalize);
			yield return null;
		}
		IsMoving = false;
		if (entering)
			OnFinishEnter();
		else
			gameObject.SetActive(false);
	}
}
