/*
 * Loads assets from Resources folders and caches them by name in one shared dictionary, reached
 * through a lazily created singleton. Prefabs go through GetGameObjectPrefab and
 * InstantiateGameObject, and audio goes through GetTypeObject and GetObject. Sprites and icons are
 * loaded directly on each call without caching. Callers get null, plus a logged message, when an
 * asset cannot be found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Global
{
    public class ObjectFactory
    {
        /// <summary>
        /// Created on first access to GetInstance.
        /// </summary>
        private static ObjectFactory _Instance = null;
        /// <summary>
        /// Keyed by asset name alone, and holds prefabs and audio clips alike.
        /// </summary>
        private Dictionary<string, object> _Pools;
        #region 静态全局变量
        /// <summary>
        /// Folder prefixes are joined with a name before Resources.Load, as in "Prefabs/" + name.
        /// </summary>
        public const string PATH_PREFAB = "Prefabs/";
        public const string PATH_AUDIO = "Audio/";
        public const string PATH_SPRITE = "Texture/";
        public const string PATH_ICON = "Icon/";
        #endregion
        public static ObjectFactory GetInstance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ObjectFactory();
                }
                return _Instance;
            }
        }
        public ObjectFactory()
        {
            _Pools = new Dictionary<string, object>();
        }

        #region 实例化Prefab
        /// <summary>
        /// 找到相应的Prefab 然后存储
        /// Key--名字，Value--物体
        /// </summary>
        private GameObject GetGameObjectPrefab(string name)
        {
            GameObject loadPrefab;
            // A failed load returns before Add, so a missing prefab is not cached and is retried
            // on the next call.
            if (!_Pools.ContainsKey(name))
            {
                loadPrefab = Resources.Load<GameObject>(PATH_PREFAB + name);
                if (loadPrefab == null)
                {
                    Debug.LogError("物体不存在或者名称有误");
                    return null;
                }
                _Pools.Add(name, loadPrefab);
            }
            else
            {
                return _Pools[name] as GameObject;
            }
            return loadPrefab;
        }

        /// <summary>
        /// 实例化 如果有父物体 则会克隆完美路径
        /// </summary>
        public GameObject InstantiateGameObject(string name, Transform parent = null)
        {
            GameObject prefab = GetGameObjectPrefab(name);
            if (prefab == null)
            {
                Debug.LogError(name + "物体不存在或者名称有误");
                return null;
            }
            if (parent != null)
            {
                // Resetting local position and scale after parenting puts the clone at the
                // parent's origin at unit scale.
                GameObject cloneObject = GameObject.Instantiate(prefab, parent);
                cloneObject.transform.localPosition = Vector2.zero;
                cloneObject.transform.localScale = Vector3.one;
                // Removes the seven-character "(Clone)" suffix that Unity appends, so
                // "Panel(Clone)" becomes "Panel". This happens only for parented clones.
                cloneObject.name = cloneObject.name.Substring(0, cloneObject.name.Length - 7);
                return cloneObject;
            }
            // Without a parent, the clone keeps its default position and its "(Clone)" name.
            return GameObject.Instantiate(prefab);
        }
        #endregion

        #region 普通类型物体
        public object GetTypeObject(string name, GameEnum.ObjectType type)
        {
            object returnValue = null;
            // Only Audio is handled; any other type returns null.
            if (type == GameEnum.ObjectType.Audio)
            {
                returnValue = GetObject(name, PATH_AUDIO);
            }
            return returnValue;
        }
        public Sprite GetSpriteObject(string name, GameEnum.ObjectType type)
        {
            Sprite returnValue = null;
            switch (type)
            {
                // Prefab falls through and returns null. Icon and Sprite are loaded from their
                // folders on each call without using _Pools.
                case GameEnum.ObjectType.Prefab:
                    break;
                case GameEnum.ObjectType.Icon:
                    returnValue = Resources.Load<Sprite>(PATH_ICON + name);
                    break;
                case GameEnum.ObjectType.Sprite:
                    returnValue = Resources.Load<Sprite>(PATH_SPRITE + name);
                    break;
            }
            return returnValue;
        }
        private object GetObject(string name, string Path)
        {
            object returnValue = null;
            if (_Pools.ContainsKey(name))
            {
                returnValue = _Pools[name];
            }
            else
            {
                returnValue = Resources.Load(Path + name);
                // The result is stored even when null, so a missing asset stays cached as null and
                // the warning repeats on every call.
                _Pools.Add(name, returnValue);
            }
            if (returnValue == null)
            {
                Debug.LogWarning("未能找到物体 路径为:" + Path + name);
            }
            return returnValue;
        }
        #endregion

    }
}
