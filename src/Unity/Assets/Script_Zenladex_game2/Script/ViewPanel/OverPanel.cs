using DG.Tweening;
using Global;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    public class OverPanel : IBaseUI
    {
        private Text Txt_Content;
        private int StackCount;
        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.OverPanel;
        }

        public override void OnInit()
        {

        }

        public void SetEnd(int index)
        {

            LanguageSet();
            if (!Txt_Content)
            {
                Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            }
            Txt_Content.text = language.ComponentText[index];
            Txt_Content.rectTransform.localPosition = new Vector2(0, -1300);
            StackCount = mUIMananger.GetStackCount();
            Txt_Content.transform.DOLocalMoveY(0, 5f).OnComplete(delegate {
                Txt_Content.DOFade(0, 3f).OnComplete(Leave);
            });
        }

        //事件提示还开着时,等它关闭再回到开始界面,免得关错界面
        private void Leave()
        {
            if (mUIMananger.GetStackCount() > StackCount)
            {
                Invoke("Leave", 0.1f);
                return;
            }
            mFacade.PopPanel();
            mFacade.PushPanel(GameEnum.GameUIPanel.StartPanel);
        }
    }
}
