/*
 * Each test registers a new Pri2Module through Init then InfraRegister, reaches its counter server
 * through ServerConnector, and ends with Disconnect, so the next test finds no server registered.
 * Client counts its CountersChanged calls, and the tests check those counts after Prepare.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvera.Dvcprx.Dmms.PrinterBillingCounter;
using Ixvera.IFace.Dmmi;
using Ixvera.IFace.Dmmiprinterbillingcounter;
using Xunit;

/// <summary>
/// Drives Pri2Module as the host does and reaches its server as a DMMI client in this process.
/// One class, since ServerConnector is shared by the whole process.
/// </summary>
public class ModuleTests
{
    private class Client : ICounterClient
    {
        /// <summary>
        /// Number of CountersChanged calls received, starting at zero.
        /// </summary>
        public int Told;

        public void CountersChanged(CombinedCounters counters)
        {
            Told++;
        }
    }

    /// <summary>
    /// Runs the steps in the host's order, so ServerConnector.Server is set before the caller uses
    /// it.
    /// </summary>
    private static async Task<Pri2Module> Register()
    {
        var module = new Pri2Module();
        await module.Init();
        await module.InfraRegister();
        return module;
    }

    [Fact]
    public async Task InfraRegisterRegistersAndDisconnectUnregisters()
    {
        var module = await Register();
        Assert.NotNull(ServerConnector.Server.Get());
        await module.Disconnect();
        Assert.Null(ServerConnector.Server);
    }

    [Fact]
    public async Task PrepareTellsEachSubscription()
    {
        var module = await Register();
        var first = new Client();
        var second = new Client();
        var server = ServerConnector.Server.Get();
        server.Subscribe("first", first);
        server.Subscribe("second", second);
        // The same client under the same name twice is expected to count as two subscriptions, so
        // Prepare tells it twice.
        server.Subscribe("second", second);
        await module.Prepare();
        Assert.Equal(1, first.Told);
        Assert.Equal(2, second.Told);
        await module.Disconnect();
    }

    [Fact]
    public async Task StopDropsSubscribersButKeepsTheServerRegistered()
    {
        var module = await Register();
        var client = new Client();
        ServerConnector.Server.Get().Subscribe("client", client);
        await module.Prepare();
        await module.Stop();
        // The count stays at 1 after this second Prepare, which shows Stop dropped the
        // subscription.
        await module.Prepare();
        Assert.Equal(1, client.Told);
        Assert.NotNull(ServerConnector.Server);
        await module.Disconnect();
    }

    [Fact]
    public async Task CounterCallsAnswerEmpty()
    {
        var module = await Register();
        var server = ServerConnector.Server.Get();
        server.ResetDayCounters();
        server.IncreaseCounter(new CounterId(), 3);
        server.SetCanonCounterMappings(new List<CanonCounterMapping> { new CanonCounterMapping() });
        // The writes above are only expected not to throw, and each read returns an object that is
        // not null but holds no entries.
        Assert.NotNull(server.GetCounters());
        Assert.Empty(server.GetAllAvailableCanonCounterIds());
        Assert.Empty(server.GetCanonTotalCounters());
        await module.Disconnect();
    }
}
