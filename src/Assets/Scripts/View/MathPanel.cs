/*
 * Hosts the view side of a round-based panel whose logic lives in Control_MathPanel on the same
 * GameObject. OnInit finds the children, hides the message, Mask and Jiesuan objects, and routes
 * OK, Continue, No and Close clicks to the controller's Add, Continue, No and OnExit after a click
 * sound, while Exit pops the panel. Public setters let other code update the point text, flash a
 * message, show the level and money line, and open the result overlay made of Mask and Jiesuan.
 * OnDisable hides that overlay again, so the panel reopens without it.
 */
using DG.Tweening;
using Global;
using Global.JsonType;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    public class MathPanel : IBaseUI
    {
        private Text Txt_Title;
        private Text Txt_Level;
        private Text Txt_Zhuang;
        private Text Txt_Xian;
        private Text Txt_Point;
        private Text Txt_Message;

        private Text Txt_End;
        private Text Txt_Result;

        private Button Btn_OK;
        private Button Btn_No;
        private Button Btn_Continue;
        private Button Btn_Close;
		private Button Btn_Exit;

		private GameObject Jiesuan;
        private GameObject Mask;

        private Control.Control_MathPanel control_mathPanel;
        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.MathPanel;
        }

        public override void OnInit()
        {
            control_mathPanel = GetComponent<Control.Control_MathPanel>();
            Mask = UnityTools.FindTheChild("Mask", transform);
            Jiesuan = UnityTools.FindTheChild("Jiesuan", transform);
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Level = UnityTools.FindChildComponent<Text>("Txt_Level", transform);
            Txt_Zhuang = UnityTools.FindChildComponent<Text>("Txt_Zhuang", transform);
            Txt_Xian = UnityTools.FindChildComponent<Text>("Txt_Xian", transform);
            Txt_Point = UnityTools.FindChildComponent<Text>("Txt_Point", transform);
            Txt_Message = UnityTools.FindChildComponent<Text>("Txt_Message", transform);
            Txt_End = UnityTools.FindChildComponent<Text>("Txt_End", transform);
            Txt_Result = UnityTools.FindChildComponent<Text>("Txt_Result", transform);
            Btn_OK = UnityTools.FindChildComponent<Button>("Btn_OK", transform);
            Btn_No = UnityTools.FindChildComponent<Button>("Btn_No", transform);
            Btn_Continue = UnityTools.FindChildComponent<Button>("Btn_Continue", transform);
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", transform);  
			Btn_Exit = UnityTools.FindChildComponent<Button>("Btn_Exit", transform);
            // The message stays hidden until SetMessageShow turns it on.
            Txt_Message.gameObject.SetActive(false);
            BtnInit();
            // Mask and Jiesuan stay hidden until SetResult shows them.
            Mask.SetActive(false);
            Jiesuan.SetActive(false);
        }

        void BtnInit()
        {
			Btn_Exit.onClick.AddListener(delegate
			{
				mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
				mUIMananger.PopUIPanel();
			});
			BtnEvent(Btn_OK, control_mathPanel.Add);
            BtnEvent(Btn_Continue, control_mathPanel.Continue);
            BtnEvent(Btn_No, control_mathPanel.No);
            BtnEvent(Btn_Close, control_mathPanel.OnExit);
            
        }

        /// <summary>
        /// Wraps any action so the click sound plays first and the action runs after it.
        /// </summary>
        void BtnEvent(Button btn, UnityEngine.Events.UnityAction action)
        {
            btn.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
                action();
            });
        }
        public override void LanguageSet()
        {
            base.LanguageSet();
           Txt_Title.text = language.ComponentText[0];
           Txt_Level.text = language.ComponentText[1];
            Txt_Zhuang.text = language.ComponentText[2];
            Txt_Xian.text = language.ComponentText[3];
            Btn_OK.GetComponentInChildren<Text>().text = language.ComponentText[4];
            Btn_No.GetComponentInChildren<Text>().text = language.ComponentText[5];
            Btn_Continue.GetComponentInChildren<Text>().text = language.ComponentText[6];
        }

        public void SetTextPoint(string text)
        {           
            // Unity's null check lets this setter work even if it is called before OnInit has
            // assigned Txt_Point, by finding the child itself.
            if (!Txt_Point)
            {
                Txt_Point = UnityTools.FindChildComponent<Text>("Txt_Point", transform);

            }
            Txt_Point.text = text;
        }

        public void SetMessageShow(string message)
        {
            Txt_Message.gameObject.SetActive(true);
            Txt_Message.text = message;
            // Tweens alpha toward 1 over one second and hides the object when done; alpha is left
            // at 1, so each later call shows the message for about one second.
            Txt_Message.DOFade(1, 1).OnComplete(delegate {
                Txt_Message.gameObject.SetActive(false);

            });
             
        }

        public void SetLevel(int level,int Money)
        {
            // Builds two lines from ComponentText 1 and 7: if those are "A" and "B", level 3 and
            // Money 500 give "A3\nB500"; the pack needs an entry at index 7.
            Txt_Level.text = language.ComponentText[1] + level + "\n" + language.ComponentText[7] + Money;
        }
        /// <summary>
        /// Shows the dimming mask and the result panel, then writes the title and the same
        /// level/money format that SetLevel uses.
        /// </summary>
        public void SetResult(string title,int level,int money)
        {
            Mask.SetActive(true);
            Jiesuan.SetActive(true);
            Txt_End.text = title;
            Txt_Result.text = language.ComponentText[1] + level + "\n"+ language.ComponentText[7] + money;
        }

        /// <summary>
        /// Resets the overlay on every disable, so a result shown in one session is not visible
        /// when the panel is shown again.
        /// </summary>
        void OnDisable()
        {
            Mask.SetActive(false);
            Jiesuan.SetActive(false);
        }
    }
}
