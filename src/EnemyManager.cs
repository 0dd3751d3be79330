/*
 * Declares the callback signature that receives a newly spawned enemy object.
 */
using UnityEngine;

public delegate void EnemySpawnedEventHandler(GameObject Enemy);
