/*
 * Chooses one of three events at random when triggered. Each event only prints a message to the
 * console and changes no game state.
 */
using Global;
using System.Collections.Generic;
using UnityEngine;

namespace Control
{
    /// <summary>
    /// 修改行动点 然后有两率持续多天
    /// </summary>
    public class GrayHandle : IHandleEvent
    {


        /// <summary>
        /// A separate list filled by InitEvent, not the inherited eventList.
        /// </summary>
        public List<System.Action> ActionList = new List<System.Action>();

        public override void HandleEvent()
        { //行动点限制、减少、增加
            ActionList[Random.Range(0, ActionList.Count)].Invoke();
        }

        protected override void InitEvent()
        {
            ActionList.Add(this.Event1);
            ActionList.Add(this.Event2);
            ActionList.Add(this.Event3);
        }
        private void Event1()
        {
            print("忙于二次元 未来三天行动点限制为4");
        }
        private void Event2()
        {
            print("沉迷LOL 行动点下降2点");
        }
        private void Event3()
        {
            print("体育锻炼后 精力充沛 行动点上升2");
        }
    }
}
