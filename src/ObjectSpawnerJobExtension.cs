/*
 * Spawns random prefabs at a fixed pose on a repeating, randomized timer during levels that
 * contain a player. In the first session, spawning waits until the job has earned RequiredStars,
 * and that flag is the only saved state. Each spawn restarts the timer, so spawns form a chain,
 * and the delay grows with the number spawned in the current level.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Job System/Job Extensions/Object Spawner Job Extension")]
public class ObjectSpawnerJobExtension : BaseJobExtension, ISaveableJob
{
    public GameObject[] ObjectPrefabs;
    public Vector3 InitialPosition;
    public Vector3 InitialRotation;
    public Vector2 FirstSpawnTime;
    public Vector2 AdditionalSpawnTime;
    public float SpawnTimeIncrease;
    public int RequiredStars = 3;

    private int _SpawnedObjects;
	private bool _IsFirstSpawn;

	private bool _IsFirstSession;	

    #region HELPERS
    void SpawnObject()
    {
        // ObjectPrefabs must not be empty; the integer Random.Range excludes its upper bound, so
        // the index stays valid.
        Instantiate(ObjectPrefabs[UnityEngine.Random.Range(0, ObjectPrefabs.Length)], InitialPosition, Quaternion.Euler(InitialRotation));
		_SpawnedObjects++;
		StartCoroutine("ObjectSpawnTimer");
    }
	
	IEnumerator CheckCurrentStars()
	{
		_JobRef.CalculateStarProgression();
		// Polls once a second, recalculating star progression before each check.
		while(_JobRef.CurrentCompletion.CurrentStars < RequiredStars)
		{
			_JobRef.CalculateStarProgression();
			yield return new WaitForSeconds(1f);
		}
		_IsFirstSession = false;
		StartCoroutine("ObjectSpawnTimer");
	}

	IEnumerator ObjectSpawnTimer()
	{
		float spawnTime = 0;
		if (_IsFirstSpawn)
		{
			spawnTime = UnityEngine.Random.Range(FirstSpawnTime.x, FirstSpawnTime.y);
			_IsFirstSpawn = false;
		}
		else
		{
			// Later delays shift the AdditionalSpawnTime range by the spawns so far; for example,
			// range (5, 10), increase 2 and 3 spawns give 11 to 16 seconds.
			float additionalTime = _SpawnedObjects * SpawnTimeIncrease;
			spawnTime = UnityEngine.Random.Range(AdditionalSpawnTime.x + additionalTime, AdditionalSpawnTime.y + additionalTime);
		}
		
		yield return new WaitForSeconds(spawnTime);
		SpawnObject();
	}
    #endregion

    #region Unity Callbacks
	protected override void OnLevelLoaded (int Level)
	{
		// Both coroutines were started by name, so stopping them by name ends any chain left from
		// the previous level before a new one starts.
		StopCoroutine("CheckCurrentStars");
		StopCoroutine("ObjectSpawnTimer");
		if (FindObjectOfType<PlayerController>() != null)
		{
			_SpawnedObjects = 0;
			if (_IsFirstSession)
			{ StartCoroutine("CheckCurrentStars"); }
			else
			{ StartCoroutine("ObjectSpawnTimer"); }
		}
	}
    #endregion
	
    #region Override Implementation
    protected override void OnInitializeJobExtension()
    {
		_SpawnedObjects = 0;
		_IsFirstSpawn = true;
		_IsFirstSession = true;
    }

    protected override string OnGetJobDescription()
    {
        return string.Empty;
    }
    #endregion
	
	#region ISaveableJob Members
	public void GetSaveData (ref System.Xml.XmlWriter Writer)
	{
		Writer.WriteAttributeString("IsFirstSession", _IsFirstSession.ToString().ToLower());
	}

	public void LoadData (System.Xml.XmlReader Reader)
	{
		while (Reader.ReadToFollowing("JobData"))
		{
			string isFirstSpawn = Reader.GetAttribute("IsFirstSession");
			if (!string.IsNullOrEmpty(isFirstSpawn))
			{
				_IsFirstSession = isFirstSpawn.ToLower() == "true";
			}
		}
	}
	#endregion
}
