/*
 * Holds a replaceable process-wide factory, which the static constructor sets to a
 * RecycleBinFactory. The factory builds a RecycleBin from the settings found through
 * Utils.GetRecycleBinDoc.
 */
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;

namespace Core.Busi
{
    public class RecycleBinFactory : IRecycleBinFactory
    {
        [NotNull]
        public static IRecycleBinFactory Current { get; private set; }

        static RecycleBinFactory()
        {
            SetSingletonInstance(new RecycleBinFactory());
        }

        public static void SetSingletonInstance([NotNull] IRecycleBinFactory factory)
        {
            Current = factory;
        }

        public IRecycleBin CreateRecycleBin(ICoreTables coreTables)
        {
            // Returns null when no recycle-bin settings are found. Otherwise the bin uses the
            // file-system helper, the configured path and the day count.
            var bin = (IRecycleBin)null;
            RecycleBinDoc recycleBinDoc;
            if (Utils.GetRecycleBinDoc(coreTables, out recycleBinDoc))
            {
                bin = new RecycleBin(new RecycleBinHelper(), recycleBinDoc.Path, recycleBinDoc.NumDays);
            }
            return bin;
        }
    }
}
