// Stand-in for the maker's Ixvera.IFace.Pri2 library, which no registry serves: the steps a host
// awaits on a module, and a module that makes one T and forwards each step to it.
using System.Threading.Tasks;

namespace Ixvera.IFace.Pri2
{
    public abstract class ModuleRequest
    {
        public abstract Task Init();
        public abstract Task InfraRegister();
        public abstract Task Prepare();
        public abstract Task Stop();
        public abstract Task Disconnect();
    }

    public class ForwardingModule<T> : ModuleRequest where T : ModuleRequest, new()
    {
        private readonly T mModule = new T();

        public override Task Init()
        {
            return mModule.Init();
        }
        public override Task InfraRegister()
        {
            return mModule.InfraRegister();
        }
        public override Task Prepare()
        {
            return mModule.Prepare();
        }
        public override Task Stop()
        {
            return mModule.Stop();
        }
        public override Task Disconnect()
        {
            return mModule.Disconnect();
        }
    }
}
