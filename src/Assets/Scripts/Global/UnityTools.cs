/*
 * Finds child objects by name under a parent and caches each parent's descendant list in a static
 * dictionary, so repeated lookups skip walking the hierarchy. The cache is filled on the first
 * lookup for each parent and never refreshed, so ClearGameCache has to be called when a hierarchy
 * changes or is destroyed. FindChildComponent builds on FindTheChild, and Control_Map and
 * StudyAttr use it to wire up their widgets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Global
{
    public static class UnityTools
    {
        /// <summary>
        /// 可以通过FindTheChild找到相对应的物体，这里会有个缓存，如果不长久的话，
        /// 最后调用Clear函数进行清理
        /// </summary>
        public static Dictionary<GameObject, List<GameObject>> _DicGameObject = new Dictionary<GameObject, List<GameObject>>();

        public static GameObject FindTheChild(string name, Transform parent)
        {
            List<GameObject> childList;
            if (!_DicGameObject.ContainsKey(parent.gameObject))
            {
                childList = new List<GameObject>();
                // GetComponentsInChildren includes the parent itself and, by default, only active
                // objects. Children that are inactive at the first lookup are therefore never
                // cached for this parent.
                Transform[] childs = parent.GetComponentsInChildren<Transform>();
                foreach (Transform childTrans in childs)
                {
                    childList.Add(childTrans.gameObject);
                }
                _DicGameObject.Add(parent.gameObject, childList);
                foreach (Transform childTrans in childs)
                {
                    // Returns the first match in hierarchy order, so a duplicated name resolves to
                    // the earliest object.
                    if (childTrans.name == name)
                    {
                        return childTrans.gameObject;
                    }
                }
            }
            else
            {
                childList = _DicGameObject[parent.gameObject];
                foreach (GameObject childGo in childList)
                {
                    if (childGo.name == name)
                    {
                        return childGo;
                    }
                }
            }
            // Reached when no name matched; the method logs an error and returns null.
            childList = null;
            Debug.LogError("Parent:" + parent.name + "未查找到子物体:" + name);
            return null;
        }

        public static T FindChildComponent<T>(string name, Transform parent)
        {
            // If the child is missing, FindTheChild returns null and this GetComponent call throws
            // NullReferenceException.
            return FindTheChild(name, parent).GetComponent<T>();
        }
        /// <summary>
        /// 可以通过FindTheChild找到相对应的物体，这里会有个缓存，如果不长久的话，
        /// 最后调用Clear函数进行清理
        /// </summary>
        /// <param name="Single">默认清理全部</param>
        /// <param name="go">清理单一GO</param>
        public static void ClearGameCache(bool Single = false, GameObject go = null)
        {
            // When Single is set, go must not be null, because Dictionary.Remove throws on a null
            // key.
            if (Single)
            {
                _DicGameObject.Remove(go);
                return;
            }
            _DicGameObject.Clear();

        }

        #region 废弃代码
        /// <summary>
        /// 通过名称进行查找
        /// </summary>
        public static Transform FindTheChild(string name, string parentName)
        {
            // GameObject.Find only finds active objects, and this overload does no caching.
            GameObject par = GameObject.Find(parentName);
            if (par == null)
            {
                Debug.LogError("父物体名称错误");
            }
            else
            {
                Transform[] child = par.GetComponentsInChildren<Transform>();
                foreach (Transform trans in child)
                {
                    if (trans.name == name)
                    {
                        return trans;
                    }
                }
            }
            return null;
        }

        public static string GetPath()
        {
            // Appends a trailing slash so callers can add a file name directly.
            return Application.streamingAssetsPath + "/";
        }
        #endregion



    }
}
