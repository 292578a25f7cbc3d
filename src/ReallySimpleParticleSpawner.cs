/*
 * Spawns the prefab particle system from the named pool at this object's position every
 * spawnInterval seconds while this object stays active.
 */
using UnityEngine;
using System.Collections;

public class ReallySimpleParticleSpawner : MonoBehaviour {
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;
	
	void Start () {
		StartCoroutine(ParticleSpawner());
	}
	
	IEnumerator ParticleSpawner () {
		while(true) {
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
	
}
