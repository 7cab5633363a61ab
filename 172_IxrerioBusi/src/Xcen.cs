/*
 * Static holder for the application path and for a hand-built event that passes on each accepted
 * smart object to its subscribers.
 */
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi {
    
    public class Xcen {
        private static AfterAccepted _handlerAfterAccepted;
        private static string _appPath;

        public static event AfterAccepted OnAfterAccepted {
            add {
                // Combine and Remove each return a new delegate that replaces the stored one.
                _handlerAfterAccepted = (AfterAccepted) System.Delegate.Combine(_handlerAfterAccepted, value);
            }
            remove {
                _handlerAfterAccepted = (AfterAccepted) System.Delegate.Remove(_handlerAfterAccepted, value);
            }
        }

        public static string AppPath
        {
            get
            {
                // Reads as an empty string, never null, until a path has been set.
                return _appPath ?? string.Empty;
            }

            set
            {
                _appPath = value;
            }
        }

        /// <summary>
        /// Copies the data path from Paths and returns true in every case.
        /// </summary>
        public static bool InitAppPath() {
            AppPath = Core.Data.Paths.DataXCentralPath;
            return true;
        }
        
        public static void SmartObjectAccepted(SmartObject smartObject) {
            if (_handlerAfterAccepted != null) {
                _handlerAfterAccepted(smartObject);
            }
        }

    }
}
