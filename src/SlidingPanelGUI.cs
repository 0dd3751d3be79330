using UnityEngine;
using System.Collections;

/// <summary>
/// The game's sliding panel: moves its panel one panel width (or height) toward an edge. Sliding out
/// ends with the panel destroyed; sliding in ends where the caller's offset is made good.
/// </summary>
[AddComponentMenu("Scripts/GUI/Sliding Panel GUI")]
public class SlidingPanelGUI : MonoBehaviour
{
	private const float SlideTime = 0.3f;

	private bool _MoveFinished = true;

	public bool MoveFinished
	{
		get { return _MoveFinished; }
	}

	public void StartSlide(RectTransform.Edge SlideEdge, bool SlideOut, float Delay = 0f)
	{
		_MoveFinished = false;
		StopAllCoroutines();
		StartCoroutine(Slide(SlideEdge, SlideOut, Delay));
	}

	private IEnumerator Slide(RectTransform.Edge SlideEdge, bool SlideOut, float Delay)
	{
		if (Delay > 0f)
		{
			yield return new WaitForSeconds(Delay);
		}

		RectTransform rectTrans = GetComponent<RectTransform>();
		Vector3 start = rectTrans.localPosition;
		Vector3 distance = Vector3.zero;
		switch (SlideEdge)
		{
			case RectTransform.Edge.Left: distance.x = -rectTrans.rect.width; break;
			case RectTransform.Edge.Right: distance.x = rectTrans.rect.width; break;
			case RectTransform.Edge.Top: distance.y = rectTrans.rect.height; break;
			case RectTransform.Edge.Bottom: distance.y = -rectTrans.rect.height; break;
		}

		float elapsed = 0f;
		while (elapsed < SlideTime)
		{
			yield return null;
			elapsed += Time.deltaTime;
			rectTrans.localPosition = Vector3.Lerp(start, start + distance, Mathf.Clamp01(elapsed / SlideTime));
		}

		_MoveFinished = true;
		if (SlideOut)
		{
			Destroy(gameObject);
		}
	}
}
