/*
 * Each frame, turns the object about Y by up to 45 degrees as it nears the left or right screen
 * edge. Elsewhere it resets the rotation to zero.
 */
using UnityEngine;

public class PlayerControlHelper : MonoBehaviour
{
	#region Unity Event Functions
	void Update () {
        HandleScreenEdges();
	}
	#endregion

    private void HandleScreenEdges()
    {
        // 200 is used when Screen.dpi reports 0. That gives a TargetRange of 140, so turning
        // starts within 210 pixels of an edge.
        float dpi = 200;
        float dpiMultiplier = 0.7f;

        if (Screen.dpi != 0)
            dpi = Screen.dpi;
        
        float TargetRange = dpi * dpiMultiplier;

        Vector2 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        Vector2 range = new Vector2(screenPoint.x, Screen.width - screenPoint.x);

        if (range.x < TargetRange * 1.5f)
        {
            // The left edge is checked first and gives negative yaw. At 200 dpi, 105 pixels from
            // the edge gives (1 - 0.5) * -45 = -22.5 degrees.
            transform.rotation = Quaternion.Euler(0, Mathf.Clamp((1 - range.x / (TargetRange * 1.5f)) * -45, -45, 0), 0);
        }
        else if(range.y < TargetRange * 1.5f)
        {
            transform.rotation = Quaternion.Euler(0, Mathf.Clamp((1 - range.y / (TargetRange * 1.5f)) * 45, 0, 45), 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
