using UnityEngine;
using System.Collections;

//Since the wave prefabs make the pieces not follow the wave correctlyged
//The worst thing is that wave prefabs might change. So it needs to follow
//a fixed element fo the wave prefabds
[AddComponentMenu("Scripts/Enemy Controller/Enemy Wave Element Positioner")]
public class EnemyWaveElementPositioner : MonoBehaviour
{
    void Awake()
    {
        StartCoroutine(RepositionElement());
    }

    IEnumerator RepositionElement()
    {
        // Waits briefly so the wave prefab places its pieces first, then snaps this one to its
        // parent and removes this component.
        yield return new WaitForSeconds(0.1f);

        transform.localPosition = Vector3.zero;

        Destroy(this);
    }
}
