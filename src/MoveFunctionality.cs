/*
 * Gives the rigidbody a single push along Direction, scaled by Speed, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MoveFunctionality : MonoBehaviour
{
    public Vector3 Direction;

    public float Speed;

    void Start()
    {
        this.rigidbody.AddForce(this.Direction*this.Speed);
    }
}
