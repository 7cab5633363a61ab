/*
 * Exposes one lazily created, shared configuration object whose XSS timeout setting is read-only
 * and starts out unset.
 */
namespace Core.Sys
{
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        private static IApplicationConfiguration _current;
        private int? xssTimeoutSeconds = null;

        public static IApplicationConfiguration Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new ApplicationConfiguration();
                }
                return _current;
            }
        }

        /// <summary>
        /// This returns null unless code inside this class assigns the field, because it starts as
        /// null and has no setter.
        /// </summary>
        public int? XssTimeoutSeconds
        {
            get
            {
                return xssTimeoutSeconds;
            }
        }
    }
}
