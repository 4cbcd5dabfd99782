// Stand-in for PoolManager (PathologicalGames), the pooling plug-in: a pool holds its prefab.
using UnityEngine;

namespace PathologicalGames
{
	public class PrefabPool
	{
		public Transform prefab;
		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}
}
