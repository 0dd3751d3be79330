using UnityEngine;
using UnityEngine.UI;

public class TutorialMessageMover : MonoBehaviour 
{
	public float AnimateTime;
	private float StartPos;
	private bool Started;
	private RectTransform MyRect;
	public bool Reverse;

	// Use this for initialization
	void Start () 
	{
		// Begins 80% of the screen width to the left.
		StartPos = -Screen.width*0.8f;
		Started = false;
		Reverse = false;
		MyRect = gameObject.GetComponent<RectTransform> ();
		MyRect.Translate (StartPos, 0, 0);
		Started = true;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (Started || Reverse) {
			if(!Reverse)
			{
				if(MyRect.anchoredPosition.x < 0)
				{ 
					// Unscaled time keeps the slide speed steady when the game is slowed or paused.
					MyRect.Translate ((Screen.width*0.365f/AnimateTime * Time.unscaledDeltaTime), 0, 0);
				}
				else 
				{
					Started = false;
					// Snaps to x 0 so an overshot frame doesn't leave the message off-centre.
					MyRect.anchoredPosition = new Vector2(0, MyRect.anchoredPosition.y);
				}
			}
			else
			{
				// In reverse, the message keeps sliding left with no stop.
				MyRect.Translate (-(Screen.width*0.365f/AnimateTime * Time.unscaledDeltaTime), 0, 0);
			}
		}
	}
}
