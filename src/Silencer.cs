using UnityEngine;

//Silencer allows projectiles and lasers to pass through other gameobjects without affecting them.
public class Silencer : MonoBehaviour
{
    /// <summary>
    /// Other code reads this flag; this class holds only the setting.
    /// </summary>
    public bool LetThrouhProjectiles;
}
