using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Jalterel.Core.Report
{
    public class SysPaths
    {
        #region enum SystemFolderEnum
        /// <summary>
        /// Each value is passed unchanged as the nFolder argument of SHGetFolderPath, so changing a
        /// number changes which folder is requested.
        /// </summary>
        public enum SystemFolderEnum
        {
            AdministrativeTools = 48,                            // [Folder] AdministrativeTools
            ApplicationData = 26,                            // [Data] ApplicationData
            CommonAdministrativeTools = 47,                            // [CommonFolder] AdministrativeTools
            CommonApplicationData = 35,                            // [CommonData] ApplicationData
            CommonDesktopDirectory = 25,                            // Desktop
            CommonDocuments = 46,                            // All Users Documents
            CommonFavorites = 31,                            // Favorites
            CommonNonLocalizedStartup = 30,                            // Startup All Users
            CommonPrograms = 23,                            // %AllUsersProfile%\Start Menu\Programs
            CommonStartMenu = 22,                            // %AllUsersProfile%\Start Menu
            CommonStartup = 24,                            // %AllUsersProfile%\Start Menu\All Users Startup
            CommonTemplates = 45,                            // All Users Templates
            ControlPanel = 3,                             // Control Panel
            Cookies = 33,                            // Cookies
            DesktopDirectory = 16,                            // Desktop
            Favorites = 6,                             // Favorites
            Fonts = 20,                            // Fonts
            History = 34,                            // History
            InternetCache = 32,                            // Internet Explorer's temporary Internet files cache
            LocalApplicationData = 28,                            // Local App Data
            MyDocuments = 5,                             // My Documents
            MyPictures = 39,                            // My Pictures
            NetworkShortcuts = 19,                            // Network Shortcuts
            NonLocalizedStartup = 29,                            // User Startup Folder
            Printers = 4,                             // Printers
            PrintHood = 27,                            // SystemDrive:\Documents and Settings\UserName\PrintHood
            ProgramFiles = 38,                            // C:\Program Files
            ProgramFilesCommon = 43,                            // C:\Program Files\Common
            Programs = 2,                             // Start Menu\Programs
            Recent = 8,                             // Recent
            RecycleBin = 10,                            // Recycle Bin
            SendTo = 9,                             // Send To
            StartMenu = 11,                            // Start Menu
            Startup = 7,                             // Current user startup
            System = 37,                            // C:\Windows\System32
            Templates = 21,                            // Templates
            UserProfile = 40,                            // %systemdrive%\Documents and Settings\%username%
            Windows = 36,                             // C:\Windows
        }
        #endregion

        #region Variables
        /// <summary>
        /// Cache keyed by folder value. The dictionary is static, so all callers share it, and
        /// entries stay until ResetCache.
        /// </summary>
        private static Dictionary<int, string> _systemFolderPaths = new Dictionary<int, string>();
        #endregion

        #region Methods
        /// <summary>
        /// To clear the folder path cache.
        /// </summary>
        public static void ResetCache()
        {
            _systemFolderPaths.Clear();
        }

        /// <summary>
        /// Number of cache entries.
        /// </summary>
        public static int CacheCount
        {
            get { return _systemFolderPaths.Count; }
        }

        /// <summary>
        /// Gets the system folder path
        /// </summary>
        /// <param name="folder">SystemFolderEnum</param>
        /// <returns>String</returns>
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);
        /// <summary>
        /// The first lookup for a folder calls the shell and stores the result. Later lookups
        /// return the stored string without calling it again.
        /// </summary>
        public static string GetSystemPath(SystemFolderEnum folder)
        {
            if (_systemFolderPaths.ContainsKey((int)folder))
            {
                return _systemFolderPaths[(int)folder];
            }
            else
            {
                // 260 is MAX_PATH, the buffer size SHGetFolderPath expects.
                StringBuilder path = new StringBuilder(260);
                // No owner window, no access token (the current user), and flag 0, which asks for
                // the folder's current path.
                SHGetFolderPath(IntPtr.Zero, (int)folder, IntPtr.Zero, 0, path);

                _systemFolderPaths.Add((int)folder, path.ToString());

                return path.ToString();
            }
        }
        #endregion
    }
}
