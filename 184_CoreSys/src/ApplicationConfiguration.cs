/*
 * Holds one process-wide configuration object. Current creates a default instance on the first
 * read unless one was assigned, and the setter lets another implementation replace it.
 */
namespace Core.Sys
{
    public class ApplicationConfiguration : IApplicationConfiguration
    {

        private static IApplicationConfiguration _current;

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
            set { _current = value; }
        }

        public int? XssTimeoutSeconds { get; private set; }
    }
}
