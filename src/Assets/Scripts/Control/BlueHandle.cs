/*
 * Raises the player's attributes by one shared random amount when a tile with this handler is
 * reached. HandleEvent draws an event index and a bonus r, invokes the event, and appends r to the
 * localized message so the text shows the amount gained. Each event reads r from the field, so r
 * must be set before Invoke. Events add r to one, two or all six attributes through the player
 * manager.
 */
using Global;
using UnityEngine;

namespace Control
{
    public class BlueHandle : IHandleEvent
    {
        /// <summary>
        /// Holds the bonus for the current event, from 1 to 4 inclusive. HandleEvent sets it and
        /// every event method reads it.
        /// </summary>
        private int r;
        public override void HandleEvent()
        {
            int Index = Random.Range(0, eventList.Count);
            // Integer Random.Range excludes 5, so r is 1, 2, 3 or 4. For example, r = 3 with
            // Event22 adds 3 to each of the six attributes.
            r = Random.Range(1, 5);
            eventList[Index].Invoke();
            // The text index equals the event index, so the AttrTypeValue entries for BlueHandle
            // must follow the order in InitEvent.
            mFacade.ShowEventMessage(Language[(int)GameEnum.Event.BlueHandle].AttrTypeValue[Index] + r);
        }

        /// <summary>
        /// Twenty-two entries; each position is the index used both for invocation and for message
        /// lookup.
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
            eventList.Add(Event22);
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
        /// <summary>
        /// Event7 to Event21 each raise two attributes by r.
        /// </summary>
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
        /// <summary>
        /// Applies r to all six attributes, the only event here that touches more than two.
        /// </summary>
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
