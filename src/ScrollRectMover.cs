/*
 * Scrolls this rect upward inside its parent on its own, starting 1.1 parent heights lower and
 * jumping back once it has passed its own height. The first touch or key press stops the motion,
 * makes the parent ScrollRect elastic and disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectMover : MonoBehaviour
{
	private float StartPos;
	private bool Started;
	private RectTransform MyRect;

	// Use this for initialization
	void Start () 
	{
		Started = false;
		MyRect = gameObject.GetComponent<RectTransform> ();
		// Example: a 500-unit-tall parent gives a StartPos of -550.
		StartPos = (((gameObject.transform.parent) as RectTransform).rect.height * -1.1f);
		MyRect.Translate (0, StartPos, 0);
		Started = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0 || Input.anyKeyDown) {
			Started = false;
			ScrollRect ParentScrollRect = gameObject.transform.parent.gameObject.GetComponent<ScrollRect>();
			ParentScrollRect.StopMovement();
			ParentScrollRect.movementType = ScrollRect.MovementType.Elastic;
			ParentScrollRect.elasticity = 0.1f;
			enabled = false;
		}

		if (Started) {
			// The speed is 2/17 of screen height per second, so a 1700-pixel screen moves 200
			// units per second.
			MyRect.Translate (0, (Screen.height * 2 / 17f * Time.deltaTime), 0);
			
			if (MyRect.anchoredPosition.y > MyRect.rect.height) {
				MyRect.Translate (0, -MyRect.rect.height + StartPos, 0);
			}
		}
	}
}
