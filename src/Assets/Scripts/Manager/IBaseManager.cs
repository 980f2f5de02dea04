/*
 * Base for managers: keeps the owning GameFacade and offers empty OnInit and Destroy hooks.
 */
namespace Manager
{
    public class IBaseManager
    {
        protected GameFacade mfacade;
        public IBaseManager(GameFacade facade)
        {
            mfacade = facade;
        }
        public virtual void OnInit() { }
        public virtual void Destroy() { }
    }

}
