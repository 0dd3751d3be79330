using UnityEngine;

/// <summary>
/// Összekapcsolja egy objektum pozícióját másik objektumjával
/// </summary>
public class ObjectBinder : MonoBehaviour
{
    /// <summary>
    /// Az objektum, amikhez azonosítani szeretnénk magunkat.
    /// </summary>
    public GameObject ObjectToBind;

    /// <summary>
    /// Copies the world pose every frame, so the bound object's pose overwrites any movement of
    /// this object's own.
    /// </summary>
    void Update()
    {
        if (ObjectToBind != null)
        {
            gameObject.transform.position = ObjectToBind.transform.position;
            gameObject.transform.rotation = ObjectToBind.transform.rotation;
        }
    }
}
