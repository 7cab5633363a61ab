namespace Ixrerio.Busi.DataTransfer
{
    using System.Collections.Generic;

    using Core.Sys;

    /// <summary>
    /// Per-call state for an import. BaseDir and IsTempDir are fixed at construction, while the
    /// other members change as the import runs.
    /// </summary>
    internal class ImportParams
    {
        /// <summary>
        /// dir must not be null. isTempDir is true when the files are in a temporary directory, as
        /// in collaborate updates.
        /// </summary>
        internal ImportParams([NotNull] string dir, bool isTempDir)
        {
            BaseDir = dir;
            IsTempDir = isTempDir;
        }

        /// <summary>Used for updating only 1 object.</summary>
        [NotNull]
        internal readonly string BaseDir;

        /// <summary>First iteration through method.</summary>
        internal bool IsFirst = true;

        // Used for updating objects, who's SmartObject won't be saved, otherwise
        // these are left empty
        [NotNull]
        internal readonly List<string> PreUpdateDirs = new List<string>();

        /// <summary>For collaborate updates.</summary>
        internal readonly bool IsTempDir;

        /// <summary>
        /// Starts false and becomes true once a backup has been made, so the same import does not
        /// back up twice.
        /// </summary>
        internal bool Backedup { get; set; }

        /// <summary>False if the user cancelled this file at any point.</summary>
        internal bool Result { get; set; }
    }
}
