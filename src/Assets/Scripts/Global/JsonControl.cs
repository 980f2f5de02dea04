/*
 * Reads and writes game data as JSON through Unity's JsonUtility, wrapping lists and dictionaries
 * in serializable holder objects first. A single instance is created lazily and reached through
 * GetInstance; creating it also makes sure SaveData.json exists in the persistent data folder.
 * Writes go under either UnityTools.GetPath() or Application.persistentDataPath. Reads go through
 * WWW requests that the method spins on until they finish, so each load returns only once the text
 * is in hand. Every method passes its text through the shared Json field, overwriting whatever the
 * previous call left there.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace Global
{
    public class JsonControl
    {
        /// <summary>
        /// Only GetInstance assigns this field: the first call, made while it is null, constructs
        /// the object, and later calls return that same object.
        /// </summary>
        public static JsonControl _Instance;
        public static JsonControl GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new JsonControl();
            }
            return _Instance;
        }
        public JsonControl()
        {
            // Creates SaveData.json holding {} when it is missing, so the first LoadJsonWriteData
            // call by SaveManager finds a file.
            InitJson(Application.persistentDataPath + "/SaveData.json");
        }
        
        private string Json = "";
        /// <summary>
        /// 保存对象序列化类
        /// </summary>
        public void SaveJsonData<TKey, TValue>(string JsonName, Dictionary<TKey, TValue> dic)
        {

            Json = "";
            // Writes to UnityTools.GetPath()/JsonName.json and overwrites any existing file. The
            // dictionary is wrapped first because JsonUtility serializes an object's fields and
            // does not handle Dictionary.
            string path = UnityTools.GetPath()+"/"+JsonName+".json";
            Json = JsonUtility.ToJson(new Serialization<TKey, TValue>(dic));
            System.IO.File.WriteAllText(path, Json);
            
        }


        public void SaveJsonData<TKey, T>(string JsonName, Dictionary<TKey, List<T>> dic)
        {
            Json = "";
            string path = UnityTools.GetPath() + "/" + JsonName + ".json";
            Json = JsonUtility.ToJson(new Serialization<TKey,List<T>>(dic));
            System.IO.File.WriteAllText(path, Json);

        }

        public void SaveJsonData<T>(string JsonName, List<T> list)
        {
            Json = "";
            // Unlike the other save overloads, this one adds no .json suffix, so JsonName must
            // carry the extension; SaveManager passes SaveData.json.
            string path = Application.persistentDataPath + "/" +JsonName;
            Json = JsonUtility.ToJson(new Serialization<T>(list));

            FileInfo file = new FileInfo(path);
            // Both branches rewrite the whole file: CreateText for a new file and a non-appending
            // StreamWriter for an existing one.
            if (!file.Exists)
            {
                StreamWriter sw = file.CreateText();
                sw.Write(Json);
                sw.Flush();
                sw.Close();
            }
            else
            {
                StreamWriter sw = new StreamWriter(path, false);
                sw.Write(Json);
                sw.Flush();
                sw.Close();
            }
        }

        public void SaveJsonData<T>(string JsonName, T data)
        {
            Json = "";
            string path = Application.persistentDataPath + "/" + JsonName + ".json";
            // The object is serialized as it is, with no wrapper, so T must be a type JsonUtility
            // can write as a root object.
            Json = JsonUtility.ToJson(data);

            FileInfo file = new FileInfo(path);
            if (!file.Exists)
            {
                StreamWriter sw = file.CreateText();
                sw.Write(Json);
                sw.Flush();
                sw.Close();
            }
            else
            {
                StreamWriter sw = new StreamWriter(path, false);
                sw.Write(Json);
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// 加载对象
        /// </summary>
        public Dictionary<TKey, TValue> LoadJsonData<TKey, TValue>(string JsonName)
        {
            // JsonName is appended to UnityTools.GetPath() with no separator, unlike the save
            // overloads that insert '/'. Callers therefore pass a relative name that includes its
            // own extension, such as LanguagePath/LanguagePath.json.
            Json = File.ReadAllText(UnityTools.GetPath() + JsonName, (new UTF8Encoding()));
            return JsonUtility.FromJson<Serialization<TKey, TValue>>(Json).ToDictionary();
        }

        public List<T> LoadJsonData<T>(string JsonName)
        {
            // The loop spins on isDone, so the whole method blocks until the request finishes and
            // only then reads the text.
            WWW FileData = new WWW(UnityTools.GetPath() + JsonName);
            while (!FileData.isDone);
            Json = FileData.text;
            return JsonUtility.FromJson<Serialization<T>>(Json).ToList();
        }

        public List<T> LoadJsonWriteData<T>(string JsonName)
        {
            WWW FileData = new WWW("file:///"+Application.persistentDataPath + "/" + JsonName);
            while (!FileData.isDone) ;
            Json = FileData.text;
            return JsonUtility.FromJson<Serialization<T>>(Json).ToList();
        }

        public T LoadJsonDataSingle<T>(string JsonName)
        {
            WWW FileData = new WWW(UnityTools.GetPath() + JsonName);
            while (!FileData.isDone) ;
            Json = FileData.text;
            // Deserializes the text as T itself, for files whose root is a single object rather
            // than a wrapped list, such as UIPath.json read as UIPanelDic.
            return JsonUtility.FromJson<T>(Json);
        }


        /// <summary>
        /// 初始化Json文件
        /// </summary>
        public void InitJson(string Path)
        {

            // An existing file is left untouched; only a missing one is created, holding an empty
            // JSON object.
            var file = new FileInfo(Path);
            if (!file.Exists)
            {
                StreamWriter sw = file.CreateText();
                sw.Write("{}");
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// 重制指定位置的Json文件
        /// </summary>
        public void JsonRecover(string Path,string name)
        {
            // Copies the text of UnityTools.GetPath()+name into Path only when Path does not exist
            // yet; an existing file keeps its contents.
            var file = new FileInfo(Path);
            if (!file.Exists)
            {
                StreamWriter sw = file.CreateText();
                var WWWData = new WWW(UnityTools.GetPath() + name);
                while (!WWWData.isDone) ;
                Json = WWWData.text;
                sw.Write(Json);
                sw.Flush();
                sw.Close();
            }
        }
    }

    #region 序列化类
    [System.Serializable]
    public class Serialization<T>
    {
        /// <summary>
        /// The list sits in a serialized field because JsonUtility writes fields, not a top-level
        /// list. The JSON therefore has the form {"JsonList":[...]}, and every file read through
        /// ToList must use that key.
        /// </summary>
        [UnityEngine.SerializeField]
        List<T> JsonList;


        public List<T> ToList()
        {
            return JsonList;
        }
        public Serialization(List<T> target)
        {
            JsonList = target;
        }


    }
    #endregion
}
