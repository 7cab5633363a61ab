using Shared.Interfaces;

namespace Shared.Managers
{
    ///The factory manager handles all of the fun child's play of setting interfaces to the scene. 
    ///
    ///This is __NOT__ an IoC. Don't treat it like one. Just switch out platform specific interfaces for this singleton.
    public class FactoryManager
    {

        private static FactoryManager _instance;
        private static object _padlock = new object();
        private IPreferenceFactory _preferenceFactory;
        private INetworkConnectionStateFactory _networkConnectionStateFactory;

        private FactoryManager() { }
        
        /// <summary>
        /// Double-checked lock so only one instance is made when several threads ask first at once.
        /// </summary>
        public static FactoryManager Instance
        {
            get
            {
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
        /// Static access goes through the single instance. It returns null until platform code sets
        /// it, so callers that use it early will fail.
        /// </summary>
        public static IPreferenceFactory PreferenceFactory {
            get {
                return Instance._preferenceFactory;
            }
            set {
                Instance._preferenceFactory = value;
            }
        }

        /// <summary>
        /// Same pattern as the preference factory: null until set by platform code.
        /// </summary>
        public static INetworkConnectionStateFactory NetworkConnectionStateFactory {
            get {
                return Instance._networkConnectionStateFactory;
            }
            set {
                Instance._networkConnectionStateFactory = value;
            }
        }
    }
}
