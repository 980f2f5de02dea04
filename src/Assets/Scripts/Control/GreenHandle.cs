/*
 * Picks one of three events at random from the inherited eventList. Each event only prints a
 * message to the console and changes no game state.
 */
using Global;
using UnityEngine;

namespace Control
{
    /// <summary>
    /// 金钱波动
    /// </summary>
    public class GreenHandle : IHandleEvent
    {
        public override void HandleEvent()
        {
            eventList[Random.Range(0, eventList.Count)].Invoke();
        }

        protected override void InitEvent()
        {
            eventList.Add(Event1);
            eventList.Add(Event2);
            eventList.Add(Event3);
        }
        private void Event1()
        {
            print("房租上涨 涨价100元");
        }
        private void Event2()
        {
            print("拾金不昧 大家对你的人品感到赞扬");
        }
        private void Event3()
        {
            print("失足跌落河里，三天无法工作");
        }

    }
}
