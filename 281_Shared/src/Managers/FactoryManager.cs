using Shared.Interfaces;

namespace Shared.Managers
{
    /// <summary>
    /// Class <c>FactoryManager</c> manages all application/assembly factories.
    /// </summary>
    public class FactoryManager
    {
        private static FactoryManager _instance;
        private IPreferenceFactory _preferenceFactory;
        private INetworkConnectionStateFactory _networkConnectionStateFactory;

        /// <summary>
        /// Private so that Instance is the only way to get a manager.
        /// </summary>
        private FactoryManager() { }

        /// <summary>
        /// Static singleton access to the <see cref="FactoryManager"/>.
        /// </summary>
        public static FactoryManager Instance
        {
            get {
                // Double-checked locking: the second check stops two threads that both saw null
                // from each creating an instance.
                if (_instance == null)
                {
                    lock (_padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new FactoryManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Static accessor for <see cref="Instance"/> <see cref="IPreferenceFactory"/>.
        /// </summary> 
        public static IPreferenceFactory PreferenceFactory
        {
            // Returns null until a factory has been assigned; callers must set it at startup
            // first.
            get { return Instance._preferenceFactory; }
            set { Instance._preferenceFactory = value; }
        }

        /// <summary>
        /// Static accessor for <see cref="Instance"/> <see cref="INetworkConnectionStateFactory"/>.
        /// </summary>
        public static INetworkConnectionStateFactory NetworkConnectionStateFactory
        {
            get { return Instance._networkConnectionStateFactory; }
            set { Instance._networkConnectionStateFactory = value; }
        }

        /// <summary>
        /// Static and initialized before any Instance call can lock on it.
        /// </summary>
        private static readonly object _padlock = new object();
	}
}
