/*
 * Fills the pool once per prefab with count inactive copies made by Object.Instantiate; a later
 * call for a prefab already pooled returns at once, even with a larger count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// Keeps inactive instances of each prefab for reuse.
	/// </summary>
	public static class BEObjectPool
	{
		static Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

		public static void AddPoolItem(GameObject prefab, int count)
		{
			if (pool.ContainsKey(prefab))
				return;
			pool[prefab] = new List<GameObject>();
			for (int i = 0; i < count; i++)
			{
				GameObject go = Object.Instantiate(prefab);
				go.SetActive(false);
				pool[prefab].Add(go);
			}
		}
	}
}
