/*
 * Keeps pre-built, inactive copies of prefabs so callers can reuse them instead of instantiating
 * each time. Awake publishes the instance through the static _Instance. Start then fills one stack
 * for each entry of the inspector-set Pools list, keyed by that entry's index. GetObject and
 * ReturnPool therefore work only after Start, and only with an id that is a valid index into
 * Pools. Objects come out inactive, and the caller must activate them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Global
{
    public class GameObjectPool : MonoBehaviour
    {
        /// <summary>
        /// Maps a Pools index to its stack of idle objects. An id missing from the map makes
        /// GetObject and ReturnPool throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Stack<GameObject>> ObjectPoolDic = new Dictionary<int, Stack<GameObject>>();
        public static GameObjectPool _Instance;
        public List<PoolObject> Pools;

        [System.Serializable]
        public class PoolObject
        {
            public GameObject go;
            public int Count;
        }

        private void Awake()
        {
            _Instance = this;
        }
        public void Start()
        {
            for (int j = 0; j < Pools.Count; j++)
            {
                Stack<GameObject> pooledObjects = new Stack<GameObject>();
                //初始创建好要存的对象数量
                for (int i = 0; i < Pools[j].Count; i++)
                {
                    // Example: an entry with Count 5 yields five inactive children of this object
                    // on stack j.
                    var init = Object.Instantiate(Pools[j].go, this.transform);
                    init.SetActive(false);
                    pooledObjects.Push(init);
                }
                ObjectPoolDic.Add(j, pooledObjects);
            }
        }

        /// <summary>
        /// 从对象池中取得对象
        /// </summary>
        /// <param name="id">取用的ID</param>
        /// <returns>返回一个对象</returns>
        public GameObject GetObject(int id)
        {
            
            // An empty stack does not block. A fresh inactive copy is made and parented to the
            // pool, but it is not tracked; it enters the stack only if the caller later returns
            // it.
            if (ObjectPoolDic[id].Count <= 0)
            {
                
                var go = Object.Instantiate(Pools[id].go, this.transform);
                go.SetActive(false);
                return go;
            }
            
            return ObjectPoolDic[id].Pop();
        }

        /// <summary>
        /// 归还对象给对象池
        /// </summary>
        /// <param name="id">传入当前ID</param>
        /// <param name="go">传入传回的对象</param>
        public void ReturnPool(int id, GameObject go)
        {
            // The object is pushed onto the stack for the id given, whatever prefab it was made
            // from, so the id must be the one the object was taken with.
            ObjectPoolDic[id].Push(go); 
            go.transform.SetParent(this.transform);
            go.SetActive(false);
        }
    }
}
