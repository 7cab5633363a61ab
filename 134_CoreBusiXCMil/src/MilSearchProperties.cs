/*
 * Gathers the settings that decide how and where a MIL search runs: the paths, the optional core
 * state, the search country, and whether a usable local copy exists on disk. CurrentSearchRoute
 * combines the internet connection, the user's options and the disk check into a single route.
 */
#region

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

#endregion

namespace Core.Busi.XCMil
{
    public class MILSearchProperties
    {
        public delegate bool MilDiskCheck();

        private MilDiskCheck _milDiskCheck;

        public MILSearchProperties(ICoreState coreState, XCMilPaths xcMilPaths = null)
        {
            CoreState = coreState;
            XCMilPaths = xcMilPaths ?? new XCMilPaths();

            // Without core state, MilSearchCountry makes the country fall back to USA.
            if (XCMilPaths.Country == CountryType.UNKNOWN)
            {
                XCMilPaths.Country = MilSearchCountry;
            }

            // This is the default disk check; SetUnitTestMilOnDiskCheck can swap it out.
            _milDiskCheck = CheckHierarchyInfoFileVersion;
        }

        public MILSearchProperties(XCMilPaths xcMilPaths) : this(null, xcMilPaths)
        {
        }


        public XCMilPaths XCMilPaths { get; private set; }
        
        [CanBeNull]
        public ICoreState CoreState { get; private set; }

        public bool IsLocalSearchCountryMilAvailable
        {
            get
            {
                // Users has to have it enabled
                if (CoreState == null || (!CoreState.XCOptions.DownloadLocalXCMIL)) return false;
                // Local search country Mil must exists
                return _milDiskCheck();
            }
        }

        public bool IsServer
        {
            get { return BuildType.Online == BuildOnlineEnum.OnlineServer; }
        }

        public bool UseOnlyLocalMil
        {
            get { return CoreState != null && CoreState.XCSearchOptions.UseLocalXCMIL; }
        }

        public CountryType MilSearchCountry
        {
            // Search tab can be null if loaded in POCHost
            get { return CoreState == null ? CountryType.USA : CoreState.XCSearchOptions.XCMILSearchCountry; }
        }

        public MILSearchRoute CurrentSearchRoute
        {
            // Example: offline with a local MIL present gives Local, and offline without one gives
            // None. Online gives Local only when UseOnlyLocalMil is set and the local MIL is
            // available; otherwise it gives Online.
            get
            {
                bool hasConnection = InternetConnection.Current.HasConnection;
                bool useLocal = UseOnlyLocalMil;
                bool isAvail = IsLocalSearchCountryMilAvailable;
                
                if(!hasConnection)
                {
                    return (!IsLocalSearchCountryMilAvailable) ? MILSearchRoute.None : MILSearchRoute.Local;
                }

                if(!useLocal || !isAvail)
                {
                    return MILSearchRoute.Online;
                }

                return (!isAvail) ? MILSearchRoute.None : MILSearchRoute.Local;
            }
        }

        public enum MILSearchRoute { None, Local, Online };

        public void SetUnitTestMilOnDiskCheck(MilDiskCheck milDiskCheck)
        {
            _milDiskCheck = milDiskCheck;
        }

        private bool CheckHierarchyInfoFileVersion()
        {
            var paths = new XCMilPaths(XCMilPaths) {Department = "Hierarchy"};
            XCMILInfoDoc infoDoc = new XCMILInfoDoc();

            // If the Hierarchy department's info file fails to load, no local MIL counts as
            // available.
            if (!infoDoc.Load(paths.LuceneIndexSearchDepartmentInfoFilePath, false))
            {
                return false;
            }
            // Only index version 2.0 is accepted; any other major or minor version counts as
            // unavailable.
            return infoDoc.MajorVersion == 2 && infoDoc.MinorVersion == 0;
        }
    }
}
