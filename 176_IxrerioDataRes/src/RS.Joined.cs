// Strings that Ixrerio.Data.ProjDoc (194) asks RS for and that no RS file of the part declared: each reads its
// key, equal to its name, from the resource table (the tree lacks the texts, so they come back as the table has them).
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        [NotNull] public static string CONTENTS { get { return RC.GetStr("CONTENTS"); } }
        [NotNull] public static string CONVERTED { get { return RC.GetStr("CONVERTED"); } }
        [NotNull] public static string COULD_NOT_SAVE_ESTIMATE_RECORD { get { return RC.GetStr("COULD_NOT_SAVE_ESTIMATE_RECORD"); } }

        [NotNull]
        public static string PREBUILT_FILTER_SMALL_CLAIMS_DESC([NotNull] object arg0)
        {
            return RC.GetStr("PREBUILT_FILTER_SMALL_CLAIMS_DESC", arg0);
        }

        [NotNull]
        public static string PREBUILT_FILTER_LARGE_CLAIMS_DESC([NotNull] object arg0)
        {
            return RC.GetStr("PREBUILT_FILTER_LARGE_CLAIMS_DESC", arg0);
        }

        // Asked for by Ixrerio.Busi.EDPL (077) when a component could not be matched to the price list.
        [NotNull]
        public static string EWD2_CANT_MATCH_COMPONENT2([NotNull] object arg0)
        {
            return RC.GetStr("EWD2_CANT_MATCH_COMPONENT2", arg0);
        }

        // Asked for by Ixrerio.MP.Low (175): the message a menu that is not finished yet shows.
        [NotNull] public static string ADDITIONAL_FEATURES_WILL { get { return RC.GetStr("ADDITIONAL_FEATURES_WILL"); } }
    }
}
