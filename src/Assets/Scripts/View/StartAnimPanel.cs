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
        private int StackCount;

        public override void InitType()
        {
            _UIPanelType = GameUIPanel.StartAnimPanel;
        }

        public override void OnInit()
        {
            Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            StackCount = mUIMananger.GetStackCount();
            Txt_Content.DOFade(0, 4f).OnComplete(Leave);
        }

        /// <summary>
        /// 字幕结束后离开;玩家期间打开了别的界面时,等那个界面关闭再离开,免得关错界面
        /// </summary>
        private void Leave()
        {
            if (mUIMananger.GetStackCount() > StackCount)
            {
                Invoke("Leave", 0.1f);
                return;
            }
            mUIMananger.PopUIPanel();
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Content.text = language.ComponentText[0];
        }
    }
}
