using System;

namespace Core.Sys.Windows
{
    /// <summary>
    /// Container class for the wait indicator interface.  The client of the WaitIndicator
    /// must create and implement the <see cref="IWaitIndicator"/> interface and set the
    /// static <see cref="WaitImpl"/> variable.  This class will manage pushing and popping
    /// the IWaitIndicator on the stack whenever a using statement is declared.
    /// 
    /// NOTE: This is a client defined interface usage of a using statement.
    /// </summary>
    public class WaitIndicator : IDisposable
    {
        /// <summary>
        /// Interface the client's wait indicator utilizes.
        /// </summary>
        public interface IWaitIndicator
        {
            void Push();
            void Pop();
        }

        /// <summary>
        /// This must be set by the client
        /// </summary>
        [ThreadStatic]
        public static IWaitIndicator WaitImpl;

        private bool _disposed = false;

        /// <summary>
        /// Pushes the new wait indicator on the stack
        /// </summary>
        public WaitIndicator()
        {
            if (WaitImpl != null)
            {
                WaitImpl.Push();
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~WaitIndicator()
        {
            Dispose(false);
        }

        /// <summary>
        /// disposes of the object and pops the wait indicator off the stack
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // tell the GC not to call the destructor when he needs to free memory.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (WaitImpl != null)
                {
                    WaitImpl.Pop();
                }
            }
            _disposed = true;
        }
    }
}
