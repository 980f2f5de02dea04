/*
 * Drives the main hub screen: it finds its texts and buttons, sends next-day, study, video, earn
 * and part-time clicks to the Control_MainPanel on the same GameObject, and opens the settings,
 * player detail, save, shop and introduce panels by pushing them onto the UI stack. It subscribes
 * two handlers to the static GameSystemData.event_SystemData to keep the day, action point and
 * weather readouts current, and removes them in OnDestroy. OnInit starts the controller before
 * wiring buttons, and asks the player manager to refresh its values only after the handlers are
 * attached.
 */
using Global;
using Manager;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Global.JsonType;
using DG.Tweening;
using System;
using Control;

namespace View
{
	public class MainPanel : IBaseUI
	{
		//天数
		private Text Txt_Day;
		private Text Txt_Point;
		private Text Txt_Weather;

		private Text Attr_Point;
		private Text Attr_Weather;
		private Text Attr_Day;
		private Button Btn_Video;
		private Button Btn_PartTime ;
		private Button Btn_Earn;
		private Button Btn_Shop;
		private Button Btn_Study;
		private Button Btn_Detail;
		private Button Btn_Save;
		private Button Btn_Setting;
		private Button Btn_NextDay;
		private Button Btn_Introduce;

		private PlayerManager playerManager;
		private Control_MainPanel control_mainPanel;
		/// <summary>
		/// When true at OnInit, the panel also pushes StartAnimPanel; PlayerCreatePanel sets it on
		/// the instance returned by PushUIPanel.
		/// </summary>
		private bool isFirst = false;
        public bool IsFirst { get => isFirst; set => isFirst = value; }

        public override void InitType()
		{
			_UIPanelType = GameEnum.GameUIPanel.MainPanel;
		}

		public override void OnInit()
		{
			// The controller must sit on the same GameObject; it is started before any button is
			// bound to its methods.
			control_mainPanel = GetComponent<Control_MainPanel>();
			control_mainPanel.OnStart();
			playerManager = mFacade.GetPlayerManager();
			Attr_Day = UnityTools.FindChildComponent<Text>("Attr_Day", transform);
			Txt_Day = UnityTools.FindChildComponent<Text>("Txt_Day", transform);
			Attr_Weather = UnityTools.FindChildComponent<Text>("Attr_Weather", transform);
			Txt_Weather = UnityTools.FindChildComponent<Text>("Txt_Weather", transform);
			Txt_Point = UnityTools.FindChildComponent<Text>("Txt_Point", transform);
			Attr_Point = UnityTools.FindChildComponent<Text>("Attr_Point", transform);
			Btn_Video = UnityTools.FindChildComponent<Button>("Btn_Video", transform);
			Btn_PartTime = UnityTools.FindChildComponent<Button>("Btn_PartTime", transform);
			Btn_Earn = UnityTools.FindChildComponent<Button>("Btn_Earn", transform);
			Btn_Shop = UnityTools.FindChildComponent<Button>("Btn_Shop", transform);
			Btn_Study = UnityTools.FindChildComponent<Button>("Btn_Study", transform);
			Btn_Detail = UnityTools.FindChildComponent<Button>("Btn_Detail", transform);
			Btn_Save = UnityTools.FindChildComponent<Button>("Btn_Save", transform);
			Btn_Setting = UnityTools.FindChildComponent<Button>("Btn_Setting", transform);
			Btn_NextDay = UnityTools.FindChildComponent<Button>("Btn_NextDay", transform);
			Btn_Introduce = UnityTools.FindChildComponent<Button>("Btn_Introduce", transform);

			// Bound straight to the controller, so this handler does not play the click sound that
			// ButtonEvent adds.
			Btn_NextDay.onClick.AddListener(control_mainPanel.NextDayClick);
			BtnEventInit();
			// The event is static, so these subscriptions outlive the panel unless OnDestroy
			// removes them; each handler filters messages by key.
			GameSystemData.event_SystemData += RegisterSystemDataEvent;
			GameSystemData.event_SystemData += RegisterWeatherDataEvent;
			// Runs after both handlers are attached, so any values it reports through
			// event_SystemData reach this panel's readouts.
			playerManager.RefreshValue();
			if (IsFirst)
			{
				mUIMananger.PushUIPanel(GameEnum.GameUIPanel.StartAnimPanel);
			}
		}

        public override void LanguageSet()
        {
            base.LanguageSet();
			// Reads ComponentText indexes 0 to 12, so this panel's language pack needs at least 13
			// entries.
			Txt_Day.text = language.ComponentText[0];
			Txt_Weather.text = language.ComponentText[1];
			Txt_Point.text = language.ComponentText[2];
			Btn_Video.GetComponentInChildren<Text>().text = language.ComponentText[3];
			Btn_PartTime.GetComponentInChildren<Text>().text = language.ComponentText[4];
			Btn_Earn.GetComponentInChildren<Text>().text = language.ComponentText[5];
			Btn_Shop.GetComponentInChildren<Text>().text = language.ComponentText[6];
			Btn_Study.GetComponentInChildren<Text>().text = language.ComponentText[7];
			Btn_Detail.GetComponentInChildren<Text>().text = language.ComponentText[8];
			Btn_Save.GetComponentInChildren<Text>().text = language.ComponentText[9];
			Btn_Setting.GetComponentInChildren<Text>().text = language.ComponentText[10];
			Btn_NextDay.GetComponentInChildren<Text>().text = language.ComponentText[11];
			Btn_Introduce.GetComponentInChildren<Text>().text = language.ComponentText[12];
			// The weather value is itself localized text, so it is rewritten whenever the language
			// changes.
			LanguageAttrJudge();
		}
        public override void LanguageAttrJudge()
        {
			//天气
			Attr_Weather.text = WeatherString(playerManager.GetWeather());
		}
		void BtnEventInit()
		{
			ButtonEvent(Btn_Setting, GameEnum.GameUIPanel.SettingPanel);
			ButtonEvent(Btn_Detail, GameEnum.GameUIPanel.PlayerPanel);
			ButtonEvent(Btn_Save, GameEnum.GameUIPanel.SavePanel);
			ButtonEvent(Btn_Shop, GameEnum.GameUIPanel.ShopPanel);
			ButtonEvent(Btn_Introduce, GameEnum.GameUIPanel.IntroducePanel);

			Btn_Study.onClick.AddListener(control_mainPanel.StudyEventClick);
			
			Btn_Video.onClick.AddListener(control_mainPanel.VideoEventClick);
			Btn_Earn.onClick.AddListener(control_mainPanel.EarnClick);
			Btn_PartTime.onClick.AddListener(control_mainPanel.PartTimeClick);

		}

		/// <summary>
		/// Each closure captures its own panel type; the click sound plays before the push.
		/// </summary>
		void ButtonEvent(Button btn, GameEnum.GameUIPanel type)
		{
			btn.onClick.AddListener(delegate {
				mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
				mUIMananger.PushUIPanel(type);
			});
		}

		/// <summary>
		/// Hands every message to RegisterEvent twice, once with the key "Day" for Attr_Day and
		/// once with "ActionPoint" for Attr_Point.
		/// </summary>
		public void RegisterSystemDataEvent(StaticAndConstData.MessageValues kv)
		{
			RegisterEvent(Attr_Day, "Day",kv);
			RegisterEvent(Attr_Point, "ActionPoint", kv);
		}
		public void RegisterWeatherDataEvent(StaticAndConstData.MessageValues kv)
		{
			// Unity's bool check on Attr_Weather is false once the component is destroyed, so a
			// weather message arriving then is ignored.
			if (kv.Key == "Weather"&& Attr_Weather)
			{				
				// The TryParse result is not checked; if the text is not a Weather name, weather
				// keeps the enum's default value and that is displayed.
				Enum.TryParse(kv.Values.ToString(), out GameEnum.Weather weather);
				Attr_Weather.text = WeatherString(weather);
			}
		}

		private void OnDestroy()
		{
			GameSystemData.event_SystemData -= RegisterSystemDataEvent;
			GameSystemData.event_SystemData -= RegisterWeatherDataEvent;
		}
	}
}
