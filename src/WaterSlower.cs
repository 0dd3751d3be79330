using UnityEngine;

[AddComponentMenu("Scripts/Utility/Water Slower")]
public class WaterSlower : MonoBehaviour
{
    private Animator _Animator;
    
    // Use this for initialization
    void Start () 
    {
        _Animator = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update () 
    {
	    if(_Animator != null)
        {
            // Animator speed follows timeScale, so the water slows or pauses along with the game.
            // This also keeps it in line if the Animator update mode ignores time scaling.
            _Animator.speed = Time.timeScale;
        }
	}
}
