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
            ck[Random.Range(0, ck.Count)].Invoke();
        }

        protected override void InitEvent()
        {
            ck.Add(Event1);
            ck.Add(Event2);
            ck.Add(Event3);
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
