using UnityEngine;

/// <summary>
/// What an enemy ship is (its name and the id of its localized name). When the ship's Destructable is
/// destroyed it tells every job, whose kill goals count it in OnShipDestructed.
/// </summary>
[RequireComponent(typeof(Destructable))]
[AddComponentMenu("Scripts/Enemy Controller/Npc Ship Data")]
public class NpcShipData : MonoBehaviour
{
	public string Name;
	public int LocalizedName;

	void Start()
	{
		GetComponent<Destructable>().OnDestruction += OnDestruction;
	}

	private void OnDestruction(Destructable Source)
	{
		foreach (BaseJob job in FindObjectsOfType<BaseJob>())
		{
			job.SendMessage("OnShipDestructed", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
