/*
 * Drives the calligraphy contest screen by collecting its attribute labels, two extra text fields,
 * three buttons and a hidden scoring overlay. It wires the compare and submit buttons straight to
 * a Control_ShufaPanel component on the same object, while the close button asks for confirmation
 * before popping panels. AttrText and AttrTarget expose the two text fields to other code, and
 * SetReuslt opens the overlay with a rate and a money amount. The controller's OnStart runs only
 * after every lookup and listener is in place.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace View
{
    /// <summary>
    /// 书法大赛界面
    /// </summary>
    public class ShufaPanel : IBaseUI
    {
        private Text Txt_Title;//标题文本

        private Text Txt_Name;//名称文本
        private Text Txt_Size;//大小文本
        private Text Txt_In;//间距文本
        private Text Txt_Bold;//粗度文本
        private Text Txt_Shadow;//阴影文本
        private Text Txt_Color;//颜色文本
        private Text Txt_Red;//红文本
        private Text Txt_Green;//绿文本
        private Text Txt_Blue;//蓝文本

        /// <summary>
        /// These two fields are exposed through AttrTarget and AttrText. LanguageSet gives both the
        /// same starting text, index 10.
        /// </summary>
        private Text Attr_Target;
        private Text Attr_Text;

        private Button Btn_Close;//关闭按钮
        private Button Btn_Duibi;//属性对比按钮
        private Button Btn_Submit;//提交按钮     

        /// <summary>
        /// Scoring overlay, hidden on init and again whenever the panel is disabled, and shown by
        /// SetReuslt.
        /// </summary>
        private GameObject Pingfen;//评分界面
        private Text Txt_End;//结束文本
        private Text Txt_Rate;//评分文本
        private Text Txt_Money;
        private Button Btn_Exit;//退出按钮

        private Control.Control_ShufaPanel control_shufaPanel;

        public override void InitType()
        {
            _UIPanelType = Global.GameEnum.GameUIPanel.ShufaPanel;
        }

        public override void OnInit()
        {
            control_shufaPanel = GetComponent<Control.Control_ShufaPanel>();

            Txt_Title = Global.UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Name = Global.UnityTools.FindChildComponent<Text>("Txt_Name", transform);
            Txt_Size = Global.UnityTools.FindChildComponent<Text>("Txt_Size", transform);
            Txt_Bold = Global.UnityTools.FindChildComponent<Text>("Txt_Bold", transform);
            Txt_In = Global.UnityTools.FindChildComponent<Text>("Txt_In", transform);
            Txt_Shadow = Global.UnityTools.FindChildComponent<Text>("Txt_Shadow", transform);
            Txt_Color = Global.UnityTools.FindChildComponent<Text>("Txt_Color", transform);
            Txt_Red = Global.UnityTools.FindChildComponent<Text>("Txt_Red", transform);
            Txt_Green = Global.UnityTools.FindChildComponent<Text>("Txt_Green", transform);
            Txt_Blue = Global.UnityTools.FindChildComponent<Text>("Txt_Blue", transform);
            Attr_Target = Global.UnityTools.FindChildComponent<Text>("Attr_Target", transform);
            Attr_Text = Global.UnityTools.FindChildComponent<Text>("Attr_Text", transform);

            Btn_Close = Global.UnityTools.FindChildComponent<Button>("Btn_Close", transform);
            Btn_Duibi = Global.UnityTools.FindChildComponent<Button>("Btn_Duibi", transform);
            Btn_Submit = Global.UnityTools.FindChildComponent<Button>("Btn_Submit", transform);

            PingfenInit();
            BtnInit();

            // OnStart is called last, after the children are found and the buttons are bound, so
            // the controller starts on a fully wired panel.
            control_shufaPanel.OnStart();
        }

        public override void LanguageSet()
        {
            base.LanguageSet();

            Txt_Title.text = language.ComponentText[0];
            Txt_Name.text = language.ComponentText[1];
            Txt_Size.text = language.ComponentText[2];
            Txt_In.text = language.ComponentText[3];
            Txt_Bold.text = language.ComponentText[4];
            Txt_Shadow.text= language.ComponentText[5];
            Txt_Color.text = language.ComponentText[6];
            Txt_Red.text = language.ComponentText[7];
            Txt_Green.text = language.ComponentText[8];
            Txt_Blue.text = language.ComponentText[9];
            Attr_Text.text = language.ComponentText[10];
            Attr_Target.text = language.ComponentText[10];
            Btn_Duibi.GetComponentInChildren<Text>().text = language.ComponentText[11];
            Btn_Submit.GetComponentInChildren<Text>().text = language.ComponentText[12];

            // These overlay labels are set here without numbers. SetReuslt later replaces Txt_Rate
            // and Txt_Money with the same prefixes plus a line break and the value.
            Txt_End.text = language.ComponentText[13];
            Txt_Rate.text = language.ComponentText[14];
            Txt_Money.text = language.ComponentText[15];
            Btn_Exit.GetComponentInChildren<Text>().text = language.ComponentText[16];
        }

        private void PingfenInit()
        {
            // Only Pingfen itself is looked up as a direct child path. Its labels and exit button
            // are searched from the panel root rather than from Pingfen.
            Pingfen = transform.Find("Pingfen").gameObject;
            Txt_End = Global.UnityTools.FindChildComponent<Text>("Txt_End", transform);
            Txt_Rate = Global.UnityTools.FindChildComponent<Text>("Txt_Rate", transform);
            Txt_Money = Global.UnityTools.FindChildComponent<Text>("Txt_Money", transform);
            Btn_Exit = Global.UnityTools.FindChildComponent<Button>("Btn_Exit", transform);
            Pingfen.SetActive(false);
        }

        private void BtnInit()
        {
            Btn_Duibi.onClick.AddListener(control_shufaPanel.OnDuibiClick);
            Btn_Submit.onClick.AddListener(control_shufaPanel.OnSubmitClick);
            Btn_Close.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                // The pops run only if the confirmation is accepted. The confirm callback pops two
                // panels off the stack, while Btn_Exit below pops just one.
                mFacade.ShowXunWenMessage(delegate
                {
                    mFacade.PopPanel();
                    mFacade.PopPanel();
                }, 13);               
            });
            // Leaving from the score overlay pops a single panel without asking for confirmation.
            Btn_Exit.onClick.AddListener(delegate {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                mFacade.PopPanel();                
            });
        }

        public Text AttrText() { return Attr_Text; }
        public Text AttrTarget() { return Attr_Target; }

        /// <summary>
        /// 设置评价Ui界面
        /// </summary>
        /// <param name="Rate"></param>
        public void SetReuslt(int Rate,int money)
        {
            Pingfen.SetActive(true);
            // For a rate of 85, the label shows the index 14 prefix, a new line, then 85%. The
            // money line follows the same pattern without a percent sign.
            Txt_Rate.text = language.ComponentText[14]+"\n"+Rate+"%";
            Txt_Money.text = language.ComponentText[15] + "\n" + money;//获得金额显示
        }

        private void OnDisable()
        {
            // Hiding the overlay whenever the panel is disabled means the panel next appears with
            // the result screen closed.
            Pingfen.SetActive(false);
        }
    }
}
