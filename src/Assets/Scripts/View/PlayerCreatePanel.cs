/*
 * Runs character creation: the player picks a portrait from the Sprites list, types a name and
 * rolls six stats, each a random whole number from 0 to 30. The Create button reads the stats back
 * from their texts, loads fresh stock data and builds a new player through the player manager
 * using the starting constants. It then clears up to two panels from the UI stack and opens
 * MainPanel, marking it as a first run so that panel starts the intro animation.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
	public class PlayerCreatePanel : IBaseUI
	{
		private Text Txt_Icon;
		private Text Txt_Name;
		private Text Txt_Wenke;
		private Text Txt_Like;
		private Text Txt_Tiyu;
		private Text Txt_Jingsuanji;
		private Text Txt_Yishu;
		private Text Txt_Jingji;
		private Text Attr_Wenke;
		private Text Attr_Like;
		private Text Attr_Tiyu;
		private Text Attr_Jingsuanji;
		private Text Attr_Yishu;
		private Text Attr_Jingji;
		private InputField Inp_Name;

		private Button Btn_Left;
		private Button Btn_Right;
		private Button Btn_Create;
		private Button Btn_Random;

		private Image Icon;
		/// <summary>
		/// Set outside this code and must not be empty: OnInit reads Sprites[IconIndex], and the
		/// right arrow divides by Sprites.Count.
		/// </summary>
		public List<Sprite> Sprites;
		/// <summary>
		/// Always kept in 0 to Sprites.Count - 1 by the arrow handlers; it starts at 0.
		/// </summary>
		private int IconIndex;
		public override void InitType()
		{
			_UIPanelType = GameEnum.GameUIPanel.PlayerCreatePanel;
		}

		public override void OnInit()
		{
			Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
			Txt_Icon = UnityTools.FindChildComponent<Text>("Txt_Icon", transform);
			Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
			Txt_Wenke = UnityTools.FindChildComponent<Text>("Txt_Wenke", transform);
			Txt_Like = UnityTools.FindChildComponent<Text>("Txt_Like", transform);
			Txt_Tiyu = UnityTools.FindChildComponent<Text>("Txt_Tiyu", transform);
			// Looked up under the child name Txt_Jisuanji, as Attr_Jingsuanji is under
			// Attr_Jisuanji.
			Txt_Jingsuanji = UnityTools.FindChildComponent<Text>("Txt_Jisuanji", transform);
			Txt_Yishu = UnityTools.FindChildComponent<Text>("Txt_Yishu", transform);
			Txt_Jingji = UnityTools.FindChildComponent<Text>("Txt_Jingji", transform);
			Attr_Wenke = UnityTools.FindChildComponent<Text>("Attr_Wenke", transform);
			Attr_Like = UnityTools.FindChildComponent<Text>("Attr_Like", transform);
			Attr_Tiyu = UnityTools.FindChildComponent<Text>("Attr_Tiyu", transform);
			Attr_Jingsuanji = UnityTools.FindChildComponent<Text>("Attr_Jisuanji", transform);
			Attr_Yishu = UnityTools.FindChildComponent<Text>("Attr_Yishu", transform);
			Attr_Jingji = UnityTools.FindChildComponent<Text>("Attr_Jingji", transform);
			Inp_Name = UnityTools.FindChildComponent<InputField>("Inp_Name", transform);
			Btn_Left = UnityTools.FindChildComponent<Button>("Btn_Left", transform);
			Btn_Right = UnityTools.FindChildComponent<Button>("Btn_Right", transform);
			Btn_Create = UnityTools.FindChildComponent<Button>("Btn_Create", transform);
			Btn_Random = UnityTools.FindChildComponent<Button>("Btn_Random", transform);

			Icon.sprite = Sprites[IconIndex];
			Btn_Left.onClick.AddListener(OnLeftClick);
			Btn_Right.onClick.AddListener(OnRightClick);
			Btn_Random.onClick.AddListener(OnRandomClick);
			Btn_Create.onClick.AddListener(OnCreateClick);
			// Rolls the stats once at start, so all six texts hold numbers before Create parses
			// them; this also plays the click sound when the panel opens.
			OnRandomClick();
		}

        public override void LanguageSet()
        {
            base.LanguageSet();
			Txt_Icon.text = language.ComponentText[0];
			Txt_Name.text = language.ComponentText[1];
			Txt_Wenke.text = language.ComponentText[2];
			Txt_Jingsuanji.text = language.ComponentText[3];
			Txt_Like.text = language.ComponentText[4];
			Txt_Jingji.text = language.ComponentText[5];
			Txt_Tiyu.text = language.ComponentText[6];
			Txt_Yishu.text = language.ComponentText[7];
			Btn_Create.GetComponentInChildren<Text>().text = language.ComponentText[8];
			Btn_Random.GetComponentInChildren<Text>().text = language.ComponentText[9];
		}

		void OnLeftClick()
		{
			mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
			// Wraps to the last sprite: at index 0 with 4 sprites it goes to -1, then to 3.
			IconIndex--;
			if (IconIndex < 0)
			{
				IconIndex = Sprites.Count - 1;
			}
			ChangeSprite();
		}

		void OnRightClick()
		{
			mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
			// Wraps forward with modulo: index 3 with 4 sprites gives (3 + 1) % 4 = 0.
			IconIndex = (IconIndex + 1) % Sprites.Count;
			ChangeSprite();
		}

		void OnRandomClick()
		{
			mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
			RandomAttr(Attr_Jingji);
			RandomAttr(Attr_Wenke);
			RandomAttr(Attr_Like);
			RandomAttr(Attr_Tiyu);
			RandomAttr(Attr_Yishu);
			RandomAttr(Attr_Jingsuanji);
		}

		void OnCreateClick()
		{
			mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
            // Only an empty name is rejected; a name of spaces passes. Tip message 0 is shown and
            // creation stops.
            if (Inp_Name.text.Length <= 0)
            {
				mUIMananger.ShowTipMessage(0);
				Inp_Name.text = "";
				return;
			}
			string name = Inp_Name.text;
			string icon = Sprites[IconIndex].name;
			// Parsing is expected to succeed because these texts are only written by RandomAttr
			// with whole numbers.
			int wenke = int.Parse(Attr_Wenke.text);
			int jisuanji = int.Parse(Attr_Jingsuanji.text);
			int like = int.Parse(Attr_Like.text);
			int jingji = int.Parse(Attr_Jingji.text);
			int tiyu = int.Parse(Attr_Tiyu.text);
			int yishu = int.Parse(Attr_Yishu.text);
			// Each new player gets a freshly loaded stock list rather than a shared one.
			List<StockData> stocks = JsonControl.GetInstance().LoadJsonData<StockData>("AttrJson/StockData.json");

			// The stats are passed in the order wenke, yishu, tiyu, like, jisuanji, jingji, which
			// differs from the order they were parsed; it must match CreateOrLoadPlayer's
			// parameter order.
			mFacade.GetPlayerManager().CreateOrLoadPlayer(name, icon, wenke, yishu, tiyu, like, jisuanji, jingji, StaticAndConstData.ORIGINAL_MONEY, StaticAndConstData.ORIGINAL_ACTION_POINT, StaticAndConstData.ORIGINAL_DAY, StaticAndConstData.ORIGINAL_WORK_STATE, StaticAndConstData.ORIGINAL_WEATHER, false, new List<ShopData>(), stocks, 0, new EventData());
			// Pops this panel, then one more if any remain, so MainPanel is pushed onto a stack
			// with at most one fewer earlier panel.
			mUIMananger.PopUIPanel();
            if (mUIMananger.GetStackCount()>0)
            {
				mUIMananger.PopUIPanel();
			}
			var mainPanel = mUIMananger.PushUIPanel(GameEnum.GameUIPanel.MainPanel) as MainPanel;
			// Set on the instance that PushUIPanel returns; MainPanel checks it in OnInit to
			// decide whether to push StartAnimPanel.
			mainPanel.IsFirst = true;
			mFacade.Fade(2, true);
		}

		void ChangeSprite()
		{
			Icon.sprite = Sprites[IconIndex];
		}
		void RandomAttr(Text text)
		{
			// The int overload of Random.Range excludes its upper bound, so each stat is 0 to 30.
			text.text = Random.Range(0, 31).ToString();
		}
	}
}
