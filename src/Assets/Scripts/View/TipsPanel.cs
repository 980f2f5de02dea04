/*
 * Shows a one-line tip with an OK button that plays the button sound and then pops the panel.
 * Callers pick a ComponentText entry by index and fill its {0} and {1} slots. The text and the
 * button are looked up again if their fields are still empty, so these methods work even when
 * called before OnInit.
 */
using Global;
using Global.GameEnum;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// 提示界面
    /// </summary>
    public class TipsPanel : IBaseUI
    {
        private Text Txt_Content;
        private Button Btn_OK;

        public override void InitType()
        {
            _UIPanelType = GameUIPanel.TipsPanel;
        }

        public override void OnInit()
        {
            Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            Btn_OK = UnityTools.FindChildComponent<Button>("Btn_OK", transform);
            Btn_OK.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(EffectClip.Button);
                mUIMananger.PopUIPanel();
            });
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            if (!Btn_OK)
            {
                Btn_OK = UnityTools.FindChildComponent<Button>("Btn_OK", transform);
            }
            Btn_OK.GetComponentInChildren<Text>().text = language.ComponentText[33];
        }

        /// <summary>
        /// 显示第index条提示,{0}为数值
        /// </summary>
        public void ShowTipsText(int index, int value)
        {
            LoadLanguage();
            // With value 5 and an entry reading x{0}, the tip shows x5.
            ShowTipsText(string.Format(language.ComponentText[index], value));
        }

        /// <summary>
        /// 显示第index条提示,{0}为数值,{1}为属性名
        /// </summary>
        public void ShowTipsText(int index, int value, AttrType type)
        {
            LoadLanguage();
            // {1} takes the text TypeString returns for type.
            ShowTipsText(string.Format(language.ComponentText[index], value, TypeString(type)));
        }

        public void ShowTipsText(string text)
        {
            if (!Txt_Content)
            {
                Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            }
            Txt_Content.text = text;
        }
    }
}
