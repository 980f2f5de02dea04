/*
 * Holds the game's event flags and their countdowns, and copies them to and from an EventData for
 * saving. Two flags, Xiushi and CanWork, each pair with a counter and a target. Setting a counter
 * runs a check that restores the flag and zeroes both numbers once the counter passes the target.
 * BtnShow instead runs an injected callback whenever it is assigned.
 */
using Global;
using Global.GameEnum;
using Global.JsonType;
using System;

namespace Manager
{
    
    public class EventManager : IBaseManager
    {
        private Action BtnClickCallBack;
        private bool btnShow = true;
        private bool xiushi = false;
        private int xiushiCount = 0;
        private int XiushiTarget = 0;
        private bool canWork = true;
        private int cantworkCount = 0;
        private int CantWorkTarget = 0;
        private bool study = true;
        public EventManager(GameFacade facade) : base(facade) { }

        public bool BtnShow
        {
            get { return btnShow; }
            set
            {
                btnShow = value;
                // The callback runs on every assignment, even when the value does not change.
                if (BtnClickCallBack != null)
                {
                    BtnClickCallBack();
                }
            }
        }

        /// <summary>
        /// 提供外部注入委托事件(导演模式)
        /// </summary>
        /// <param name="callback"></param>
        public void InjectAction(Action callback)
        {
            // Replaces any earlier callback rather than adding to it.
            BtnClickCallBack = callback;
        }

        /// <summary>
        /// 设置bool值
        /// </summary>
        /// <param name="show"></param>
        public void SetBtnShow(bool show)
        {
            BtnShow = show;
        }

        public bool Xiushi
        {
            get { return xiushi; }
            set
            {
                xiushi = value;
            }
        }

        public int XiuShiCount
        {
            get { return xiushiCount; }
            set {
                xiushiCount = value;
                JudageXiushi();
            }
        }

        public void SetXiushiTarget(int value = 1)
        {
            XiushiTarget = value;
        }

        private void JudageXiushi()
        {
            // With a target of 2, counts of 1 and 2 leave the flag alone, and a count of 3 clears
            // it.
            if (XiuShiCount > XiushiTarget)
            {
                Xiushi = false;
                XiuShiCount = 0;
                XiushiTarget = 0;
            }
        }

        public bool CanWork
        {
            get { return canWork; }
            set { canWork = value; }
        }

        public int CantWorkCount
        {
            get { return cantworkCount; }
            set { cantworkCount = value; JudgeWork(); }
        }

        public void SetCantWorkdTarget(int value)
        {
            // Starting a countdown also blocks work, so callers only need to supply the target.
            CanWork = false;
            CantWorkTarget = value;
        }

        public void JudgeWork()
        {
            // CantWorkTarget is zeroed before the count, so the nested JudgeWork call from the
            // CantWorkCount setter sees 0 > 0, stops, and the message panel shows once.
            if (cantworkCount > CantWorkTarget)
            {
                canWork = true;
                CantWorkTarget = 0;
                CantWorkCount = 0;
                mfacade.ShowMessagePanel(30);
            }
        }

        public bool Study
        {
            get { return study; }
            set { study = value; }
        }

        public void LoadEventData(EventData data)
        {
            BtnShow = data.BtnShow;
            Xiushi = data.Xiushi;
            // Targets and flags are restored before the counts because each count setter checks
            // immediately against whatever target is current at that moment.
            SetXiushiTarget(data.XiushiTarget);
            XiuShiCount = data.XiushiCount;
            CanWork = data.CanWork;
            if(!canWork)
            {
                SetCantWorkdTarget(data.CanWorkTarget);
            }
            else
            {
                CantWorkTarget = 0;
            }
            CantWorkCount = data.CanWorkCount;
            Study = data.Study;
        }

        public EventData SaveEventData()
        {
            return new EventData(BtnShow, Xiushi, XiuShiCount, XiushiTarget, CanWork, CantWorkCount, CantWorkTarget, Study);
        }
    }
}
