/*
 * Spawns the prefab from the named pool at this object's position and rotation, repeating every
 * spawnInterval seconds while the coroutine runs.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public Transform prefab;
	public float spawnInterval = 1;
	
	void Start()
	{
		StartCoroutine( ParticleSpawner() );
	}
		
	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			// The pool is looked up by name again on each spawn.
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
