/*
 * Keeps its enemy hidden until a required environment piece reaches it. On Awake the enemy
 * deactivates itself, spawns RequiredEnvironment at the end point of the last RootLevelGenerator
 * under the SceneryManager, and attaches an EnemySpecificEnvironmentHandler to the piece. That
 * handler's focus callback reactivates the enemy. Destroying the enemy removes the handler from
 * the spawned piece.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Enemy Controller/Environment Dependent Enemy")]
public class EnvironmentDependentEnemy : MonoBehaviour
{
    public GameObject RequiredEnvironment;

    private EnemySpecificEnvironmentHandler _EnvHandler;

    void Awake()
    {
        gameObject.SetActive(false);
        SetupEnvironment();
    }

    void OnDestroy()
    {
        if (_EnvHandler != null)
        {
            Destroy(_EnvHandler);
        }
    }

    void SetupEnvironment()
    {
        SceneryManager S = FindObjectOfType<SceneryManager>();
        // Requires a SceneryManager with at least one RootLevelGenerator beneath it; the last one
        // in hierarchy order is treated as the latest.
        RootLevelGenerator[] Roots = S.GetComponentsInChildren<RootLevelGenerator>();

        RootLevelGenerator LatestRoot = Roots[Roots.Length - 1];

        GameObject spawnedEnv = Instantiate(RequiredEnvironment) as GameObject;

        spawnedEnv.transform.position = LatestRoot.RootLevelEndPoint.position;
        spawnedEnv.transform.rotation = LatestRoot.RootLevelEndPoint.rotation;
        spawnedEnv.transform.parent = S.transform;

        RootLevelGenerator NewRoot = spawnedEnv.GetComponent<RootLevelGenerator>();

        // A piece that is not a root generator but has a Generator is generated immediately at
        // level 0.
        if (NewRoot == null && spawnedEnv.GetComponent<Generator>() != null)
        {
            spawnedEnv.GetComponent<Generator>().Generate(0);
        }

        _EnvHandler = spawnedEnv.AddComponent<EnemySpecificEnvironmentHandler>();

        if (_EnvHandler != null)
        {
            // The handler calls this once the piece's z position reaches -10, then disables itself
            // and stops the scenery from sliding.
            _EnvHandler.InitializeEnvironmentHandler(delegate() { this.gameObject.SetActive(true); });
        }
    }
}
