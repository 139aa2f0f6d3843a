// Stand-in for the maker's DMMI libraries Ixvera.IFace.Dmmi and Ixvera.IFace.Dmmiprinterbillingcounter,
// which no registry serves: ServerConnector holds the one registered server for clients in this
// process, and the printer billing counter interface carries the calls the server implements.
using System.Collections.Generic;
using Ixvera.IFace.Dmmiprinterbillingcounter;

namespace Ixvera.IFace.Dmmi
{
    public static class ServerConnector
    {
        /// <summary>
        /// The registered server, or null when none is registered.
        /// </summary>
        public static IServer Server { get; private set; }

        public static void RegisterServer(IServer server)
        {
            Server = server;
        }

        public static void UnregisterServer()
        {
            Server = null;
        }
    }
}

namespace Ixvera.IFace.Dmmiprinterbillingcounter
{
    public interface IServer
    {
        ICounterServer Get();
    }

    public interface ICounterServer
    {
        void Subscribe(string clientName, ICounterClient client);
        void ResetDayCounters();
        CombinedCounters GetCounters();
        void IncreaseCounter(CounterId counterId, int amount);
        void SetCanonCounterMappings(List<CanonCounterMapping> counterMappings);
        List<int> GetAllAvailableCanonCounterIds();
        List<CanonTotalCounter> GetCanonTotalCounters();
    }

    public interface ICounterClient
    {
        void CountersChanged(CombinedCounters counters);
    }

    public class CombinedCounters
    {
    }

    public class CounterId
    {
    }

    public class CanonCounterMapping
    {
    }

    public class CanonTotalCounter
    {
    }
}
