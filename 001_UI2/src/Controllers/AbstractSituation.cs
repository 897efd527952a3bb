/*
 * Base for situations that subclasses activate, each holding a shared actor container.
 */
namespace Controllers
{
    public abstract class AbstractSituation
    {
        protected ActorContainer actorContainer;

        public bool CanActivate { get; protected set; }

        public AbstractSituation(ActorContainer actorContainer)
        {
            this.actorContainer = actorContainer;
        }

        public abstract void Activate();

        /// <summary>
        /// Forces CanActivate to false; subclasses may set it back.
        /// </summary>
        public void SkipByPriority()
        {
            CanActivate = false;
        }
    }
}
