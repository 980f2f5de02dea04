/*
 * Plays the opening caption: the content text fades to transparent over 4 seconds, and when that
 * ends the panel pops itself through LeaveWhenOnTop.
 */
using DG.Tweening;
using Global;
using Global.GameEnum;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// 开场字幕界面
    /// </summary>
    public class StartAnimPanel : IBaseUI
    {
        private Text Txt_Content;

        public override void InitType()
        {
            _UIPanelType = GameUIPanel.StartAnimPanel;
        }

        public override void OnInit()
        {
            Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            Txt_Content.DOFade(0, 4f).OnComplete(delegate {
                LeaveWhenOnTop(delegate { mUIMananger.PopUIPanel(); });
            });
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Content.text = language.ComponentText[0];
        }
    }
}
