// Stand-in for the pool manager asset (PathologicalGames): PoolManager.Pools[name] gives the pool
// of that name, made on first use as a GameObject named after the pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string name]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(name, out pool) || !pool)
					pools[name] = pool = new GameObject(name).AddComponent<SpawnPool>();
				return pool;
			}
		}
	}
}
