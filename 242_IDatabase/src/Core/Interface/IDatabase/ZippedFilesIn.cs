using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Interface.IDatabase
{
    /// <summary>
    /// The relative paths gathered for a zipped set; DoubleZipped is fixed at construction (the
    /// constructor and the list's initializer as 222's copy has them, which Ixrerio.Db.Tables'
    /// Estimate uses).
    /// </summary>
    public class ZippedFilesIn
    {
        [NotNull]
        public readonly  bool             DoubleZipped;
        [NotNull]
        public readonly  List<string> RelativePaths = new List<string>();

        public ZippedFilesIn(bool doubleZipped) { DoubleZipped = doubleZipped; }
    }
}
