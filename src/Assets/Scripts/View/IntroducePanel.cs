/*
 * Shows a reference panel where each of eight buttons selects one entry from a localized list of
 * IntroduceData and shows that entry's title and content in two text fields. OnInit finds the
 * child components by name, loads the list and then wires the buttons, which also shows the first
 * entry. LanguageSet rewrites the fixed labels, reloads the list in the new language and
 * redisplays the entry last chosen, which the page field remembers. The close button plays the
 * click sound and pops the panel off the UI stack.
 */
using DG.Tweening;
using Global;
using Global.JsonType;
using Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
	public class IntroducePanel : IBaseUI
	{
		//标题
		private Text Txt_Title;
		private Text Txt_Title2;
		private Text Txt_Content;

		private Button Btn_1;
		private Button Btn_2;
		private Button Btn_3;
		private Button Btn_4;
		private Button Btn_5;
		private Button Btn_6;
		private Button Btn_7;
		private Button Btn_8;
		private Button Btn_Close;

		private List<IntroduceData> IntroduceJson;		
		/// <summary>
		/// Index into IntroduceJson of the entry on screen; it starts at 0 and each entry button
		/// overwrites it, so a language change keeps showing the same entry.
		/// </summary>
		private int page;//当前显示的介绍页
		public override void InitType()
		{
			_UIPanelType = GameEnum.GameUIPanel.IntroducePanel;
		}

		public override void OnInit()
		{
			Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
			Txt_Title2 = UnityTools.FindChildComponent<Text>("Txt_Title2", transform);
			Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);

			Btn_1 = UnityTools.FindChildComponent<Button>("Btn_1", transform);
			Btn_2 = UnityTools.FindChildComponent<Button>("Btn_2", transform);
			Btn_3 = UnityTools.FindChildComponent<Button>("Btn_3", transform);
			Btn_4 = UnityTools.FindChildComponent<Button>("Btn_4", transform);
			Btn_5 = UnityTools.FindChildComponent<Button>("Btn_5", transform);
			Btn_6 = UnityTools.FindChildComponent<Button>("Btn_6", transform);
			Btn_7 = UnityTools.FindChildComponent<Button>("Btn_7", transform);
			Btn_8 = UnityTools.FindChildComponent<Button>("Btn_8", transform);
			
			Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", transform);
			
			// Must run before BtnEventInit, because that method reads IntroduceJson[0] right away.
			IntroduceJson = mFacade.ReturnNeedAttrPanelLanguagePack<IntroduceData>(GameEnum.GameUIPanel.IntroducePanel);
			BtnEventInit();
			
		}

		public override void LanguageSet()
		{
			base.LanguageSet();
			Txt_Title.text = language.ComponentText[0];
			Btn_1.GetComponentInChildren<Text>().text = language.ComponentText[1];
			Btn_2.GetComponentInChildren<Text>().text = language.ComponentText[2];
			Btn_3.GetComponentInChildren<Text>().text = language.ComponentText[3];
			Btn_4.GetComponentInChildren<Text>().text = language.ComponentText[4];
			Btn_5.GetComponentInChildren<Text>().text = language.ComponentText[5];
			Btn_6.GetComponentInChildren<Text>().text = language.ComponentText[6];
			Btn_7.GetComponentInChildren<Text>().text = language.ComponentText[7];
			Btn_8.GetComponentInChildren<Text>().text = language.ComponentText[8];
			// Reloaded because the entry texts depend on the current language; the new list must
			// still have an entry at index page.
			IntroduceJson = mFacade.ReturnNeedAttrPanelLanguagePack<IntroduceData>(GameEnum.GameUIPanel.IntroducePanel);
			Txt_Title2.text = IntroduceJson[page].Title;
			Txt_Content.text = IntroduceJson[page].Content;
		}

	

		void BtnEventInit()
		{
			Btn_Close.onClick.AddListener(delegate {
				mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
				mUIMananger.PopUIPanel();
			});

			// Btn_1 to Btn_8 map to indexes 0 to 7, so the list needs at least eight entries or a
			// click throws an index error.
			BtnEvent(Btn_1,0);
			BtnEvent(Btn_2, 1);
			BtnEvent(Btn_3, 2);
			BtnEvent(Btn_4, 3);
			BtnEvent(Btn_5, 4);
			BtnEvent(Btn_6, 5);
			BtnEvent(Btn_7, 6);
			BtnEvent(Btn_8, 7);
			Txt_Title2.text = IntroduceJson[0].Title;
			Txt_Content.text = IntroduceJson[0].Content;
		}

		/// <summary>
		/// Each call makes a closure over its own index argument, so every button keeps its own
		/// entry even though they share one handler body.
		/// </summary>
		void BtnEvent(Button btn,int index)
        {
			btn.onClick.AddListener(delegate {
				mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
				page = index;
				 Txt_Title2.text = IntroduceJson[index].Title;
				Txt_Content.text = IntroduceJson[index].Content;
			});
		}


		
	}
}
