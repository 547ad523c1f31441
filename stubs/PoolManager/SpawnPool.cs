// Stand-in for the pool manager asset (PathologicalGames): a pool clones a prefab, or reuses one of
// its despawned (switched off) instances, under its own object, and sends OnSpawned / OnDespawned.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		readonly Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();

		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
		{
			List<Transform> list;
			if (!instances.TryGetValue(prefab, out list))
				instances[prefab] = list = new List<Transform>();
			list.RemoveAll(t => !t);
			Transform inst = list.Find(t => !t.gameObject.activeSelf);
			if (inst)
			{
				inst.position = position;
				inst.rotation = rotation;
				inst.gameObject.SetActive(true);
			}
			else
			{
				inst = (Transform)Instantiate(prefab, position, rotation);
				inst.parent = transform;
				list.Add(inst);
			}
			inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform inst)
		{
			inst.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			inst.parent = transform;
			inst.gameObject.SetActive(false);
		}

		public void Despawn(Transform inst, float seconds)
		{
			StartCoroutine(DespawnLater(inst, seconds));
		}

		IEnumerator DespawnLater(Transform inst, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (inst && inst.gameObject.activeSelf)
				Despawn(inst);
		}
	}
}
