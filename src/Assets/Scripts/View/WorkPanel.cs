/*
 * Drives the work selection panel. Six buttons pick a difficulty level, a caption shows the chosen
 * level, and a hidden confirmation subpanel lists a job's required attributes, action cost and
 * pay. Choosing a level sets CurrentWorkType, which first informs the Control_WorkPanel component
 * on the same GameObject and then refreshes the caption. The controller fills and reaches the
 * confirmation subpanel through SetConfirmPanel and GetConfirmPanel. Action point changes arrive
 * through the static GameSystemData event, which OnInit subscribes to and OnDestroy removes.
 */
using Global;
using Global.GameEnum;
using Global.JsonType;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Control;
using Model;

namespace View
{
    public class WorkPanel : IBaseUI
    {
        private Text Txt_Title;
        private Text Txt_Current;
        private Text Txt_Point;
        private Text Attr_Point;

        private Text Txt_Name;
        private Text Txt_Attr1;
        private Text Txt_Attr2;
        private Text Txt_Attr3;
        private Text Txt_Action;
        private Text Txt_Money;
        private Text Txt_Tips;

        private Button Btn_Close;
        private Button Btn_1;
        private Button Btn_2;
        private Button Btn_3;
        private Button Btn_4;
        private Button Btn_5;
        private Button Btn_6;
        private Button Btn_Yes;
        private Button Btn_Return;

        private GameObject ConfirmPanel;

        /// <summary>
        /// This is a sibling component on the same GameObject; GetComponent returns null if it is
        /// missing, and every type change would then throw.
        /// </summary>
        private Control_WorkPanel control_workPanel;

        private WorkType currentWorkType;

        public WorkType CurrentWorkType
        {
            get { return currentWorkType; }
            set
            {
                currentWorkType = value;
                // currentWorkType is stored first, so the controller already sees the new value
                // through CurrentWorkType; the caption is refreshed afterwards.
                control_workPanel.OnTypeChange(CurrentWorkType);
                OnTypeChange();
            }
        }

        public override void InitType()
        {
            _UIPanelType = GameUIPanel.WorkPanel;
        }

        public override void OnInit()
        {
            control_workPanel = GetComponent<Control_WorkPanel>();
            control_workPanel.OnStart();
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Current = UnityTools.FindChildComponent<Text>("Txt_Current", transform);
            Txt_Point = UnityTools.FindChildComponent<Text>("Txt_Point", transform);
            Attr_Point = UnityTools.FindChildComponent<Text>("Attr_Point", transform);

            Btn_1 = UnityTools.FindChildComponent<Button>("Btn_1", transform);
            Btn_2 = UnityTools.FindChildComponent<Button>("Btn_2", transform);
            Btn_3 = UnityTools.FindChildComponent<Button>("Btn_3", transform);
            Btn_4 = UnityTools.FindChildComponent<Button>("Btn_4", transform);
            Btn_5 = UnityTools.FindChildComponent<Button>("Btn_5", transform);
            Btn_6 = UnityTools.FindChildComponent<Button>("Btn_6", transform);
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", transform);

            // Btn_Yes and Txt_Tips are found here; LanguageSet and LanguageAttrJudge write into
            // both and would throw if they were still null.
            InitConfirmPanel();
            ButtonEventInit();

            // The subscription is made before RefreshValue is called, so any action point message
            // published during that call already reaches this panel.
            GameSystemData.event_SystemData += RegisterActionData;
            mFacade.GetPlayerManager().RefreshValue();
        }
        /// <summary>
        /// 语言设置
        /// </summary>
        public override void LanguageSet()
        {
            base.LanguageSet();
            // ComponentText indices used by this panel: 0 title, 1 current level prefix, 2 action
            // point label, 3 to 5 required attribute prefixes, 6 action cost, 7 pay, 8 tips, 9
            // confirm button.
            Txt_Title.text = language.ComponentText[0];
            Txt_Point.text = language.ComponentText[2];
            Btn_Yes.GetComponentInChildren<Text>().text = language.ComponentText[9];
            LanguageAttrJudge();
        }

        public override void LanguageAttrJudge()
        {
            Txt_Current.text = language.ComponentText[1] + WorkTypeString(currentWorkType);
            // Labels follow the button number; ButtonEventInit shows which level each button
            // actually selects.
            Btn_1.GetComponentInChildren<Text>().text = AttrLanguage[5].AttrTypeValue[0];
            Btn_2.GetComponentInChildren<Text>().text = AttrLanguage[5].AttrTypeValue[1];
            Btn_3.GetComponentInChildren<Text>().text = AttrLanguage[5].AttrTypeValue[2];
            Btn_4.GetComponentInChildren<Text>().text = AttrLanguage[5].AttrTypeValue[3];
            Btn_5.GetComponentInChildren<Text>().text = AttrLanguage[5].AttrTypeValue[4];
            Btn_6.GetComponentInChildren<Text>().text = AttrLanguage[5].AttrTypeValue[5];
            Txt_Tips.text = language.ComponentText[8];
            control_workPanel.OnTypeChange(CurrentWorkType);
        }

        private void InitConfirmPanel()
        {
            ConfirmPanel = transform.Find("ConfirmPanel").gameObject;
            Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", ConfirmPanel.transform);
            Txt_Attr1 = UnityTools.FindChildComponent<Text>("Txt_Attr1", ConfirmPanel.transform);
            Txt_Attr2 = UnityTools.FindChildComponent<Text>("Txt_Attr2", ConfirmPanel.transform);
            Txt_Attr3 = UnityTools.FindChildComponent<Text>("Txt_Attr3", ConfirmPanel.transform);
            Txt_Action = UnityTools.FindChildComponent<Text>("Txt_Action", ConfirmPanel.transform);
            Txt_Tips = UnityTools.FindChildComponent<Text>("Txt_Tips", ConfirmPanel.transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", ConfirmPanel.transform);
            Btn_Yes = UnityTools.FindChildComponent<Button>("Btn_Yes", ConfirmPanel.transform);
            Btn_Return = UnityTools.FindChildComponent<Button>("Btn_Return", ConfirmPanel.transform);
            // The subpanel starts hidden, and Btn_Return hides it again.
            ConfirmPanel.SetActive(false);
        }

        private void ButtonEventInit()
        {
            Btn_Close.onClick.AddListener(() => { mFacade.PlayEffectSound(EffectClip.Button); mUIMananger.PopUIPanel(); });
            Btn_Return.onClick.AddListener(() => { mFacade.PlayEffectSound(EffectClip.Button); ConfirmPanel.SetActive(false); });
            // Levels are not in button order: Btn_1, Btn_3 and Btn_5 take GreenHand, Easy and
            // Normal, while Btn_2, Btn_4 and Btn_6 take High, Difficult and Final.
            ButtonEvent(Btn_1, WorkType.GreenHand);
            ButtonEvent(Btn_3, WorkType.Easy);
            ButtonEvent(Btn_5, WorkType.Normal);
            ButtonEvent(Btn_2, WorkType.High);
            ButtonEvent(Btn_4, WorkType.Difficult);
            ButtonEvent(Btn_6, WorkType.Final);
        }

        private void ButtonEvent(Button btn, WorkType type)
        {
            // The lambda captures type for each call, so each button keeps its own level.
            btn.onClick.AddListener(() => { mFacade.PlayEffectSound(EffectClip.Button); CurrentWorkType = type; });
        }

        public GameObject GetConfirmPanel()
        {
            return ConfirmPanel;
        }

        public void RegisterActionData(StaticAndConstData.MessageValues kv)
        {
            // RegisterEvent receives every system message, together with the ActionPoint key and
            // the text it targets.
            RegisterEvent(Attr_Point, "ActionPoint", kv);
        }

        public void SetConfirmPanel(WorkData data, UnityAction action)
        {
            Txt_Name.text = data.WorkName;
            Txt_Attr1.text = language.ComponentText[3] + TypeString(data.NeedAttr1) + " " + data.data1;
            Txt_Attr2.text = language.ComponentText[4] + TypeString(data.NeedAttr2) + " " + data.data2;
            Txt_Attr3.text = language.ComponentText[5] + TypeString(data.NeedAttr3) + " " + data.data3;
            Txt_Action.text = language.ComponentText[6] + data.ActionPoint;
            Txt_Money.text = language.ComponentText[7] + data.Money;
            // Clearing first keeps only the latest job's action; otherwise each call would add
            // another listener, and one click would run all of them.
            Btn_Yes.onClick.RemoveAllListeners();
            Btn_Yes.onClick.AddListener(action);
        }

        private void OnTypeChange()
        {
            Txt_Current.text = language.ComponentText[1] + WorkTypeString(currentWorkType);
        }


        private void OnDestroy()
        {
            // The event is static and outlives this panel, so without this removal it would keep
            // calling RegisterActionData on a destroyed panel.
            GameSystemData.event_SystemData -= RegisterActionData;
        }
    }
}
