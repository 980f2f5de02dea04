/*
 * Shows one study attribute entry at a time: the panel's GameData list is filtered by the selected
 * attribute type and a page id, and the first match is pushed into the single StudyAttr child.
 * OnTypeChange loads the list and must run before the left and right buttons, which step CurrentId
 * and reuse ChangeData.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using View;

namespace Control
{
    public class Control_StudyPanel : BaseControl
    {
        int CurrentId = 1;

        private List <AttrJson> AttrJson;

        private StudyPanel studyPanel;

        private StudyAttr Item;

        private GameEnum.AttrType NowType;

        public override void OnStart()
        {
            studyPanel = GetComponent<StudyPanel>();
            Item = GetComponentInChildren<StudyAttr>();
        }
        public void OnButtonLeftClick()
        {
            // At page 1 or below it wraps to AttrJson.Count / 6; with 42 entries that is page 7.
            if(CurrentId <= 1)
            {
                CurrentId = AttrJson.Count / 6;
            }
            else CurrentId--;

            ChangeData();
        }

        public void OnButtonRightClick()
        {
            // Counts up and restarts at 1 only after CurrentId has passed 6.
            if(CurrentId > 6)
            {
                CurrentId = 1;
            }
            else CurrentId++;

            ChangeData();
        }

        private void ChangeData()
        {
            foreach (var item in AttrJson)
            {
                // The type is compared by enum name, so each entry's AttrType string must spell a
                // GameEnum.AttrType member exactly; if nothing matches, the view keeps its
                // previous values.
                if (item.AttrType == System.Enum.GetName(typeof(GameEnum.AttrType), NowType) && item.id == CurrentId)
                {
                    Item.SetAttrValue(item);
                    break;
                }
            }
        }

        public void OnTypeChange(GameEnum.AttrType type)
        {
            // Same type and same list reference means nothing changed; a newly assigned GameData
            // list fails the reference check and forces a refresh.
            if (type == NowType && AttrJson == studyPanel.GameData)
                return;
            else NowType = type;
            if (AttrJson == null || AttrJson != studyPanel.GameData)
                AttrJson = studyPanel.GameData;
            foreach (var item in AttrJson)
            {
                if (item.AttrType == System.Enum.GetName(typeof(GameEnum.AttrType), type) && item.id == CurrentId)
                {
                    Item.SetAttrValue(item);
                    break;
                } 
            }
        }
    }
}
