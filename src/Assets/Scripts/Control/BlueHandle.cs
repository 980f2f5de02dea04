using Global;
using UnityEngine;

namespace Control
{
    public class BlueHandle : IHandleEvent
    {
        private int r;
        public override void HandleEvent()
        {
            int Index = Random.Range(0, ck.Count);
            r = Random.Range(1, 5);
            ck[Index].Invoke();
            mFacade.ShowEventMessage(Language[(int)GameEnum.Event.BlueHandle].AttrTypeValue[Index] + r);
        }

        protected override void InitEvent()
        {
            ck.Add(Event1);
            ck.Add(Event2);
            ck.Add(Event3);
            ck.Add(Event4);
            ck.Add(Event5);
            ck.Add(Event6);
            ck.Add(Event7);
            ck.Add(Event8);
            ck.Add(Event9);
            ck.Add(Event10);
            ck.Add(Event11);
            ck.Add(Event12);
            ck.Add(Event13);
            ck.Add(Event14);
            ck.Add(Event15);
            ck.Add(Event16);
            ck.Add(Event17);
            ck.Add(Event18);
            ck.Add(Event19);
            ck.Add(Event20);
            ck.Add(Event21);
            ck.Add(Event22);
        }
        /// <summary>
        /// 当数值大于属性满值 会自动留存
        /// </summary>
        #region 事件
        private void Event1()
        {
            playerManager.TiyuAdd(r);
        }
        private void Event2()
        {
            playerManager.WenkeAdd(r);
        }
        private void Event3()
        {
            playerManager.JisuanjiAdd(r);
        }
        private void Event4()
        {
            playerManager.JingjiAdd(r);
        }
        private void Event5()
        {
            playerManager.LikeAdd(r);
        }
        private void Event6()
        {
            playerManager.YishuAdd(r);
        }
        private void Event7()
        {
            playerManager.JisuanjiAdd(r);
            playerManager.YishuAdd(r);
        }
        private void Event8()
        {
            playerManager.JisuanjiAdd(r);
            playerManager.TiyuAdd(r);
        }
        private void Event9()
        {
            playerManager.JisuanjiAdd(r);
            playerManager.WenkeAdd(r);
        }

        private void Event10()
        {
            playerManager.JisuanjiAdd(r);
            playerManager.YishuAdd(r);
        }
        private void Event11()
        {
            playerManager.JisuanjiAdd(r);
            playerManager.JingjiAdd(r);
        }
        private void Event12()
        {
            playerManager.LikeAdd(r);
            playerManager.TiyuAdd(r);
        }
        private void Event13()
        {
            playerManager.WenkeAdd(r);
            playerManager.LikeAdd(r);
        }
        private void Event14()
        {
            playerManager.LikeAdd(r);
            playerManager.YishuAdd(r);
        }
        private void Event15()
        {
            playerManager.LikeAdd(r);
            playerManager.JingjiAdd(r);
        }
        private void Event16()
        {
            playerManager.TiyuAdd(r);
            playerManager.YishuAdd(r);
        }
        private void Event17()
        {
            playerManager.WenkeAdd(r);
            playerManager.YishuAdd(r);
        }
        private void Event18()
        {
            playerManager.WenkeAdd(r);
            playerManager.TiyuAdd(r);
        }
        private void Event19()
        {
            playerManager.JingjiAdd(r);
            playerManager.YishuAdd(r);
        }
        private void Event20()
        {
            playerManager.WenkeAdd(r);
            playerManager.JingjiAdd(r);
        }
        private void Event21()
        {
            playerManager.TiyuAdd(r);
            playerManager.JingjiAdd(r);
        }
        private void Event22()
        {
            playerManager.JisuanjiAdd(r);
            playerManager.YishuAdd(r);
            playerManager.WenkeAdd(r);
            playerManager.LikeAdd(r);
            playerManager.JingjiAdd(r);
            playerManager.TiyuAdd(r);

        }
        #endregion

    }
}
