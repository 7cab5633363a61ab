/*
 * Turns a salvage type into its localized description from resource strings, either for a given
 * type or for the type stored on an item summary.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc.Translation
{
    public static class ItemSummaryRefDocTranslationExtensions
    {
        public static string GetSalvageDescFromType(this IItemSummaryRefDoc source, SalvageType type)
        {
            switch (type)
            {
                case SalvageType.Abandoned:
                    return RS.SALV_TYPE_ABANDONED;
                case SalvageType.Insured:
                    return RS.SALV_TYPE_INSURED;
                case SalvageType.NotRestored:
                    return RS.SALV_TYPE_NOT_RESTORED;
                case SalvageType.Restored:
                    return RS.SALV_TYPE_RESTORED;
                case SalvageType.Salvor:
                    return RS.SALV_TYPE_SALVOR;
            }

            // Any enum value without a case above, including out-of-range casts, gets the none
            // description.
            return RS.SALV_TYPE_NONE;
        }

        public static string GetSalvageTypeDesc(this IItemSummaryRefDoc source)
        {
            return source.GetSalvageDescFromType(source.SalvageType);
        }
    }
}
