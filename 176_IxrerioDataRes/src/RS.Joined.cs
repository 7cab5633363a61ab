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

        // Asked for by Ixrerio.UI.CovLoss (137): the coverage list window's title, as ADDL_COVERAGE_SL is the additional one's.
        [NotNull] public static string COVERAGE_SL { get { return RC.GetStr("COVERAGE_SL"); } }

        // Asked for by Ixrerio.MP.Contact (209): the contact smart lists' titles and column headers.
        [NotNull] public static string CONTACT_SL_ADDRESS { get { return RC.GetStr("CONTACT_SL_ADDRESS"); } }
        [NotNull] public static string CONTACT_SL_COMPANY { get { return RC.GetStr("CONTACT_SL_COMPANY"); } }
        [NotNull] public static string CONTACT_SL_CONTACTS { get { return RC.GetStr("CONTACT_SL_CONTACTS"); } }
        [NotNull] public static string CONTACT_SL_CR { get { return RC.GetStr("CONTACT_SL_CR"); } }
        [NotNull] public static string CONTACT_SL_CR_EST { get { return RC.GetStr("CONTACT_SL_CR_EST"); } }
        [NotNull] public static string CONTACT_SL_DATA_TYPE { get { return RC.GetStr("CONTACT_SL_DATA_TYPE"); } }
        [NotNull] public static string CONTACT_SL_GROUP { get { return RC.GetStr("CONTACT_SL_GROUP"); } }
        [NotNull] public static string CONTACT_SL_PHONE { get { return RC.GetStr("CONTACT_SL_PHONE"); } }
        [NotNull] public static string CONTACT_SL_PHOTO { get { return RC.GetStr("CONTACT_SL_PHOTO"); } }
        [NotNull] public static string CONTACT_SL_REL { get { return RC.GetStr("CONTACT_SL_REL"); } }
        [NotNull] public static string CONTACT_SL_SOURCE { get { return RC.GetStr("CONTACT_SL_SOURCE"); } }
        [NotNull] public static string CONTACT_SL_STATUS { get { return RC.GetStr("CONTACT_SL_STATUS"); } }
        [NotNull] public static string CONTACT_SL_TYPE { get { return RC.GetStr("CONTACT_SL_TYPE"); } }
        [NotNull] public static string CONTACT_STATE { get { return RC.GetStr("CONTACT_STATE"); } }
        [NotNull] public static string CONTACT_STREET { get { return RC.GetStr("CONTACT_STREET"); } }
        [NotNull] public static string CONTACT_TYPE { get { return RC.GetStr("CONTACT_TYPE"); } }
        [NotNull] public static string CONTACT_TYPE_CUSTOM { get { return RC.GetStr("CONTACT_TYPE_CUSTOM"); } }
        [NotNull] public static string CONTACT_XNET_ADDR { get { return RC.GetStr("CONTACT_XNET_ADDR"); } }
        [NotNull] public static string CONTACT_ZIP { get { return RC.GetStr("CONTACT_ZIP"); } }

        [NotNull]
        public static string CONTACT_SELECT_NEW([NotNull] object arg0)
        {
            return RC.GetStr("CONTACT_SELECT_NEW", arg0);
        }

        // Asked for by Ixrerio.Busi.Windows (221): the installed .NET Framework is newer than the newest one it knows.
        [NotNull]
        public static string FRAMEWORK_OR_LATER([NotNull] object arg0)
        {
            return RC.GetStr("FRAMEWORK_OR_LATER", arg0);
        }
    }
}
