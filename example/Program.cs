// Does the host's part: loads Pri2Module, runs its steps in order and, as a DMMI client in this
// process, subscribes one client for each name given on the command line.
using System;
using Ixvera.Dvcprx.Dmms.PrinterBillingCounter;
using Ixvera.IFace.Dmmi;
using Ixvera.IFace.Dmmiprinterbillingcounter;

var module = new Pri2Module();
await module.Init();
Console.WriteLine("Init done");
await module.InfraRegister();
Console.WriteLine("InfraRegister done");

var server = ServerConnector.Server.Get();
foreach (var name in args)
{
    server.Subscribe(name, new PrintingClient(name));
}

await module.Prepare();
Console.WriteLine("Prepare done");
await module.Stop();
Console.WriteLine("Stop done");
await module.Disconnect();
Console.WriteLine("Disconnect done");
Console.WriteLine(ServerConnector.Server == null ? "No server registered" : "A server is still registered");

class PrintingClient : ICounterClient
{
    private string mName;

    public PrintingClient(string name)
    {
        mName = name;
    }

    public void CountersChanged(CombinedCounters counters)
    {
        Console.WriteLine($"{mName}: counters changed");
    }
}
