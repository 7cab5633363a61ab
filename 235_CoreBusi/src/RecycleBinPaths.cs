using Core.Sys.NoRes;

namespace Core.Busi
{
    /// <summary>
    /// Encapsulates two possible paths used for an estimate during the recycle bin process.
    /// </summary>
    public class RecycleBinPaths
    {
        /// <summary>
        /// The primary estimate file is renamed to have the timestamp, grand total, and currency Id.
        /// This makes determining duplicate estimate fast without opening files.
        /// </summary>
        [NotNull]
        public string RenamedOriginalFilePath { get; private set; }

        /// <summary>
        /// File to place in the recycle bin path.
        /// This file name will be the same as what was renamed within the primary location.
        /// </summary>
        [NotNull]
        public string RecycleBinFilePath { get; private set; }
        
        /// <summary>
        /// The first argument is the renamed copy beside the original file, not the original path
        /// itself.
        /// </summary>
        public RecycleBinPaths([NotNull] string originalFilePath, [NotNull] string recycleBinFilePath)
        {
            RenamedOriginalFilePath = originalFilePath;
            RecycleBinFilePath = recycleBinFilePath;
        }
    }
}
