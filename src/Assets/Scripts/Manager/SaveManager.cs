/*
 * Keeps the list of save slots in memory and mirrors it to SaveData.json in the persistent data
 * folder. OnInit loads the list. SaveData replaces or appends one slot, writes the whole list and
 * reloads it from disk. LoadData reads the file again rather than the cached list.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;

namespace Manager
{
    public class SaveManager : IBaseManager
    {
        private List<SaveData> SaveList;
        private string SaveJsonName = "SaveData.json";

        public SaveManager(GameFacade facade) : base(facade)
        {

        }

        public override void OnInit()
        {
            SaveList = JsonControl.GetInstance().LoadJsonWriteData<SaveData>(SaveJsonName);
        }
        #region GET/SET
        public List<SaveData> GetSaveData()
        {
            // A null result stands for no saves, whether the file yielded no list at all or an
            // empty one.
            if (SaveList == null||SaveList.Count==0)
            {
                return null;
            }
            return SaveList;
            
        }

        /// <summary>
        /// 存储数据
        /// </summary>
        public void SaveData(SaveData data)
        {
            if(SaveList == null)
            {
                SaveList = new List<SaveData>();
            }
            try
            {
                // For a new id, FindIndex returns -1, indexing with -1 throws, and the catch
                // appends the slot instead; an existing id is replaced in place. Example: with ids
                // 1 and 2 saved, saving id 3 appends it, while saving id 2 overwrites its entry.
                SaveList[SaveList.FindIndex(s => s.id == data.id)] = data;
            }
            catch (System.Exception)
            {
                SaveList.Add(data);
            }
            
            JsonControl.GetInstance().SaveJsonData<SaveData>(SaveJsonName, SaveList);
            // After the reload the cache holds freshly deserialized objects, not the instance that
            // was just passed in.
            SaveList = JsonControl.GetInstance().LoadJsonWriteData<SaveData>(SaveJsonName);

        }

        public SaveData LoadData(int id)
        {
            return JsonControl.GetInstance().LoadJsonWriteData<SaveData>(SaveJsonName).Find(s => s.id == id);
        }
        #endregion

    }
}
