/*
 * Creates named threads from either plain or parameterized delegates. Create leaves starting to
 * the caller, while Start builds a thread through Create and starts it at once. The name is
 * assigned before the thread can run.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
    using System.Threading;

    public static class CoreThread
    {
        [NotNull]
        public static Thread Create(
            [NotNull] string name,
            [NotNull] ThreadStart functionCall)
        {
            return new Thread(functionCall)
            {
                Name = name
            };
        }

        [NotNull]
        public static Thread Create(
            [NotNull] string name,
            [NotNull] ParameterizedThreadStart functionCall)
        {
            return new Thread(functionCall)
            {
                Name = name
            };
        }

        [NotNull]
        public static Thread Start(
            [NotNull] string name,
            [NotNull] ThreadStart functionCall)
        {
            Thread thread = Create(name, functionCall);
            thread.Start();
            return thread;
        }
    }
}
