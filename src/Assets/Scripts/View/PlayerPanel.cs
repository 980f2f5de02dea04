/*
 * Shows the player's name, icon, money and per-stat values next to a fixed money target, and keeps
 * them current by listening to the static PlayerData and GameSystemData events. OnInit finds every
 * Text, Image and Button child, subscribes the two handlers, then asks the player manager to
 * refresh so those handlers can fill the fields; OnDestroy removes the subscriptions. Captions
 * come from the base class's language pack in LanguageSet, which also re-derives the work-state
 * text, a field that the system-data event writes as well.
 */
using UnityEngine;
using UnityEngine.UI;
using Global;


namespace View
{
    public class PlayerPanel : IBaseUI
    {
        /// <summary>
        /// Txt_ fields hold the translated captions set in LanguageSet; the Attr_ fields below hold
        /// live values written by the event handlers and by the switch in LanguageAttrJudge.
        /// </summary>
        private Text Txt_Title;
        private Text Txt_PlayerName;
        private Text Txt_WorkState;
        private Text Txt_Wenke, Txt_Like, Txt_Yishu, Txt_Jingji, Txt_Jisuanji,Txt_Tiyu;
        private Text Txt_Money;
        private Text Txt_Target;
        private Text Txt_Attr;
        private Text Attr_State;
        private Text Attr_Wenke, Attr_Like, Attr_Yishu, Attr_Tiyu, Attr_Jingji, Attr_Jisuanji;
        private Text Attr_Money;
        private Text Attr_Target;
        private Button Btn_Close;
        private Image Player_Icon;


        /// <summary>
        /// Fetched from the facade in OnInit; InitAttrComponent and LanguageAttrJudge both call
        /// into it, so it has to be set before either runs.
        /// </summary>
        private Manager.PlayerManager playerManager;
        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.PlayerPanel;
        }

        public override void OnInit()
        {
            playerManager = mFacade.GetPlayerManager();
            // Captions are looked up before values because InitAttrComponent triggers refreshes
            // whose handlers write to Txt_PlayerName, which is found here.
            InitTextComponent();
            InitAttrComponent();
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", this.transform);
            // Closing plays the button sound first and then asks the UI manager to pop a panel.
            Btn_Close.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
                mUIMananger.PopUIPanel();
            });
        }

        private void InitTextComponent()
        {
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", this.transform);
            Txt_PlayerName = UnityTools.FindChildComponent<Text>("Txt_PlayerName", this.transform);
            Txt_WorkState = UnityTools.FindChildComponent<Text>("Txt_WorkState", this.transform);
            Txt_Wenke = UnityTools.FindChildComponent<Text>("Txt_Wenke", this.transform);
            Txt_Like = UnityTools.FindChildComponent<Text>("Txt_Like", this.transform);
            Txt_Yishu = UnityTools.FindChildComponent<Text>("Txt_Yishu", this.transform);
            Txt_Jingji = UnityTools.FindChildComponent<Text>("Txt_Jingji", this.transform);
            Txt_Jisuanji = UnityTools.FindChildComponent<Text>("Txt_Jisuanji", this.transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", this.transform);
            Txt_Target = UnityTools.FindChildComponent<Text>("Txt_Target", this.transform);
            Txt_Attr = UnityTools.FindChildComponent<Text>("Txt_Attr", this.transform);
            Txt_Tiyu = UnityTools.FindChildComponent<Text>("Txt_Tiyu", this.transform);
        }

        private void InitAttrComponent()
        {
            Attr_State = UnityTools.FindChildComponent<Text>("Attr_State", this.transform);
            Attr_Wenke = UnityTools.FindChildComponent<Text>("Attr_Wenke", this.transform);
            Attr_Like = UnityTools.FindChildComponent<Text>("Attr_Like", this.transform);
            Attr_Yishu = UnityTools.FindChildComponent<Text>("Attr_Yishu", this.transform);
            Attr_Jingji = UnityTools.FindChildComponent<Text>("Attr_Jingji", this.transform);
            Attr_Jisuanji = UnityTools.FindChildComponent<Text>("Attr_Jisuanji", this.transform);
            Attr_Money = UnityTools.FindChildComponent<Text>("Attr_Money", this.transform);
            Attr_Target = UnityTools.FindChildComponent<Text>("Attr_Target", this.transform);
            Attr_Tiyu = UnityTools.FindChildComponent<Text>("Attr_Tiyu", this.transform);
            Player_Icon = UnityTools.FindChildComponent<Image>("PlayerIcon", this.transform);
            // The target is written once from a constant; neither event handler below touches
            // Attr_Target.
            Attr_Target.text = StaticAndConstData.TARGET_MONEY.ToString();
            // Static events keep a reference to this panel until OnDestroy removes both handlers.
            Model.PlayerData.event_PlayerData += RegisterPlayerEvent;
            Model.GameSystemData.event_SystemData += RegisterSystemData;
            // Subscribing before these two calls means any event they raise already reaches
            // RegisterPlayerEvent and RegisterSystemData.
            playerManager .RefreshPlayerData();
            playerManager.RefreshValue();
        }
        public override void LanguageSet()
        {
            base.LanguageSet();
            // Indices 0, 1 and 3 to 11 of ComponentText are read, so this panel's pack needs at
            // least twelve entries.
            Txt_Title.text = language.ComponentText[0];
            Txt_WorkState.text = language.ComponentText[1];
            Txt_Money.text = language.ComponentText[3];
            Txt_Target.text = language.ComponentText[4];
            Txt_Attr.text = language.ComponentText[5];
            Txt_Wenke.text = language.ComponentText[6];
            Txt_Like.text = language.ComponentText[7];
            Txt_Yishu.text = language.ComponentText[8];
            Txt_Tiyu.text = language.ComponentText[9];
            Txt_Jingji.text = language.ComponentText[10];
            Txt_Jisuanji.text = language.ComponentText[11];
            // Re-run here so a language switch also re-translates the current work state, which is
            // a value rather than a caption.
            LanguageAttrJudge();
        }
        public override void LanguageAttrJudge()
        {
            
            // Starts empty, so a WorkState outside the three cases below leaves Attr_State blank.
            string workStateText="";
            switch(playerManager.GetWorkState())
            {
                // Each case picks a position in the first AttrLanguage entry: the three states
                // listed map to AttrTypeValue 0, 1 and 2 in that order.
                case GameEnum.WorkState.无业游民:
                    workStateText = AttrLanguage[0].AttrTypeValue[0];
                    break;
                case GameEnum.WorkState.个体户:
                    workStateText = AttrLanguage[0].AttrTypeValue[1];
                    break;
                case GameEnum.WorkState.就业:
                    workStateText = AttrLanguage[0].AttrTypeValue[2];
                    break;
            }
            Attr_State.text = workStateText;
        }
        private void RegisterSystemData(StaticAndConstData.MessageValues kv)
        {
            // Attr_State is also written by LanguageAttrJudge; whichever runs last decides its
            // text.
            RegisterEvent(Attr_State, "WorkState", kv);
        }
        private void RegisterPlayerEvent(StaticAndConstData.MessageValues kv)
        {
            // Each call pairs a UI element with a message key; the name goes to Txt_PlayerName
            // although the other values use Attr_ fields, and the icon goes through the image
            // variant.
            RegisterEvent(Txt_PlayerName, "PlayerName", kv);
            RegisterEvent(Attr_Wenke, "Wenke", kv);
            RegisterEvent(Attr_Like, "Like", kv);
            RegisterEvent(Attr_Tiyu, "Tiyu", kv);
            RegisterEvent(Attr_Jingji, "Jingji", kv);
            RegisterEvent(Attr_Jisuanji, "Jisuanji", kv);
            RegisterEvent(Attr_Yishu, "Yishu", kv);
            RegisterEvent(Attr_Money, "Money", kv);
            RegisterImageEvent(Player_Icon, "Icon", kv);
        }
        
        private void OnDestroy()
        {
            // Unity calls OnDestroy when the panel object is destroyed; these removals match the
            // two subscriptions made in InitAttrComponent.
            Model.PlayerData.event_PlayerData -= RegisterPlayerEvent;
            Model.GameSystemData.event_SystemData -= RegisterSystemData;
        }
    }
}
