/*
 * Shows a health bar for the Destructable on this object while this component is enabled. OnEnable
 * instantiates the prefab, sets its offset, binds it to the Destructable and sets its scale;
 * OnDisable destroys it. Each enable creates a new bar, and none is made if the prefab is
 * unassigned.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Damage System/Destructable Health Watcher")]
[RequireComponent(typeof(Destructable))]
public class DestructableHealthWatcher : MonoBehaviour
{
    public HealthBarGUI EnemyHealthBarPrefab;
    private HealthBarGUI _HealthBar;

    public Vector3 HealthBarOffset = Vector3.zero;

    public float Scale = 1;

    void OnEnable()
    {
        Destructable D = GetComponent<Destructable>();
        //If the necessary elements are ok, it will create tthe health bar
        //for the object
        if (D != null && EnemyHealthBarPrefab != null)
        {
            _HealthBar = Instantiate(EnemyHealthBarPrefab) as HealthBarGUI;
            _HealthBar.Offset = HealthBarOffset;
            _HealthBar.InitializeEnemyHealthBar(D);
            _HealthBar.ScreenRatio = Scale;
        }
    }

    void OnDisable()
    {
        if (_HealthBar != null)
        {
            Destroy(_HealthBar.gameObject);
        }
    }
}
