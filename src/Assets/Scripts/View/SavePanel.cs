/*
 * Save/load screen that wires three buttons to the sibling Control_SavePanel and the UI manager,
 * and hands that control translated strings through GetString. The control is started in OnInit
 * before the child lookups. LanguageSet sets captions and then has the control enable and refresh
 * its data, so that refresh follows every language pass.
 */
using Control;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    public class SavePanel : IBaseUI
    {
        private Text Txt_Title;
        private Button Btn_Save, Btn_Load, Btn_Close;
        private Control_SavePanel control_savePanel;
        public override void InitType()
        {
            _UIPanelType = Global.GameEnum.GameUIPanel.SavePanel;
        }
        public override void OnInit()
        {
            // Control_SavePanel has to be on the same GameObject, since OnStart runs at once and
            // every button calls into it.
            control_savePanel = GetComponent<Control_SavePanel>();
            control_savePanel.OnStart();
            Txt_Title = Global.UnityTools.FindChildComponent<Text>("Txt_Title", this.transform);
            Btn_Save = Global.UnityTools.FindChildComponent<Button>("Btn_Save", this.transform);
            Btn_Load = Global.UnityTools.FindChildComponent<Button>("Btn_Load", this.transform);
            Btn_Close = Global.UnityTools.FindChildComponent<Button>("Btn_Close", this.transform);
            BtnInit();

        }

        private void BtnInit()
        {
            Btn_Save.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                control_savePanel.OnSaveClick();
            });
            Btn_Load.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                control_savePanel.OnLoadClick();
            });
            Btn_Close.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                mUIMananger.PopUIPanel();
            });
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Btn_Save.GetComponentInChildren<Text>().text = language.ComponentText[1];
            Btn_Load.GetComponentInChildren<Text>().text = language.ComponentText[2];
            // Called after the captions, so each language pass ends with the control enabled and
            // its data refreshed.
            control_savePanel.Enanble();
            control_savePanel.RefreshAllData();
        }
        public string[] GetString()
        {
            // Returns pack entries 1 to 6 in order as a six-element array, so ComponentText needs
            // at least seven entries; entries 1 and 2 double as the Save and Load captions.
            return new string[] { language.ComponentText[1],language.ComponentText[2], language.ComponentText[3] , language.ComponentText[4], language.ComponentText[5], language.ComponentText[6] };
        }
    }

}
