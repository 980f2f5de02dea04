/*
 * Drives a level-selection screen: eight numbered buttons open a detail box for levels 1 to 8, an
 * Up button hands the chosen level to Control_ProgramPanel, and an overlay named Pingfen shows two
 * comments and a money amount. The view holds only widgets and text; the sibling
 * Control_ProgramPanel component receives the selected level through its Target property and is
 * called for rates, text and clicks. OnInit finds every child first, hides the box and overlay,
 * starts the control, then wires the buttons; OnDisable returns those widgets to their hidden
 * starting state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    public class ProgramPanel : IBaseUI
    {
        private Text Txt_Title;
        private Text Txt_Attr;
        private Text Txt_Level;
        private Text Txt_Count;
        private Text Txt_Rate;
        private Text Attr_Level;
        private Text Attr_Content;
        private Button Btn_Close;
        private Button Btn_Up;
        /// <summary>
        /// Buttons for levels 1 to 8; each gets its listener in ShowLevelBox with its level number
        /// and its entry from BtnTalk.
        /// </summary>
        private Button Btn_1, Btn_2, Btn_3, Btn_4, Btn_5, Btn_6, Btn_7, Btn_8;
        private Button Btn_Hide;
        private Button Btn_Submit;
        private GameObject LevelBox;
        private Control.Control_ProgramPanel control_programPanel;
        private GameObject Pingfen;
        private Text Txt_End;
        private Text Txt_Pingwei1;
        private Text Txt_Pingwei2;
        private Text Txt_P1;
        private Text Txt_P2;
        private Text Txt_Money;
        private Button Btn_Exit;
 
        /// <summary>
        /// Taken from the facade's language pack for this panel; positions 0 to 7 supply the detail
        /// text for Btn_1 to Btn_8, so it needs at least eight entries.
        /// </summary>
        private List<string> BtnTalk;
        public override void InitType()
        {
            _UIPanelType = Global.GameEnum.GameUIPanel.ProgramPanel;
        }

        public override void OnInit()
        {
            // Control_ProgramPanel has to be on the same GameObject as this panel, since every
            // button and LanguageAttrJudge call into it.
            control_programPanel = GetComponent<Control.Control_ProgramPanel>();
            Txt_Title = Global.UnityTools.FindChildComponent<Text>("Txt_Title", this.transform);
            Txt_Level = Global.UnityTools.FindChildComponent<Text>("Txt_Level", this.transform);
            Txt_Count = Global.UnityTools.FindChildComponent<Text>("Txt_Count", this.transform);
            Txt_Rate = Global.UnityTools.FindChildComponent<Text>("Txt_Rate", this.transform);
            Txt_Attr = Global.UnityTools.FindChildComponent<Text>("Txt_Attr", this.transform);
            Attr_Content = Global.UnityTools.FindChildComponent<Text>("Attr_Content", this.transform);
            Attr_Level = Global.UnityTools.FindChildComponent<Text>("Attr_Level", this.transform);
            Btn_Close = Global.UnityTools.FindChildComponent<Button>("Btn_Close", this.transform);
            Btn_Up = Global.UnityTools.FindChildComponent<Button>("Btn_Up", this.transform);
            Btn_1 = Global.UnityTools.FindChildComponent<Button>("Btn_1", transform);
            Btn_2 = Global.UnityTools.FindChildComponent<Button>("Btn_2", transform);
            Btn_3 = Global.UnityTools.FindChildComponent<Button>("Btn_3", transform);
            Btn_4 = Global.UnityTools.FindChildComponent<Button>("Btn_4", transform);
            Btn_5 = Global.UnityTools.FindChildComponent<Button>("Btn_5", transform);
            Btn_6 = Global.UnityTools.FindChildComponent<Button>("Btn_6", transform);
            Btn_7 = Global.UnityTools.FindChildComponent<Button>("Btn_7", transform);
            Btn_8 = Global.UnityTools.FindChildComponent<Button>("Btn_8", transform);
            Btn_Hide = Global.UnityTools.FindChildComponent<Button>("Btn_Hide", transform);
            Btn_Submit = Global.UnityTools.FindChildComponent<Button>("Btn_Submit", transform);
            // InitPingfen has to run before BtnInit because Btn_Exit is found there and BtnInit
            // adds a listener to it.
            InitPingfen();
            // Transform.Find returns null for a missing child, so a child named LevelBox must
            // exist under this panel.
            LevelBox = transform.Find("LevelBox").gameObject;
            LevelBox.SetActive(false);
            // Up stays disabled until a level button is clicked; ShowLevelBox is where it gets
            // enabled.
            Btn_Up.interactable = false;
            // The control starts only after the panel's widgets are found and before the buttons
            // that call into it are wired.
            control_programPanel.OnStart();
            Pingfen.SetActive(false);
            BtnInit();
        }

        private void BtnInit()
        {
            BtnTalk = mFacade.ReturnNeedAttrPanelLanguagePack<string>(Global.GameEnum.GameUIPanel.ProgramPanel);
            Btn_Up.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                // The control acts on whatever level the last clicked level button stored in its
                // Target.
                control_programPanel.OnUpClick();
            });
            // Button n is tied to level n and to BtnTalk[n-1]; for example Btn_3 gets level 3 and
            // BtnTalk[2].
            ShowLevelBox(Btn_1, 1, BtnTalk[0]);
            ShowLevelBox(Btn_2, 2, BtnTalk[1]);
            ShowLevelBox(Btn_3, 3, BtnTalk[2]);
            ShowLevelBox(Btn_4, 4, BtnTalk[3]);
            ShowLevelBox(Btn_5, 5, BtnTalk[4]);
            ShowLevelBox(Btn_6, 6, BtnTalk[5]);
            ShowLevelBox(Btn_7, 7, BtnTalk[6]);
            ShowLevelBox(Btn_8, 8, BtnTalk[7]);
            Btn_Hide.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                HideLevelBox(); 
            });
            Btn_Close.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                // Closing asks for confirmation first, and only the confirm callback pops, calling
                // PopPanel twice; Btn_Exit below pops once without asking.
                mFacade.ShowXunWenMessage(() => { mFacade.PopPanel();mFacade.PopPanel(); },14);
            });
            Btn_Exit.onClick.AddListener(() => {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                mFacade.PopPanel();
            });
            Btn_Submit.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                control_programPanel.OnSubmitClick();
            });
        }
        private void InitPingfen()
        {
            Pingfen = transform.Find("Pingfen").gameObject;
            Txt_End = Global.UnityTools.FindChildComponent<Text>("Txt_End", this.transform);
            Txt_Pingwei1 = Global.UnityTools.FindChildComponent<Text>("Txt_PingWei1", this.transform);
            Txt_Pingwei2 = Global.UnityTools.FindChildComponent<Text>("Txt_PingWei2", this.transform);
            Txt_P1 = Global.UnityTools.FindChildComponent<Text>("Txt_P1", this.transform);
            Txt_P2 = Global.UnityTools.FindChildComponent<Text>("Txt_P2", this.transform);
            Txt_Money = Global.UnityTools.FindChildComponent<Text>("Txt_Money", this.transform);
            Btn_Exit = Global.UnityTools.FindChildComponent<Button>("Btn_Exit", this.transform);
        }
        public void ShowLevelBox(Button btn,int Level,string Content)
        {
            // The lambda captures Level and Content, so each button keeps the text it was given
            // when BtnInit ran.
            btn.onClick.AddListener(() => {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                LevelBox.SetActive(true);
                // Writes a fixed label prefix followed by the number, for level 3 the prefix then
                // "3"; LanguageSet overwrites this field with pack entry 6.
                Attr_Level.text= "等级："+Level;
                Attr_Content.text = Content;
                // Target is set before CalRate so the rate is computed for the level just chosen.
                control_programPanel.Target = Level;
                Btn_Up.interactable = true;
                control_programPanel.CalRate();
            });
        }
        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            // Button captions sit on a Text child found with GetComponentInChildren; indices 0 to
            // 12 are read, so the pack needs at least thirteen entries.
            Btn_Up.GetComponentInChildren<Text>().text= language.ComponentText[1];
            Btn_Submit.GetComponentInChildren<Text>().text = language.ComponentText[2];
            Txt_Attr.text = language.ComponentText[3];
            Txt_Level.text = language.ComponentText[4];
            Txt_Count.text = language.ComponentText[5];
            Attr_Level.text = language.ComponentText[6];
            Txt_Rate.text = language.ComponentText[7];
            Txt_End.text = language.ComponentText[8];
            Txt_Pingwei1.text = language.ComponentText[9];
            Txt_Pingwei2.text = language.ComponentText[10];
            Txt_Money.text = language.ComponentText[11];
            Btn_Exit.GetComponentInChildren<Text>().text = language.ComponentText[12];
            // Refetching replaces the list, but the listeners added in ShowLevelBox keep the
            // strings they captured in BtnInit.
            BtnTalk = mFacade.ReturnNeedAttrPanelLanguagePack<string>(Global.GameEnum.GameUIPanel.ProgramPanel);
            LanguageAttrJudge();
        }
        public override void LanguageAttrJudge()
        {
            // Value texts are left to the control's InitText.
            control_programPanel.InitText();

        }
        public void SetAttrText(int num)
        {
            // Each setter rebuilds the whole label from the pack caption plus the value, so
            // repeated calls never pile up text; SetAttrText(5) gives caption 3 followed by "5".
            Txt_Attr.text = language.ComponentText[3] + num;
        }
        public void SetRateText(float rate)
        {
            // SetRateText(12.5f) gives caption 7, then "12.5", then "%", using the float's default
            // ToString format.
            Txt_Rate.text = language.ComponentText[7]+ rate + "%";
        }
        public void SetLevelText(int level)
        {
            Txt_Level.text = language.ComponentText[4] + level;
        }
        public void SetCountText(int count)
        {
            Txt_Count.text = language.ComponentText[5] + count;
        }
        public void HideLevelBox()
        {
            LevelBox.SetActive(false);
        }
        public void SetReuslt(string judge1Comment,string judge2Comment,int money)
        {
            // The overlay stays visible until OnDisable hides it.
            Pingfen.SetActive(true);
            Txt_P1.text = judge1Comment;
            Txt_P2.text = judge2Comment;
            // Money is prefixed with caption 11, the same caption LanguageSet puts alone on
            // Txt_Money.
            Txt_Money.text = language.ComponentText[11]+money.ToString();
            


        }

        private void OnDisable()
        {
            // Unity calls OnDisable whenever the panel is deactivated, so reopening starts with
            // the overlay and box hidden and Up locked until a level is picked again.
            Pingfen.SetActive(false);
            LevelBox.SetActive(false);
            Btn_Up.interactable = false;
        }
    }
}
