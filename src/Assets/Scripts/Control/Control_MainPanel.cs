/*
 * Handles the main panel's buttons. Ending the day asks for confirmation first. The work and earn
 * buttons are blocked while the event manager forbids work or the weather is BigRain or BigWind.
 * The study and video buttons need the event manager's Study flag. Each button except next-day
 * plays the button sound before its checks.
 */
using Global.GameEnum;
using Manager;
using UnityEngine.Events;
using View;

namespace Control
{
    public class Control_MainPanel : BaseControl
    {
        private MainPanel mainPanel;
        private EventManager eventManager;
        private int MonthMoney = 1000;
        public override void OnStart()
        {
            mainPanel = GetComponent<MainPanel>();
            eventManager = mFacade.GetEventManager();
        }
        /// <summary>
        /// Picks the confirmation text: message 2 while action points remain, message 3 once they
        /// are spent.
        /// </summary>
        public void NextDayClick()
        {
            if (mPlayerManager.GetActionPoint() > 0)
            {
                NextDay(2);
            }
            else
            {
                NextDay(3);
            }
        }


        private void NextDay(int index)
        {
            // Runs only if the player confirms: it closes the panel, then advances one day through
            // the player manager.
            mFacade.ShowXunWenMessage(() => {
                mFacade.PopPanel();
                mPlayerManager.NextDayLogic(1);
            }, index);
        }

        public void PartTimeClick()
        {
            mFacade.PlayEffectSound(EffectClip.Button);
            // The two work buttons show different refusal messages, 27 here and 31 in EarnClick,
            // but both give message 20 for bad weather.
            if (!eventManager.CanWork)
            {
                mFacade.ShowMessagePanel(27, 0);
                return;
            }
            if ((mPlayerManager.GetWeather() == Weather.BigRain) || (mPlayerManager.GetWeather() == Weather.BigWind))
            {
                mFacade.ShowMessagePanel(20, 0);
                return;
            }
            mFacade.PushPanel(GameUIPanel.WorkPanel);
        }
        public void EarnClick()
        {
            mFacade.PlayEffectSound(EffectClip.Button);
            if (!eventManager.CanWork)
            {
                mFacade.ShowMessagePanel(31, 0);
                return;
            }
            if ((mPlayerManager.GetWeather() == Weather.BigRain) || (mPlayerManager.GetWeather() == Weather.BigWind))
            {
                mFacade.ShowMessagePanel(20, 0);
                return;
            }
            mFacade.PushPanel(GameUIPanel.EarnPanel);
        }
        public void StudyEventClick()
        {
            mFacade.PlayEffectSound(EffectClip.Button);
            // Study and Video share the same flag and the same refusal message, 29.
            if (!eventManager.Study)
            {
                mFacade.ShowMessagePanel(29, 0);
                return;
            }
            mFacade.PushPanel(GameUIPanel.StudyPanel);
        }
        public void VideoEventClick()
        {
            mFacade.PlayEffectSound(EffectClip.Button);
            if (!eventManager.Study)
            {
                mFacade.ShowMessagePanel(29, 0);
                return;
            }
            mFacade.PushPanel(GameUIPanel.VideoPanel);
        }
    }
}
