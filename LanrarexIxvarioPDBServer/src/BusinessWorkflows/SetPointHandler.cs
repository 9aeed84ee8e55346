/*
 * Passes set point reads and change notifications from callers to one registered observer, held by
 * a lazily created shared instance.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class SetPointHandler
    {
        private static SetPointHandler instance;
        /// <summary>
        /// Only one subscriber is held; subscribing again replaces the previous one.
        /// </summary>
        private ISetPointObserver observer;

        private SetPointHandler()
        {

        }

        public static SetPointHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SetPointHandler();
                }
                return instance;
            }
        }

        /// <summary>
        /// Reads through the current subscriber, so a subscriber must be registered before this is
        /// called.
        /// </summary>
        public int getSetPoint()
        {
            return observer.getSetPoint();
        }

        public void setPointChanged(int newSetPoint)
        {
            if (observer != null)
            {
                observer.setPointChanged(newSetPoint);
            }            
        }

        public void subscribeSetPoint(ISetPointObserver observer)
        {
            this.observer = observer;
        }

        public void unSubscribeSetPoint(ISetPointObserver observer)
        {
            // Clears the subscriber no matter which observer is passed in.
            this.observer = null;
        }


    }
}
