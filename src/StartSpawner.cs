/*
 * SpawnerBase subclass adding no members; behaviour comes wholly from SpawnerBase.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class StartSpawner : SpawnerBase
{
}
