/*
 * Serializable settings for one pool: its name, prefab, size and whether that size is fixed.
 */
using UnityEngine; 
using System; 

namespace LuaFramework
{
	[Serializable] 
	public class PoolInfo 
	{ 
		public string poolName; 
		public GameObject prefab; 
		public int poolSize = 0; 
		public bool fixedSize; 
	} 
}
