/*
 * Runs the study screen, which selects one of six attributes and shows action-point and money
 * figures. Each of the six attribute buttons assigns CurrentAttrType. Its setter tells
 * Control_Study the new type and relabels Txt_Current. The left and right buttons go straight to
 * the controller. Attr_Point and Attr_Money are filled by GameSystemData and PlayerData event
 * handlers, which are subscribed in OnInit before the player manager refresh and removed in
 * OnDestroy.
 */
using Control;
using Global;
using Global.GameEnum;
using Model;
using UnityEngine;
using UnityEngine.UI;

//学习界面
//------修改属性界面 四个属性界面可公用--------
namespace View
{
    public class StudyPanel : IBaseUI
    {
        Text Txt_Title;//标题
        Text Txt_Current;//当前界面是？的界面
        Text Txt_Point;//剩余行动力
        Text Attr_Point;//最终需要消耗的行动力
        Text Need_Point;//需要消耗的行动力
        Text Need_Money;//需要消耗的金钱
        Text Txt_Add;//单个属性对应加值
        Text Txt_Money;//剩余金钱
        Text Attr_Money;//对应消耗金额
        Button Btn_Left;//上一个Attr
        Button Btn_Right;//下一个Attr
        Button Btn_Study;//学习按钮
        Button Btn_Close;//退出按钮
        Button Btn_1;
        Button Btn_2;
        Button Btn_3;
        Button Btn_4;
        Button Btn_5;
        Button Btn_6;

        Control_StudyPanel Control_Study;

        /// <summary>
        /// Starts at Wenke, which matches Btn_1, so the label and the controller show the first
        /// attribute before any click.
        /// </summary>
        private AttrType currentAttrType = AttrType.Wenke;//当前界面修改的什么
        public AttrType CurrentAttrType 
        {
            get 
            {
                return currentAttrType;
            }
            // Every assignment, even of the same value, calls the controller and updates the
            // label. Assigning before OnInit has set Control_Study would fail.
            set
            {
                currentAttrType = value;
                Control_Study.OnTypeChange(currentAttrType);
                OnTypeChange();
            }
        }

        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.StudyPanel;
        }

        public override void OnInit()
        {
            Control_Study = GetComponent<Control_StudyPanel>();
            // The controller is started before any child lookups.
            Control_Study.OnStart();
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Current = UnityTools.FindChildComponent<Text>("Txt_Current", transform);
            Txt_Point = UnityTools.FindChildComponent<Text>("Txt_Point", transform);
            Attr_Point = UnityTools.FindChildComponent<Text>("Attr_Point", transform);
            // These lookup names differ from the field names: "Text_Point", "Text_Money", and
            // "Txt_Attr" feed Need_Point, Need_Money, and Txt_Add. The scene objects must keep
            // these exact names.
            Need_Point = UnityTools.FindChildComponent<Text>("Text_Point", transform);
            Need_Money= UnityTools.FindChildComponent<Text>("Text_Money", transform);
            Txt_Add = UnityTools.FindChildComponent<Text>("Txt_Attr", transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
            Attr_Money = UnityTools.FindChildComponent<Text>("Attr_Money", transform);
            Btn_1 = UnityTools.FindChildComponent<Button>("Btn_1", transform);
            Btn_2 = UnityTools.FindChildComponent<Button>("Btn_2", transform);
            Btn_3 = UnityTools.FindChildComponent<Button>("Btn_3", transform);
            Btn_4 = UnityTools.FindChildComponent<Button>("Btn_4", transform);
            Btn_5 = UnityTools.FindChildComponent<Button>("Btn_5", transform);
            Btn_6 = UnityTools.FindChildComponent<Button>("Btn_6", transform);
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", transform);
            Btn_Study = UnityTools.FindChildComponent<Button>("Btn_Study", transform);
            Btn_Left = UnityTools.FindChildComponent<Button>("Btn_Left", transform);
            Btn_Right = UnityTools.FindChildComponent<Button>("Btn_Right", transform);

            ButtonEventInit();

            //绑定行动力和金钱的委托
            GameSystemData.event_SystemData += RegisterActionData;
            // Subscribing before the refresh calls below means any event those calls raise reaches
            // both handlers.
            PlayerData.event_PlayerData += RegisterMoneyData;

            mFacade.GetPlayerManager().RefreshValue();
            mFacade.GetPlayerManager().RefreshPlayerData();

        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Txt_Point.text = language.ComponentText[2];
            Need_Point.text = language.ComponentText[3];
            Need_Money.text = language.ComponentText[4];
            Txt_Add.text = language.ComponentText[5];
            Btn_Study.GetComponentInChildren<Text>().text = language.ComponentText[6];
            Txt_Money.text = language.ComponentText[7];
            LanguageAttrJudge();
        }
        public override void LanguageAttrJudge()
        {
            Txt_Current.text = language.ComponentText[1] + TypeString(currentAttrType);
            // Labels come from AttrTypeValue entries 0 to 5, in the same order as the types in
            // ButtonEventInit, from Wenke to Jisuanji. Both lists must stay aligned.
            Btn_1.GetComponentInChildren<Text>().text = AttrLanguage[3].AttrTypeValue[0];
            Btn_2.GetComponentInChildren<Text>().text = AttrLanguage[3].AttrTypeValue[1];
            Btn_3.GetComponentInChildren<Text>().text = AttrLanguage[3].AttrTypeValue[2];
            Btn_4.GetComponentInChildren<Text>().text = AttrLanguage[3].AttrTypeValue[3];
            Btn_5.GetComponentInChildren<Text>().text = AttrLanguage[3].AttrTypeValue[4];
            Btn_6.GetComponentInChildren<Text>().text = AttrLanguage[3].AttrTypeValue[5];
            // After a language change, the controller is told the current type again so it can
            // redraw.
            Control_Study.OnTypeChange(currentAttrType);
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        void ButtonEventInit() 
        {
            Btn_Close.onClick.AddListener(() => {
                mFacade.PlayEffectSound(EffectClip.Button);
                mUIMananger.PopUIPanel();
            });

            ButtonEvent(Btn_1, AttrType.Wenke);
            ButtonEvent(Btn_2, AttrType.Like);
            ButtonEvent(Btn_3, AttrType.Yishu);
            ButtonEvent(Btn_4, AttrType.Tiyu);
            ButtonEvent(Btn_5, AttrType.Jingji);
            ButtonEvent(Btn_6, AttrType.Jisuanji);
            // These bypass CurrentAttrType, so they do not change this panel's currentAttrType or
            // Txt_Current.
            Btn_Right.onClick.AddListener(Control_Study.OnButtonRightClick);
            Btn_Left.onClick.AddListener(Control_Study.OnButtonLeftClick);
        }

        void ButtonEvent(Button btn,AttrType type) 
        {
            // Each call captures its own type, so each button keeps its own attribute.
            btn.onClick.AddListener(() => {
                mFacade.PlayEffectSound(EffectClip.Button);
                CurrentAttrType = type;
            });
        }

        #region 绑定声明委托的接收
        public void RegisterActionData(StaticAndConstData.MessageValues kv)
        {
            // The inherited RegisterEvent is given the target Text and the key to match, here
            // "ActionPoint".
            RegisterEvent(Attr_Point, "ActionPoint", kv);
        }
        private void RegisterMoneyData(StaticAndConstData.MessageValues kv)
        {
            RegisterEvent(Attr_Money, "Money", kv);
        }
        #endregion


        /// <summary>
        /// 跳转到另一个attr
        /// </summary>
        void OnTypeChange() 
        {
            // Same label line that LanguageAttrJudge writes.
            Txt_Current.text = language.ComponentText[1] + TypeString(currentAttrType);
        }


        private void OnDestroy()
        {
            // Removes both subscriptions made in OnInit.
            GameSystemData.event_SystemData -= RegisterActionData;
            PlayerData.event_PlayerData -= RegisterMoneyData;
        }
    }
}
