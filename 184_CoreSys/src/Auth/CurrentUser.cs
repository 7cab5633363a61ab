/*
 * Supplies the current session id and authenticated id. Each getter checks a per-thread override
 * first, then a delegate shared by all threads, then returns null. Setting an override affects
 * only the calling thread.
 */
namespace Core.Sys.Auth
{
    public static class CurrentUser
    {
        public delegate string GetSessionIDHandler();

        public static GetSessionIDHandler GetSessionIDFunction = null;

        /// <summary>
        /// ThreadStatic gives each thread its own copy, which is null on any thread that never set
        /// it; the field initializer does not run per thread.
        /// </summary>
        [System.ThreadStatic]
        public static string SessionIdOverride = null;

        public static string SessionId
        {
            get
            {
                if (SessionIdOverride != null)
                {
                    return SessionIdOverride;
                }

                if (GetSessionIDFunction != null)
                {
                    return GetSessionIDFunction.Invoke();
                }

                return null;
            }
        }

        public delegate long? GetAuthenticatedXidHandler();

        public static GetAuthenticatedXidHandler GetAuthenticatedXidFunction = null;

        [System.ThreadStatic]
        public static long? AuthenticatedXidOverride = null;

        public static long? AuthenticatedXid
        {
            get
            {
                if (AuthenticatedXidOverride.HasValue)
                {
                    return AuthenticatedXidOverride.Value;
                }

                if (GetAuthenticatedXidFunction != null)
                {
                    return GetAuthenticatedXidFunction.Invoke();
                }

                return null;
            }
        }
    }
}
