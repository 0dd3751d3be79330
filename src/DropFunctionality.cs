/*
 * Spawns at most one weighted-random prefab where this object stands, by default when a sibling
 * Destructable reports its destruction. Each spawned Pickup is announced through
 * OnPickupCreatedEvent. DropPrefabs and DropWeights are parallel arrays, and slot i is chosen with
 * probability DropWeights[i] over their total.
 */
using UnityEngine;
using System.Linq;

public class DropFunctionality : MonoBehaviour {
    public GameObject[] DropPrefabs;
    public int[] DropWeights;

    /// <summary>
    /// Cached total of DropWeights, set once in Start, so later edits to the weights are not picked
    /// up.
    /// </summary>
    private int DropWeightSum;

    public delegate void PickupCreatedEventHandler(Pickup pickup);
    public event PickupCreatedEventHandler OnPickupCreatedEvent;

	// Use this for initialization
	void Start () {
        RecalculateDropWeights();

        // The drop comes when the object it belongs to is destroyed.
        Destructable destructable = GetComponent<Destructable>();
        if (destructable != null)
        {
            destructable.OnDestruction += delegate(Destructable source) { RequestDrop(); };
        }
	}
	
    void RecalculateDropWeights()
    {
        DropWeightSum = DropWeights.Sum();
    }

	public void RequestDrop ()
    {
        // Arrays of different lengths, or empty arrays, make the call drop nothing.
        if (DropPrefabs.Length == DropWeights.Length && DropPrefabs.Length > 0)
        {
            // Example: weights {3,1} sum to 4, and Random.Range(0,4) yields 0 to 3, so dropResult
            // starts at 4, 3, 2 or 1. After subtracting 3, only a start of 4 stays above zero and
            // falls through to slot 1, so slot 0 gets three chances in four.
            int dropResult = DropWeightSum - Random.Range(0, DropWeightSum);

            // A null prefab in the chosen slot drops nothing.
            for (int i = 0; i < DropPrefabs.Length; i++)
            {
                dropResult -= DropWeights[i];
                if (dropResult <= 0)
                {
                    if (DropPrefabs[i] != null)
                    {
                        GameObject dropInstance = Instantiate(DropPrefabs[i], transform.position, DropPrefabs[i].transform.rotation) as GameObject;
                        Vector3 direction = Random.onUnitSphere;
                        direction.y = 0;
                        // Pushes the drop 5 units in a random horizontal direction, measured along
                        // the instance's local axes.
                        dropInstance.transform.Translate(direction.normalized * 5);

                        Pickup pickup = dropInstance.GetComponent<Pickup>();
                        if (pickup != null && OnPickupCreatedEvent != null)
                            OnPickupCreatedEvent.Invoke(pickup);
                    }
                    break;
                }
            }
        }
	}
}
