using Global;
using UnityEngine;

namespace Control
{
    public class BlueHandle : IHandleEvent
    {
        private int amount;
        public override void HandleEvent()
        {
            int Index = Random.Range(0, eventList.Count);
            amount = Random.Range(1, 5);
            eventList[Index].Invoke();
            mFacade.ShowEventMessage(Language[(int)GameEnum.Event.BlueHandle].AttrTypeValue[Index] + amount);
        }

        protected override void InitEvent()
        {
            eventList.Add(Event1);
            eventList.Add(Event2);
            eventList.Add(Event3);
            eventList.Add(Event4);
            eventList.Add(Event5);
            eventList.Add(Event6);
            eventList.Add(Event7);
            eventList.Add(Event8);
            eventList.Add(Event9);
            eventList.Add(Event10);
            eventList.Add(Event11);
            eventList.Add(Event12);
            eventList.Add(Event13);
            eventList.Add(Event14);
            eventList.Add(Event15);
            eventList.Add(Event16);
            eventList.Add(Event17);
            eventList.Add(Event18);
            eventList.Add(Event19);
            eventList.Add(Event20);
            eventList.Add(Event21);
            eventList.Add(Event22);
        }
        /// <summary>
        /// 当数值大于属性满值 会自动留存
        /// </summary>
        #region 事件
        private void Event1()
        {
            playerManager.TiyuAdd(amount);
        }
        private void Event2()
        {
            playerManager.WenkeAdd(amount);
        }
        private void Event3()
        {
            playerManager.JisuanjiAdd(amount);
        }
        private void Event4()
        {
            playerManager.JingjiAdd(amount);
        }
        private void Event5()
        {
            playerManager.LikeAdd(amount);
        }
        private void Event6()
        {
            playerManager.YishuAdd(amount);
        }
        private void Event7()
        {
            playerManager.JisuanjiAdd(amount);
            playerManager.YishuAdd(amount);
        }
        private void Event8()
        {
            playerManager.JisuanjiAdd(amount);
            playerManager.TiyuAdd(amount);
        }
        private void Event9()
        {
            playerManager.JisuanjiAdd(amount);
            playerManager.WenkeAdd(amount);
        }

        private void Event10()
        {
            playerManager.JisuanjiAdd(amount);
            playerManager.YishuAdd(amount);
        }
        private void Event11()
        {
            playerManager.JisuanjiAdd(amount);
            playerManager.JingjiAdd(amount);
        }
        private void Event12()
        {
            playerManager.LikeAdd(amount);
            playerManager.TiyuAdd(amount);
        }
        private void Event13()
        {
            playerManager.WenkeAdd(amount);
            playerManager.LikeAdd(amount);
        }
        private void Event14()
        {
            playerManager.LikeAdd(amount);
            playerManager.YishuAdd(amount);
        }
        private void Event15()
        {
            playerManager.LikeAdd(amount);
            playerManager.JingjiAdd(amount);
        }
        private void Event16()
        {
            playerManager.TiyuAdd(amount);
            playerManager.YishuAdd(amount);
        }
        private void Event17()
        {
            playerManager.WenkeAdd(amount);
            playerManager.YishuAdd(amount);
        }
        private void Event18()
        {
            playerManager.WenkeAdd(amount);
            playerManager.TiyuAdd(amount);
        }
        private void Event19()
        {
            playerManager.JingjiAdd(amount);
            playerManager.YishuAdd(amount);
        }
        private void Event20()
        {
            playerManager.WenkeAdd(amount);
            playerManager.JingjiAdd(amount);
        }
        private void Event21()
        {
            playerManager.TiyuAdd(amount);
            playerManager.JingjiAdd(amount);
        }
        private void Event22()
        {
            playerManager.JisuanjiAdd(amount);
            playerManager.YishuAdd(amount);
            playerManager.WenkeAdd(amount);
            playerManager.LikeAdd(amount);
            playerManager.JingjiAdd(amount);
            playerManager.TiyuAdd(amount);

        }
        #endregion

    }
}
