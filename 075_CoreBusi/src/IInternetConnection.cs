/*
 * Disposable connection monitor: StatusChanged passes a bool, and checking begins through
 * StartChecking.
 */
using System;

namespace Core.Busi
{
    public interface IInternetConnection : IDisposable
    {
        event Action<bool> StatusChanged;

        bool HasConnection
        {
            get;
            set;
        }

        bool IsDisposed { get; }

        void StartChecking();
    }
}
