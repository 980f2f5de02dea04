/*
 * Plays an ending screen: SetEnd shows one localized ending text, scrolls it up into place, fades
 * it out and then returns to the start panel.
 */
using DG.Tweening;
using Global;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    public class OverPanel : IBaseUI
    {
        private Text Txt_Content;
        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.OverPanel;
        }

        public override void OnInit()
        {

        }

        /// <summary>
        /// index selects a ComponentText entry after LanguageSet refreshes the pack. The text
        /// starts at y -1300, rises to 0 over 5 s, fades out over 3 s, then LeaveWhenOnTop runs a
        /// callback that pops this panel and pushes StartPanel.
        /// </summary>
        public void SetEnd(int index)
        {

            LanguageSet();
            if (!Txt_Content)
            {
                Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            }
            Txt_Content.text = language.ComponentText[index];
            Txt_Content.rectTransform.localPosition = new Vector2(0, -1300);
            Txt_Content.transform.DOLocalMoveY(0, 5f).OnComplete(delegate {
                Txt_Content.DOFade(0, 3f).OnComplete(() => LeaveWhenOnTop(delegate {
                    mFacade.PopPanel();
                    mFacade.PushPanel(GameEnum.GameUIPanel.StartPanel);
                }));
            });
        }
    }
}
