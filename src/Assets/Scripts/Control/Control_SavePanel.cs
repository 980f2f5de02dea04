/*
 * Drives a save/load slot screen. The view's strings are fetched half a second after the panel is
 * enabled. Save or Load switches every SaveAttr slot into mode 0 or 1 and shows the gear area,
 * then ReFreshSaveData fills the slots from saved data. Slots are matched to saved entries by id,
 * and any slot still without data is given empty content. Each slot gets ReFreshSaveData as its
 * callback, so an action inside one slot redraws the whole list.
 */
using Global;
using Global.JsonType;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Control
{
    public class Control_SavePanel : BaseControl
    {
        #region Old

        View.SavePanel savePanel;

        Text Txt_Content;

        GameObject Gear;

        Button Btn_Exit;

        SaveAttr[] Save_Attr;

        #endregion

        List<SaveData> Datas;

        string[] Attrs_String;

        bool IsStartPanel;

        /// <summary>
        /// Marks the next refresh as opened from the start screen. ReFreshSaveData passes this to
        /// the filled slots and then clears it.
        /// </summary>
        public void SetStartPanel()
        {
            IsStartPanel = true;
        }

        public override void OnStart()
        {
            savePanel = GetComponent<View.SavePanel>();

            #region Old
            Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);

            Gear = transform.Find("Gear").gameObject;

            Btn_Exit = UnityTools.FindChildComponent<Button>("Btn_Exit", transform);

            Save_Attr = GetComponentsInChildren<SaveAttr>();

            Gear.SetActive(false);

            Btn_Exit.onClick.AddListener(() =>
            {
                mFacade.PopPanel();
            });  
            #endregion

        }


        private void OnEnable()
        {
            // The strings are read after a delay rather than at once. Until the delay ends,
            // Attrs_String keeps whatever it held before, which is null the first time.
            StartCoroutine(RefreshString());
        }

        IEnumerator RefreshString()
        {
            yield return new WaitForSeconds(0.5f);

            Enanble();
        }

        public override void Enanble()
        {
            // Code here uses indices 0 to 5 of this array, so the view must supply at least six
            // strings.
            Attrs_String = savePanel.GetString();
        }

        #region Old  

        #region Button

        public void OnSaveClick()
        {
            SetMode(0);

            Txt_Content.text = Attrs_String[0];

            ReFreshSaveData();
        }

        public void OnLoadClick()
        {
            SetMode(1);

            Txt_Content.text = Attrs_String[1];

            ReFreshSaveData();
        }

        #endregion

        public void SetMode(int index)
        {
            // Mode 0 comes from OnSaveClick and mode 1 from OnLoadClick. Every slot receives the
            // same mode.
            if (Gear == null)
            {
                Gear = transform.Find("Gear").gameObject;
            }
            Gear.SetActive(true);
            foreach (var attr in Save_Attr)
            {
                attr.ButtonClickMode(index);
            }
        }

        public void ReFreshSaveData()
        {
            Datas = mFacade.GetSaveData();
            if (Datas != null)
            {
                foreach (var data in Datas)
                {
                    foreach (var attr in Save_Attr)
                    {
                        if (attr.id == data.id)
                        {
                            attr.InjectAction(ReFreshSaveData);

                            // The content is header string 0, followed by lines for player name,
                            // day and money, each preceded by its label string 2, 3 or 4.
                            string Content = Attrs_String[0] + "\n" + Attrs_String[2] + data.PlayerName + "\n" + Attrs_String[3] + data.Day + '\n' + Attrs_String[4] + data.Money;

                            attr.SetSaveData(data, Content, Attrs_String[5]);

                            if (IsStartPanel)
                            {
                                attr.SetStartPanel();
                            }

                            // Only the first slot with a matching id is filled for each saved
                            // entry.
                            break;
                        }
                    }
                }
            }
            // The start-screen flag lasts for one refresh only.
            IsStartPanel = false;
            // Runs after the matching pass, so only slots that are still empty get blank content.
            RefreshAllData();

        }
        #endregion

        private void OnDisable()
        {
            Gear.SetActive(false);
        }

        public void RefreshAllData()
        {
            foreach (var attr in Save_Attr)
            {
                // A slot that received data earlier keeps it. Only slots whose GetSaveData is null
                // are reset to empty text with label string 5.
                if(attr.GetSaveData() == null)
                {
                    attr.InjectAction(ReFreshSaveData);
                    attr.SetSaveData(null, "",Attrs_String[5]);
                }
            }
        }
    }
}
