// Stand-in for the maker's Ixvera.Proglibs.AO library, which no registry serves: an active object
// whose scheduled actions run one at a time, off the caller's thread, in the order scheduled.
using System;
using System.Threading.Tasks;

namespace Ixvera.Proglibs.AO
{
    public interface IInner<T>
    {
        T Value { get; }
    }

    public interface IActiveObject
    {
        Task Schedule(Action action);
        IInner<T> CreateInner<T>(T value);
    }

    public static class ActiveObjectFactory
    {
        public static IActiveObject CreateActiveObject()
        {
            return new ActiveObject();
        }

        private class ActiveObject : IActiveObject
        {
            private readonly object mLock = new object();
            private Task mLast = Task.CompletedTask;

            /// <summary>
            /// Each action waits for the one scheduled before it, whether that one ran or threw.
            /// </summary>
            public Task Schedule(Action action)
            {
                lock (mLock)
                {
                    mLast = mLast.ContinueWith(_ => action(), TaskScheduler.Default);
                    return mLast;
                }
            }

            public IInner<T> CreateInner<T>(T value)
            {
                return new Inner<T>(value);
            }
        }

        private class Inner<T> : IInner<T>
        {
            public Inner(T value)
            {
                Value = value;
            }

            public T Value { get; }
        }
    }
}
