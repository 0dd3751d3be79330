/*
 * Each frame copies position and rotation from two separately chosen transforms, either one
 * optional. It adds a position offset, then applies a rotation offset around local axes.
 */
using UnityEngine;

public class SelectiveTransformParent : MonoBehaviour
{
	public Transform PositionParent;

    public Vector3 PositionOffset;

	public Transform RotationParent;

    public Vector3 RotationOffset;
	
	// Update is called once per frame
	void Update () 
	{
	    if(PositionParent != null)
	    {
	        transform.position = PositionParent.position + PositionOffset;
	    }

	    if (RotationParent != null)
	    {
	        transform.rotation = RotationParent.rotation;
	        transform.Rotate(RotationOffset);
	    }
			
	}
}
