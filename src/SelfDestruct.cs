using UnityEngine;

/// <summary>
/// Removes its object after timer seconds, returning it to the pool or destroying it.
/// </summary>
public class SelfDestruct : MonoBehaviour {

	public float timer = 10f;
	public string poolName = "Particles";
	public bool usePoolManager;

	// Use this for initialization
	void Start () {
		if (usePoolManager) {
			PathologicalGames.PoolManager.Pools[poolName].Despawn (this.gameObject.transform, timer);
		} else {
			Destroy (this.gameObject, timer);
		}
	}

	// The pool sends OnSpawned on every reuse, for which Start does not run again.
	void OnSpawned () {
		Start ();
	}

	void Despawn () {
		// The huge delay effectively keeps the object alive in the pool instead of despawning it
		// soon.
		PathologicalGames.PoolManager.Pools[poolName].Despawn (this.gameObject.transform, 1000000000000f);
	}
}
