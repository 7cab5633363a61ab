using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Interface.IDatabase
{
    /// <summary>
    /// Readonly fields with no constructor shown, so they keep their default values here.
    /// </summary>
    public class ZippedFilesIn
    {
        [NotNull]
        public readonly  bool             DoubleZipped;
        [NotNull]
        public readonly  List<string> RelativePaths;
    }
}
