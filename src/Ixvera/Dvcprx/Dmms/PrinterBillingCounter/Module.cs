/*
 * Runs each lifecycle step of the printer billing counter as a task scheduled on a single active
 * object, so the steps touch the shared State in the order they are scheduled. Init must run
 * first, because it builds the State and server that every later step uses. Prepare then pushes
 * counters to subscribers, Stop drops the subscribers, and Disconnect unregisters the server.
 */
using Ixvera.IFace.Pri2;
using Ixvera.Proglibs.AO;
using System.Threading.Tasks;

namespace Ixvera.Dvcprx.Dmms.PrinterBillingCounter
{
    public class Module : ModuleRequest
    {
        /// <summary>
        /// This field initializer runs at construction, so any replacement of TestShims.Instance
        /// must be assigned before a Module is created.
        /// </summary>
        private IActiveObject mActiveObject = TestShims.Instance.CreateActiveObject();

        private PrinterBillingCounterServer mServer;
        private State mState;


        public override Task Init()
        {
            return mActiveObject.Schedule(() =>
            {
                mState = new State(mActiveObject);
                mServer = new PrinterBillingCounterServer(mActiveObject, mState);
            });
        }
        public override Task InfraRegister()
        {
            return mActiveObject.Schedule(() =>
            {
                mServer.Register();
            });
        }

        public override Task Prepare()
        {
            return mActiveObject.Schedule(() =>
            {
                // The flag is set before notifying because Notify_Counters sends nothing while
                // Prepared is false.
                mState.InnerData.Value.Prepared = true;
                mState.Notify_Counters();
            });
        }
        public override Task Stop()
        {
            return mActiveObject.Schedule(() =>
            {
                // Only the subscriber list is emptied; Prepared stays true.
                mState.InnerData.Value.Clients.Clear();
            });
        }
        public override Task Disconnect()
        {
            return mActiveObject.Schedule(() =>
            {
                mServer.Unregister();
            });
        }
    }
}
