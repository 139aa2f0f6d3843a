/*
 * Implements the counter server over a State shared with Module. State wraps a prepared flag and a
 * subscriber list in an active-object inner. Subscribe queues each client add onto the active
 * object instead of changing the list on the caller's thread. State.Notify_Counters sends every
 * subscriber a new CombinedCounters, but only after Prepare has run. Register and Unregister go
 * through an overridable shim around ServerConnector.
 */
using Ixvera.IFace.Dmmi;
using Ixvera.IFace.Dmmiprinterbillingcounter;
using Ixvera.Proglibs.AO;
using System.Collections.Generic;

namespace Ixvera.Dvcprx.Dmms.PrinterBillingCounter
{
    public class PrinterBillingCounterServer : ICounterServer, IServer
    {
        private IActiveObject mActiveObject;
        private State mState;

        internal PrinterBillingCounterServer(IActiveObject activeObject, State state)
        {
            mActiveObject = activeObject;
            mState = state;
        }


        /// <summary>
        /// Instance is a public static field, so a test can assign a subclass whose overrides avoid
        /// the real ServerConnector calls.
        /// </summary>
        public class TestShims
        {
            public static TestShims Instance = new TestShims();

            public virtual void Register_DmmiPlugin(IServer server)
            {
                ServerConnector.RegisterServer(server);
            }

            public virtual void Unregister_DmmiPlugin()
            {
                ServerConnector.UnregisterServer();
            }
        }

        public void Register()
        {
            TestShims.Instance.Register_DmmiPlugin(this);
        }

        public void Unregister()
        {
            TestShims.Instance.Unregister_DmmiPlugin();
        }

        public void Subscribe(string clientName, ICounterClient client)
        {
            // The scheduled task is neither returned nor awaited, so the client may not be in the
            // list yet when Subscribe returns.
            mActiveObject.Schedule(() =>
            {
                mState.InnerData.Value.Clients.Add(client);
            });
        }

        public void ResetDayCounters()
        {
        }

        public CombinedCounters GetCounters()
        {
            return new CombinedCounters();
        }

        public void IncreaseCounter(CounterId counterId, int amount)
        {
        }

        public void SetCanonCounterMappings(List<CanonCounterMapping> counterMappings)
        {
        }

        public List<int> GetAllAvailableCanonCounterIds()
        {
            return new List<int>();
        }

        public List<CanonTotalCounter> GetCanonTotalCounters()
        {
            return new List<CanonTotalCounter>();
        }

        public ICounterServer Get()
        {
            return this;
        }
    }

    internal class State
    {
        internal class Inner
        {
            internal bool Prepared = false;
            internal List<ICounterClient> Clients = new List<ICounterClient>();
        }

        private IActiveObject mActiveObject;
        /// <summary>
        /// Fields are reached through Value; Module and the server read them only inside scheduled
        /// actions.
        /// </summary>
        internal IInner<Inner> InnerData;

        internal State(IActiveObject activeObject)
        {
            mActiveObject = activeObject;
            InnerData = mActiveObject.CreateInner(new Inner());
        }

        internal void Notify_Counters()
        {
            var inner = InnerData.Value;
            // A client that subscribes before Prepare gets no counters until Prepare runs this
            // method.
            if (inner.Prepared)
            {
                inner.Clients.ForEach(c => c.CountersChanged(new CombinedCounters()));
            }
        }
    }
}
