using UnityEngine;
namespace RENNOTIA
{
    /// <summary>
    /// PoolObject script to add to GameObjects created by RENNOTIA Pooling system
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("")]
    public class PoolObject : MonoBehaviour
    {
        /// <summary>
        /// The name of the pool
        /// </summary>
        public string poolName;
        /// <summary>
        /// Whether the object is pooled or not
        /// </summary>
        public bool isPooled;
    }
}
