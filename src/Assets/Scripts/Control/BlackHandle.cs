/*
 * Runs one of twenty-one randomly chosen events when the player lands on a tile that carries this
 * component, then shows the matching localized message. InitEvent fills the inherited eventList in
 * a fixed order. HandleEvent uses one random index both to invoke an event and to pick its text
 * from the language pack, so the list order and the AttrTypeValue order must stay aligned. Events
 * charge money through MoneyJudge, advance days, change weather, set event-manager flags or zero
 * one stock's BuyMoney.
 */
using Global;
using UnityEngine;

namespace Control
{
    public class BlackHandle :IHandleEvent
    {
       

        public override void HandleEvent()
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Count-1. The message is shown after the event has run.
            int index = UnityEngine.Random.Range(0, eventList.Count);
            eventList[index].Invoke();
            mFacade.ShowEventMessage(Language[(int)GameEnum.Event.BlackHandle].AttrTypeValue[index]);
        }

        /// <summary>
        /// Adding or reordering entries here shifts which language string each event displays,
        /// because HandleEvent reuses the list position as the text index.
        /// </summary>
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
        }

        #region 事件
        /// <summary>
        /// Each event below is a parameterless action whose effect goes entirely through the player
        /// or event manager.
        /// </summary>
        private void Event1()
        {
            MoneyJudge(50);
        }
        private void Event2()
        {
            MoneyJudge(500);
        }
        private void Event3()
        {
            playerManager.NextDayLogic(3);
        }
        private void Event4()
        {
            MoneyJudge(200);
        }
        private void Event5()
        {
            MoneyJudge(500);
        }
        private void Event6()
        {
            playerManager.SetWeather(GameEnum.Weather.BigWind);
        }
        private void Event7()
        {
            playerManager.SetWeather(GameEnum.Weather.BigRain);
        }
        private void Event8()
        {
            playerManager.NextDayLogic(1);
        }
        private void Event9()
        {
            eventManager.SetCantWorkdTarget(0);
        }
        private void Event10()
        {
            playerManager.MoneyAdd(500);
        }
        private void Event11()
        {
            eventManager.Study = false;
        }
        private void Event12()
        {
            // The day advances only when the 200 charge succeeded. On failure MoneyJudge has
            // already switched to the over panel.
            if (MoneyJudge(200) == false) return;
            playerManager.NextDayLogic(1);
        }
        private void Event13()
        {
            playerManager.NextDayLogic(2);
        }
        private void Event14()
        {
            eventManager.SetCantWorkdTarget(2);
        }
        private void Event15()
        {
            MoneyJudge(600);
        }
        private void Event16()
        {
            playerManager.NextDayLogic(5);
        }
        private void Event17()
        {
            MoneyJudge(100);
        }
        private void Event18()
        {
            MoneyJudge(1000);
        }
        private void Event19()
        {
            // Same pattern as Event12: a 300 charge that must succeed before one day passes.
            if (MoneyJudge(300) == false) return;
            playerManager.NextDayLogic(1);
        }
        private void Event20()
        {
            // Only the first stock with id 10 is changed; the break stops the scan there.
            foreach (var item in playerManager.GetStockList())
            {
                if (item.id == 10)
                {
                    item.BuyMoney = 0;
                    break;
                }
            }
        }
        private void Event21()
        {
            // Same as Event20, but for the stock with id 9.
            foreach (var item in playerManager.GetStockList())
            {
                if (item.id == 9)
                {
                    item.BuyMoney = 0;
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// 返回真的话表示可以进行操作
        /// </summary>
        /// <param name="cost"></param>
        /// <returns></returns>
        private bool MoneyJudge(int cost)
        {
            // When MoneyMinus reports failure, the current panel is popped and the over panel is
            // pushed with end code 0. Callers then receive false.
            if (!playerManager.MoneyMinus(cost))
            {
                mFacade.PopPanel();
                (mFacade.PushPanel(GameEnum.GameUIPanel.OverPanel) as View.OverPanel).SetEnd(0);
                return false;
            }
            return true;
        }


    }
}
