/*
 * Fills the video panel's VideoAttr slots from the panel's GameData: SwitchType takes each entry
 * of the chosen attribute type and writes it into the slot whose id matches.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using View;

namespace Control
{
    public class Control_VideoPanel : BaseControl
    {
        private VideoPanel videoPanel;

        private Transform VedioGroup;

        private VideoAttr[] Atts;

        private List<AttrJson> AttrList;

        private GameEnum.AttrType CurrentType;

        public override void OnStart()
        {
            videoPanel = GetComponent<VideoPanel>();
            VedioGroup = Global.UnityTools.FindChildComponent<Transform>("VedioGroup",transform);
            Atts = VedioGroup.GetComponentsInChildren<VideoAttr>();

            Enanble();
        }

        /// <summary>
        /// Refreshes the cached list reference; OnStart calls it so AttrList is set before the
        /// first SwitchType.
        /// </summary>
        public override void Enanble()
        {
            AttrList = videoPanel.GameData;
        }

        public void SwitchType(GameEnum.AttrType type)
        {
            // Reference comparison: a new GameData list forces a refill even for the same type.
            if(CurrentType == type && AttrList == videoPanel.GameData)
            {
                return;
            }

            CurrentType = type;
            if(AttrList == null || AttrList != videoPanel.GameData)
            {
                AttrList = videoPanel.GameData;
            }

            foreach (var item in AttrList)
            {
                if(item.AttrType == System.Enum.GetName(typeof(GameEnum.AttrType),type))
                {
                    foreach (var attr in Atts)
                    {
                        // Only the first slot with the entry's id is cleared and refilled; slots
                        // with no matching entry keep their earlier content.
                        if(attr.id == item.id)
                        {
                            attr.ClearAttr();
                            attr.SetAttrValue(item);
                            break;
                        }
                    }
                }
            }
        }

    }
}
