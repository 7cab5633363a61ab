using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// Data structure for the original file path (where the file can be restored to), and the absolute path to the same file
    /// in the recycle bin (so it can be moved across, or copied if it is linked to other directories).
    /// </summary>
    public class RecycleBinPaths
    {
        /// <summary>
        /// The original file path (where the file can be restored to).
        /// </summary>
        [NotNull]
        public string RenamedOriginalFilePath { get; private set; }

        /// <summary>
        /// The recycle bin file path for the original file path.
        /// </summary>
        [NotNull]
        public string RecycleBinFilePath { get; private set; }

        /// <summary>
        /// Sets the file paths.
        /// </summary>
        /// <param name="originalFilePath">The original file path.</param>
        /// <param name="recycleBinFilePath">The file path in the recycle bin.</param>
        public RecycleBinPaths([NotNull] string originalFilePath, [NotNull] string recycleBinFilePath)
        {
            // Stored as given; the property is named for the renamed path because callers pass the
            // table-name-stripped restore path here.
            RenamedOriginalFilePath = originalFilePath;
            RecycleBinFilePath = recycleBinFilePath;
        }
    }
}
