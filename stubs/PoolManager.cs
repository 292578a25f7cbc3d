// Stand-in for the pooling plug-in: pools by name that reuse the despawned instances of a prefab
// before they make new ones, and send each instance OnSpawned.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager {
	public static SpawnPools Pools = new SpawnPools();
}

public class SpawnPools {
	Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string name] => pools.TryGetValue(name, out var pool) ? pool : pools[name] = new SpawnPool();
}

public class SpawnPool {
	Dictionary<Transform, Component> prefabs = new Dictionary<Transform, Component>();
	List<Transform> despawned = new List<Transform>();

	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation) => Take(prefab, position, rotation);

	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Quaternion rotation) =>
		Take(prefab, position, rotation).GetComponent<ParticleSystem>();

	public void Despawn(Transform instance) {
		instance.gameObject.SetActive(false);
		despawned.Add(instance);
	}

	Transform Take(Component prefab, Vector3 position, Quaternion rotation) {
		var t = despawned.Find(d => d && prefabs[d] == prefab);
		if (t)
			despawned.Remove(t);
		else
			prefabs[t = ((Component)Object.Instantiate(prefab, position, rotation)).transform] = prefab;
		t.position = position;
		t.rotation = rotation;
		t.gameObject.SetActive(true);
		t.gameObject.SendMessage("OnSpawned");
		return t;
	}
}
