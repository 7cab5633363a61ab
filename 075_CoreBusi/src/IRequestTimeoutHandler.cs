/*
 * Registers an item for a callback after a timeout in milliseconds, and unregisters it.
 */
using System.Threading;
using Core.Sys;

namespace Core.Busi
{
    public interface IRequestTimeoutHandler<in T>
    {
        void Register([NotNull] T item, [NotNull] WaitOrTimerCallback callback, int timeoutMilliseconds);
        void UnRegister([NotNull] T item);
    }
}
