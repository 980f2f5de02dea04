/*
 * Shows the Earn menu as a thin view over Control_EarnPanel. OnInit fetches the controller from
 * the same GameObject and starts it. It then binds seven buttons straight to controller methods,
 * plus a close button that asks the UI manager to pop the panel. LanguageSet fills the title and
 * the eight button labels from ComponentText entries 0 to 8, in the order the buttons are
 * declared.
 */
using Control;
using Global;
using Global.GameEnum;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// 赚钱界面
    /// </summary>
    public class EarnPanel : IBaseUI
    {
        private Text Txt_Title;

        private Button Btn_Baitan;
        private Button Btn_Shufa;
        private Button Btn_Chaogu;
        private Button Btn_Tiyu;
        private Button Btn_MaiChange;
        private Button Btn_Shuxue;
        private Button Btn_Waibao;
        private Button Btn_Close;

        private Control_EarnPanel control_earnPanel;

        public override void InitType()
        {
            _UIPanelType = GameUIPanel.EarnPanel;
        }

        public override void OnInit()
        {
            control_earnPanel = GetComponent<Control_EarnPanel>();
            // Unlike BaitanPanel, the controller starts before any child is looked up or bound, so
            // its OnStart runs while this panel's fields are still unset.
            control_earnPanel.OnStart();
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Btn_Baitan = BindButton("Btn_Baitan", control_earnPanel.Baitan);
            Btn_Shufa = BindButton("Btn_Shufa", control_earnPanel.Shufa);
            Btn_Chaogu = BindButton("Btn_Chaogu", control_earnPanel.Chaogu);
            Btn_Tiyu = BindButton("Btn_Tiyu", control_earnPanel.Tiyu);
            Btn_MaiChange = BindButton("Btn_MaiChange", control_earnPanel.MaiChange);
            Btn_Shuxue = BindButton("Btn_Shuxue", control_earnPanel.Shuxue);
            Btn_Waibao = BindButton("Btn_Waibao", control_earnPanel.Waibao);
            // Close is the only button not routed through the controller.
            Btn_Close = BindButton("Btn_Close", delegate { mUIMananger.PopUIPanel(); });
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Btn_Baitan.GetComponentInChildren<Text>().text = language.ComponentText[1];
            Btn_Shufa.GetComponentInChildren<Text>().text = language.ComponentText[2];
            Btn_Chaogu.GetComponentInChildren<Text>().text = language.ComponentText[3];
            Btn_Tiyu.GetComponentInChildren<Text>().text = language.ComponentText[4];
            Btn_MaiChange.GetComponentInChildren<Text>().text = language.ComponentText[5];
            Btn_Shuxue.GetComponentInChildren<Text>().text = language.ComponentText[6];
            Btn_Waibao.GetComponentInChildren<Text>().text = language.ComponentText[7];
            Btn_Close.GetComponentInChildren<Text>().text = language.ComponentText[8];
        }
    }
}
