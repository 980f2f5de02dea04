/*
 * Handles the earning-menu buttons. Each button closes the current panel, then needs the player to
 * own at least one of the listed item ids and to spend 2 action points before it opens the
 * activity panel. The && short-circuits, so points are not spent when the item check fails.
 */
using Global.GameEnum;
using Manager;
using View;

namespace Control
{
    public class Control_EarnPanel : BaseControl
    {
        private EarnPanel earnPanel;
        private PlayerManager playerManager;
        public override void OnStart()
        {
            earnPanel = GetComponent<EarnPanel>();
            playerManager = mFacade.GetPlayerManager();
        }
        /// <summary>
        /// The stall needs no item. It only checks and spends the 2 points.
        /// </summary>
        public void Baitan()
        {
            mFacade.PopPanel();
            if(PointEnough(2))
                mFacade.PushPanel(GameUIPanel.BaitanPanel);
        } 
        public void Shufa()
        {
            if (ItemFind(new[] { 15, 16, 17 ,18 }) && PointEnough(2))
                mFacade.PushPanel(GameUIPanel.ShufaPanel);
        }
        public void Chaogu()
        {
            // While the event manager's Xiushi flag is set, message 30 replaces the stock panel.
            // YellowHandle.Event9 sets this flag.
            if (mFacade.GetEventManager().Xiushi)
            {
                mFacade.PopPanel();
                mFacade.ShowMessagePanel(30,0);
            }
            else if(ItemFind(new[] {23,24,25,26}) && PointEnough(2))
                mFacade.PushPanel(GameUIPanel.StockPanel);
        }
        public void Tiyu()
        {
            if (ItemFind(new[] {27,28,29,30}) && PointEnough(2))
                mFacade.PushPanel(GameUIPanel.TiyuPanel);
        }
        public void MaiChange()
        {
            if (ItemFind(new[] {19,20,21,22}) && PointEnough(2))
                mFacade.PushPanel(GameUIPanel.SingPanel);
        }
        public void Shuxue()
        {
            if (ItemFind(new[] { 31, 32, 33, 34 }) && PointEnough(2))
                mFacade.PushPanel(GameUIPanel.MathPanel);
        }

        public void Waibao()
        {
            if (ItemFind(new[] { 35, 36, 37 }) && PointEnough(2))
                mFacade.PushPanel(GameUIPanel.ProgramPanel);
        }
        /// <summary>
        /// Checks every id with no early exit, and shows message 13 when none is owned. It also
        /// pops the current panel itself, so callers don't pop again.
        /// </summary>
        private bool ItemFind(params int[] ids)
        {
            bool found = false;
            mFacade.PopPanel();
            foreach (var id in ids)
            {
                if (playerManager.ItemCheck(id))
                {
                    found = true;
                }
            }
            if (!found)
            {
                mFacade.ShowMessagePanel(13, 0);
            }
            return found;
        }
        /// <summary>
        /// Relies on ActionMinus returning whether the points could be taken, and shows message 2
        /// when they could not.
        /// </summary>
        private bool PointEnough(int value)
        {
            if (playerManager.ActionMinus(value))
                return true;
            mFacade.ShowMessagePanel(2, 0);
            return false;
        }
    }
}
