/*
 * Shows message 32 and gives the player 2 action points. It registers no random events.
 */
namespace Control {
    public class StartHandle : IHandleEvent
    {
        public override void HandleEvent()
        {
            mFacade.ShowMessagePanel(32, 0);
            playerManager.ActionAdd(2);
        }
        protected override void InitEvent()
        {
        }
    }
}
