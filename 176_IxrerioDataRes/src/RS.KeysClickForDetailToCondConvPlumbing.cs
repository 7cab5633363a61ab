/*
 * Exposes a block of named text entries as members of the static partial class RS. Each property
 * passes its own name, as a string literal, to RC.GetStr and returns that call's result. The few
 * methods do the same and also hand their arguments through. This part of the class holds no
 * fields and caches nothing, so every property read or method call goes back to RC.GetStr. Callers
 * write RS.NAME for fixed entries and RS.NAME(args) for entries that take values. The members are
 * laid out in key order, with an underscore sorting ahead of letters and digits ahead of letters,
 * so a new entry has a predictable place.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The NotNull attribute annotates the declared result as non-null. Nothing in this getter
        /// checks the value, so that promise rests entirely on what RC.GetStr returns.
        /// </summary>
        [NotNull]
        public static string CLICK_FOR_DETAIL
        {
            // The key is a hand-typed literal, not nameof(CLICK_FOR_DETAIL). Renaming the property
            // therefore leaves the key unchanged, and a typo in the literal still compiles. It
            // only shows up when RC.GetStr is asked for an entry under the wrong key.
            get { return RC.GetStr ("CLICK_FOR_DETAIL"); }
        } // CLICK_FOR_DETAIL;

        [NotNull]
        public static string CLIENT_INFO
        {
            // A getter with a body, rather than a stored field, means the string is fetched at the
            // moment of each read. Code that keeps the returned value in its own variable holds
            // that one result and sees no later change.
            get { return RC.GetStr ("CLIENT_INFO"); }
        } // CLIENT_INFO;

        /// <summary>
        /// The CLMDOC_ entries begin here. Keys that start with a digit come first because digits
        /// sort ahead of letters: CLMDOC_0_2_DAY precedes CLMDOC_AGT_DAILY.
        /// </summary>
        [NotNull]
        public static string CLMDOC_0_2_DAY
        {
            get { return RC.GetStr ("CLMDOC_0_2_DAY"); }
        } // CLMDOC_0_2_DAY;

        [NotNull]
        public static string CLMDOC_1_2_MO
        {
            // CLMDOC_1_2_MO and CLMDOC_2_4_WK are separate keys with separate lookups. Nothing
            // here ties one entry to another, so any grouping of them is up to the callers.
            get { return RC.GetStr ("CLMDOC_1_2_MO"); }
        } // CLMDOC_1_2_MO;

        [NotNull]
        public static string CLMDOC_2_4_WK
        {
            get { return RC.GetStr ("CLMDOC_2_4_WK"); }
        } // CLMDOC_2_4_WK;

        [NotNull]
        public static string CLMDOC_3_7_DAY
        {
            get { return RC.GetStr ("CLMDOC_3_7_DAY"); }
        } // CLMDOC_3_7_DAY;

        /// <summary>
        /// CLMDOC_3_MORE follows CLMDOC_3_7_DAY because, after the shared prefix CLMDOC_3_, the
        /// digit 7 sorts ahead of the letter M.
        /// </summary>
        [NotNull]
        public static string CLMDOC_3_MORE
        {
            get { return RC.GetStr ("CLMDOC_3_MORE"); }
        } // CLMDOC_3_MORE;

        [NotNull]
        public static string CLMDOC_AGT_DAILY
        {
            get { return RC.GetStr ("CLMDOC_AGT_DAILY"); }
        } // CLMDOC_AGT_DAILY;

        [NotNull]
        public static string CLMDOC_ALLUVIAL
        {
            get { return RC.GetStr ("CLMDOC_ALLUVIAL"); }
        } // CLMDOC_ALLUVIAL;

        [NotNull]
        public static string CLMDOC_APT
        {
            get { return RC.GetStr ("CLMDOC_APT"); }
        } // CLMDOC_APT;

        /// <summary>
        /// CLMDOC_BMT and the CLMDOC_BMT_ entries below it are each requested under their own full
        /// key. Reading CLMDOC_BMT does not read or combine any of the suffixed entries.
        /// </summary>
        [NotNull]
        public static string CLMDOC_BMT
        {
            get { return RC.GetStr ("CLMDOC_BMT"); }
        } // CLMDOC_BMT;

        [NotNull]
        public static string CLMDOC_BMT_BRK
        {
            get { return RC.GetStr ("CLMDOC_BMT_BRK"); }
        } // CLMDOC_BMT_BRK;

        [NotNull]
        public static string CLMDOC_BMT_FF
        {
            get { return RC.GetStr ("CLMDOC_BMT_FF"); }
        } // CLMDOC_BMT_FF;

        [NotNull]
        public static string CLMDOC_BMT_FIN
        {
            get { return RC.GetStr ("CLMDOC_BMT_FIN"); }
        } // CLMDOC_BMT_FIN;

        [NotNull]
        public static string CLMDOC_BMT_NONE
        {
            // CLMDOC_BMT_NONE and CLMDOC_NONE are different literals and so different lookups.
            // Editing the entry behind one leaves the text from the other as it was.
            get { return RC.GetStr ("CLMDOC_BMT_NONE"); }
        } // CLMDOC_BMT_NONE;

        [NotNull]
        public static string CLMDOC_BMT_UNFIN
        {
            get { return RC.GetStr ("CLMDOC_BMT_UNFIN"); }
        } // CLMDOC_BMT_UNFIN;

        [NotNull]
        public static string CLMDOC_CLOSED
        {
            get { return RC.GetStr ("CLMDOC_CLOSED"); }
        } // CLMDOC_CLOSED;

        [NotNull]
        public static string CLMDOC_CONDO
        {
            // CLMDOC_CONDO comes before CLMDOC_CONDO_ASSN and CLMDOC_CONDO_UNIT: a key that is a
            // prefix of another sorts ahead of it.
            get { return RC.GetStr ("CLMDOC_CONDO"); }
        } // CLMDOC_CONDO;

        [NotNull]
        public static string CLMDOC_CONDO_ASSN
        {
            get { return RC.GetStr ("CLMDOC_CONDO_ASSN"); }
        } // CLMDOC_CONDO_ASSN;

        [NotNull]
        public static string CLMDOC_CONDO_UNIT
        {
            get { return RC.GetStr ("CLMDOC_CONDO_UNIT"); }
        } // CLMDOC_CONDO_UNIT;

        [NotNull]
        public static string CLMDOC_CP
        {
            get { return RC.GetStr ("CLMDOC_CP"); }
        } // CLMDOC_CP;

        [NotNull]
        public static string CLMDOC_CRAWL_SPACE
        {
            get { return RC.GetStr ("CLMDOC_CRAWL_SPACE"); }
        } // CLMDOC_CRAWL_SPACE;

        [NotNull]
        public static string CLMDOC_DAMAGED
        {
            get { return RC.GetStr ("CLMDOC_DAMAGED"); }
        } // CLMDOC_DAMAGED;

        [NotNull]
        public static string CLMDOC_DAYS
        {
            // CLMDOC_DAYS and CLMDOC_MONTHS are plain properties with no count argument. Any
            // number shown beside them has to be put together by the caller, not by these getters.
            get { return RC.GetStr ("CLMDOC_DAYS"); }
        } // CLMDOC_DAYS;

        [NotNull]
        public static string CLMDOC_DUP
        {
            get { return RC.GetStr ("CLMDOC_DUP"); }
        } // CLMDOC_DUP;

        [NotNull]
        public static string CLMDOC_DWELL
        {
            get { return RC.GetStr ("CLMDOC_DWELL"); }
        } // CLMDOC_DWELL;

        [NotNull]
        public static string CLMDOC_EMERGENCY
        {
            get { return RC.GetStr ("CLMDOC_EMERGENCY"); }
        } // CLMDOC_EMERGENCY;

        [NotNull]
        public static string CLMDOC_EROSION
        {
            get { return RC.GetStr ("CLMDOC_EROSION"); }
        } // CLMDOC_EROSION;

        [NotNull]
        public static string CLMDOC_EXCELLENT
        {
            get { return RC.GetStr ("CLMDOC_EXCELLENT"); }
        } // CLMDOC_EXCELLENT;

        [NotNull]
        public static string CLMDOC_FAIR
        {
            get { return RC.GetStr ("CLMDOC_FAIR"); }
        } // CLMDOC_FAIR;

        [NotNull]
        public static string CLMDOC_FAM
        {
            get { return RC.GetStr ("CLMDOC_FAM"); }
        } // CLMDOC_FAM;

        [NotNull]
        public static string CLMDOC_FF
        {
            // CLMDOC_FF and CLMDOC_FF_UP are distinct keys. CLMDOC_FR follows FF_UP because its
            // second letter, R, sorts after F.
            get { return RC.GetStr ("CLMDOC_FF"); }
        } // CLMDOC_FF;

        [NotNull]
        public static string CLMDOC_FF_UP
        {
            get { return RC.GetStr ("CLMDOC_FF_UP"); }
        } // CLMDOC_FF_UP;

        [NotNull]
        public static string CLMDOC_FR
        {
            get { return RC.GetStr ("CLMDOC_FR"); }
        } // CLMDOC_FR;

        [NotNull]
        public static string CLMDOC_GEN_PROP
        {
            get { return RC.GetStr ("CLMDOC_GEN_PROP"); }
        } // CLMDOC_GEN_PROP;

        [NotNull]
        public static string CLMDOC_GOOD
        {
            get { return RC.GetStr ("CLMDOC_GOOD"); }
        } // CLMDOC_GOOD;

        [NotNull]
        public static string CLMDOC_HHOLD
        {
            get { return RC.GetStr ("CLMDOC_HHOLD"); }
        } // CLMDOC_HHOLD;

        [NotNull]
        public static string CLMDOC_IMPR
        {
            get { return RC.GetStr ("CLMDOC_IMPR"); }
        } // CLMDOC_IMPR;

        [NotNull]
        public static string CLMDOC_IMPR_PROG
        {
            get { return RC.GetStr ("CLMDOC_IMPR_PROG"); }
        } // CLMDOC_IMPR_PROG;

        [NotNull]
        public static string CLMDOC_INIT_INSP
        {
            get { return RC.GetStr ("CLMDOC_INIT_INSP"); }
        } // CLMDOC_INIT_INSP;

        [NotNull]
        public static string CLMDOC_INS
        {
            // In this ordering an underscore sorts ahead of letters. So CLMDOC_INS_NO_CLM and
            // CLMDOC_INS_POL come before CLMDOC_INSPECTED, even though plain character-code order
            // would put the underscore after the letter P.
            get { return RC.GetStr ("CLMDOC_INS"); }
        } // CLMDOC_INS;

        [NotNull]
        public static string CLMDOC_INS_NO_CLM
        {
            get { return RC.GetStr ("CLMDOC_INS_NO_CLM"); }
        } // CLMDOC_INS_NO_CLM;

        [NotNull]
        public static string CLMDOC_INS_POL
        {
            get { return RC.GetStr ("CLMDOC_INS_POL"); }
        } // CLMDOC_INS_POL;

        [NotNull]
        public static string CLMDOC_INSPECTED
        {
            // CLMDOC_INSPECTED is placed after every CLMDOC_INS_ key for that reason. A new
            // CLMDOC_INS_ key belongs above this line, not below it.
            get { return RC.GetStr ("CLMDOC_INSPECTED"); }
        } // CLMDOC_INSPECTED;

        [NotNull]
        public static string CLMDOC_LA
        {
            get { return RC.GetStr ("CLMDOC_LA"); }
        } // CLMDOC_LA;

        [NotNull]
        public static string CLMDOC_LEAKS
        {
            get { return RC.GetStr ("CLMDOC_LEAKS"); }
        } // CLMDOC_LEAKS;

        [NotNull]
        public static string CLMDOC_MAN_HSNG
        {
            get { return RC.GetStr ("CLMDOC_MAN_HSNG"); }
        } // CLMDOC_MAN_HSNG;

        [NotNull]
        public static string CLMDOC_MISSING
        {
            get { return RC.GetStr ("CLMDOC_MISSING"); }
        } // CLMDOC_MISSING;

        [NotNull]
        public static string CLMDOC_MOBILE
        {
            get { return RC.GetStr ("CLMDOC_MOBILE"); }
        } // CLMDOC_MOBILE;

        [NotNull]
        public static string CLMDOC_MONTHS
        {
            get { return RC.GetStr ("CLMDOC_MONTHS"); }
        } // CLMDOC_MONTHS;

        [NotNull]
        public static string CLMDOC_MORE_2_MO
        {
            get { return RC.GetStr ("CLMDOC_MORE_2_MO"); }
        } // CLMDOC_MORE_2_MO;

        [NotNull]
        public static string CLMDOC_MUD
        {
            get { return RC.GetStr ("CLMDOC_MUD"); }
        } // CLMDOC_MUD;

        [NotNull]
        public static string CLMDOC_MULT_FAM
        {
            get { return RC.GetStr ("CLMDOC_MULT_FAM"); }
        } // CLMDOC_MULT_FAM;

        [NotNull]
        public static string CLMDOC_N
        {
            // CLMDOC_N and CLMDOC_NO, like CLMDOC_Y and CLMDOC_YES further down, are separate
            // keys, and each goes to RC.GetStr on its own. Swapping which property a caller reads
            // changes which entry is fetched.
            get { return RC.GetStr ("CLMDOC_N"); }
        } // CLMDOC_N;

        [NotNull]
        public static string CLMDOC_NA
        {
            // CLMDOC_NA and CLMDOC_NOT_APP are also two separate lookups. This file does not make
            // either one stand in for the other.
            get { return RC.GetStr ("CLMDOC_NA"); }
        } // CLMDOC_NA;

        [NotNull]
        public static string CLMDOC_NEW_BLDG
        {
            get { return RC.GetStr ("CLMDOC_NEW_BLDG"); }
        } // CLMDOC_NEW_BLDG;

        [NotNull]
        public static string CLMDOC_NFIP
        {
            get { return RC.GetStr ("CLMDOC_NFIP"); }
        } // CLMDOC_NFIP;

        [NotNull]
        public static string CLMDOC_NO
        {
            get { return RC.GetStr ("CLMDOC_NO"); }
        } // CLMDOC_NO;

        [NotNull]
        public static string CLMDOC_NON_RES
        {
            get { return RC.GetStr ("CLMDOC_NON_RES"); }
        } // CLMDOC_NON_RES;

        [NotNull]
        public static string CLMDOC_NONE
        {
            // CLMDOC_NONE sorts after CLMDOC_NON_RES because, once the shared NON is passed, the
            // underscore comes ahead of E.
            get { return RC.GetStr ("CLMDOC_NONE"); }
        } // CLMDOC_NONE;

        [NotNull]
        public static string CLMDOC_NOT_APP
        {
            get { return RC.GetStr ("CLMDOC_NOT_APP"); }
        } // CLMDOC_NOT_APP;

        [NotNull]
        public static string CLMDOC_NOT_HHOLD
        {
            get { return RC.GetStr ("CLMDOC_NOT_HHOLD"); }
        } // CLMDOC_NOT_HHOLD;

        [NotNull]
        public static string CLMDOC_NOT_INS
        {
            get { return RC.GetStr ("CLMDOC_NOT_INS"); }
        } // CLMDOC_NOT_INS;

        [NotNull]
        public static string CLMDOC_OTHER
        {
            get { return RC.GetStr ("CLMDOC_OTHER"); }
        } // CLMDOC_OTHER;

        [NotNull]
        public static string CLMDOC_OTHER_RES
        {
            get { return RC.GetStr ("CLMDOC_OTHER_RES"); }
        } // CLMDOC_OTHER_RES;

        [NotNull]
        public static string CLMDOC_OWN
        {
            get { return RC.GetStr ("CLMDOC_OWN"); }
        } // CLMDOC_OWN;

        [NotNull]
        public static string CLMDOC_PAID
        {
            get { return RC.GetStr ("CLMDOC_PAID"); }
        } // CLMDOC_PAID;

        [NotNull]
        public static string CLMDOC_PONDING
        {
            get { return RC.GetStr ("CLMDOC_PONDING"); }
        } // CLMDOC_PONDING;

        [NotNull]
        public static string CLMDOC_POOR
        {
            get { return RC.GetStr ("CLMDOC_POOR"); }
        } // CLMDOC_POOR;

        [NotNull]
        public static string CLMDOC_PRNC
        {
            get { return RC.GetStr ("CLMDOC_PRNC"); }
        } // CLMDOC_PRNC;

        [NotNull]
        public static string CLMDOC_PUD
        {
            get { return RC.GetStr ("CLMDOC_PUD"); }
        } // CLMDOC_PUD;

        [NotNull]
        public static string CLMDOC_RAIN_FALL
        {
            // CLMDOC_RAIN_FALL and CLMDOC_RAINFALL differ only by the underscore, and both are
            // requested from RC.GetStr under their own literal. Merging them into one property
            // would change which entry some callers receive.
            get { return RC.GetStr ("CLMDOC_RAIN_FALL"); }
        } // CLMDOC_RAIN_FALL;

        [NotNull]
        public static string CLMDOC_RAINFALL
        {
            // By the same underscore rule, CLMDOC_RAINFALL is placed after CLMDOC_RAIN_FALL.
            get { return RC.GetStr ("CLMDOC_RAINFALL"); }
        } // CLMDOC_RAINFALL;

        [NotNull]
        public static string CLMDOC_RCBAP
        {
            get { return RC.GetStr ("CLMDOC_RCBAP"); }
        } // CLMDOC_RCBAP;

        [NotNull]
        public static string CLMDOC_RECON
        {
            get { return RC.GetStr ("CLMDOC_RECON"); }
        } // CLMDOC_RECON;

        [NotNull]
        public static string CLMDOC_REG
        {
            get { return RC.GetStr ("CLMDOC_REG"); }
        } // CLMDOC_REG;

        [NotNull]
        public static string CLMDOC_REPAIR
        {
            get { return RC.GetStr ("CLMDOC_REPAIR"); }
        } // CLMDOC_REPAIR;

        [NotNull]
        public static string CLMDOC_ROUT_INSP
        {
            get { return RC.GetStr ("CLMDOC_ROUT_INSP"); }
        } // CLMDOC_ROUT_INSP;

        [NotNull]
        public static string CLMDOC_SCHED
        {
            get { return RC.GetStr ("CLMDOC_SCHED"); }
        } // CLMDOC_SCHED;

        [NotNull]
        public static string CLMDOC_SEAS
        {
            get { return RC.GetStr ("CLMDOC_SEAS"); }
        } // CLMDOC_SEAS;

        [NotNull]
        public static string CLMDOC_SF_UP
        {
            get { return RC.GetStr ("CLMDOC_SF_UP"); }
        } // CLMDOC_SF_UP;

        [NotNull]
        public static string CLMDOC_SLAB
        {
            get { return RC.GetStr ("CLMDOC_SLAB"); }
        } // CLMDOC_SLAB;

        [NotNull]
        public static string CLMDOC_SNG_FAM
        {
            get { return RC.GetStr ("CLMDOC_SNG_FAM"); }
        } // CLMDOC_SNG_FAM;

        [NotNull]
        public static string CLMDOC_ST_GOV
        {
            // CLMDOC_ST_GOV precedes CLMDOC_STRM_RIVER, again because the underscore after ST
            // sorts ahead of R.
            get { return RC.GetStr ("CLMDOC_ST_GOV"); }
        } // CLMDOC_ST_GOV;

        [NotNull]
        public static string CLMDOC_STRM_RIVER
        {
            get { return RC.GetStr ("CLMDOC_STRM_RIVER"); }
        } // CLMDOC_STRM_RIVER;

        [NotNull]
        public static string CLMDOC_TE
        {
            get { return RC.GetStr ("CLMDOC_TE"); }
        } // CLMDOC_TE;

        [NotNull]
        public static string CLMDOC_TENANT
        {
            get { return RC.GetStr ("CLMDOC_TENANT"); }
        } // CLMDOC_TENANT;

        [NotNull]
        public static string CLMDOC_TIDAL_WATER
        {
            get { return RC.GetStr ("CLMDOC_TIDAL_WATER"); }
        } // CLMDOC_TIDAL_WATER;

        [NotNull]
        public static string CLMDOC_UNOCC
        {
            get { return RC.GetStr ("CLMDOC_UNOCC"); }
        } // CLMDOC_UNOCC;

        [NotNull]
        public static string CLMDOC_UNSET
        {
            // CLMDOC_UNSET is read like any other entry. This getter gives it no special handling
            // and returns whatever RC.GetStr gives for that key.
            get { return RC.GetStr ("CLMDOC_UNSET"); }
        } // CLMDOC_UNSET;

        [NotNull]
        public static string CLMDOC_V_GOOD
        {
            get { return RC.GetStr ("CLMDOC_V_GOOD"); }
        } // CLMDOC_V_GOOD;

        [NotNull]
        public static string CLMDOC_VELOCITY
        {
            get { return RC.GetStr ("CLMDOC_VELOCITY"); }
        } // CLMDOC_VELOCITY;

        [NotNull]
        public static string CLMDOC_WAVE
        {
            get { return RC.GetStr ("CLMDOC_WAVE"); }
        } // CLMDOC_WAVE;

        [NotNull]
        public static string CLMDOC_Y
        {
            // CLMDOC_Y sorts ahead of CLMDOC_YES, which sorts ahead of CLMDOC_YES_CAUSE. Each is a
            // prefix of the next, so the shorter key comes first.
            get { return RC.GetStr ("CLMDOC_Y"); }
        } // CLMDOC_Y;

        [NotNull]
        public static string CLMDOC_YES
        {
            get { return RC.GetStr ("CLMDOC_YES"); }
        } // CLMDOC_YES;

        [NotNull]
        public static string CLMDOC_YES_CAUSE
        {
            // CLMDOC_YES_CAUSE is the last CLMDOC_ entry. The CLO keys follow because, at the
            // third letter, M sorts ahead of O.
            get { return RC.GetStr ("CLMDOC_YES_CAUSE"); }
        } // CLMDOC_YES_CAUSE;

        [NotNull]
        public static string CLOSE
        {
            get { return RC.GetStr ("CLOSE"); }
        } // CLOSE;

        [NotNull]
        public static string CLOSE_ALL
        {
            // CLOSE_ALL comes after CLOSE and before CLOSE_PROJECT_TO_EDIT_ACTIVITY because A
            // sorts ahead of P after the shared CLOSE_.
            get { return RC.GetStr ("CLOSE_ALL"); }
        } // CLOSE_ALL;

        [NotNull]
        public static string CLOSE_PROJECT_TO_EDIT_ACTIVITY
        {
            get { return RC.GetStr ("CLOSE_PROJECT_TO_EDIT_ACTIVITY"); }
        } // CLOSE_PROJECT_TO_EDIT_ACTIVITY;

        [NotNull]
        public static string CLOUD_CONFLICT_CHOOSE_RESOLUTION
        {
            get { return RC.GetStr ("CLOUD_CONFLICT_CHOOSE_RESOLUTION"); }
        } // CLOUD_CONFLICT_CHOOSE_RESOLUTION;

        /// <summary>
        /// This is the first entry that takes values, so it is a method, not a property: a C#
        /// property getter cannot accept arguments. Callers must write CMB_TAX_DESC_AND_PCT(a, b).
        /// The NotNull marks on the parameters are annotations only, and this body does not check
        /// them.
        /// </summary>
        [NotNull]
        public static string CMB_TAX_DESC_AND_PCT([NotNull] object arg0, [NotNull] object arg1)
        {
            // The key goes first, followed by arg0 and then arg1 in that order. Swapping the two
            // arguments at a call site changes what RC.GetStr receives in each position, and the
            // compiler cannot catch it, because both parameters are typed object.
            return RC.GetStr("CMB_TAX_DESC_AND_PCT", arg0, arg1);
        } // CMB_TAX_DESC_AND_PCT;

        [NotNull]
        public static string CMP_DLG_SL_ACT
        {
            // The CMP_DLG_SL_ entries come after CMB_TAX_DESC_AND_PCT because, after CM, B sorts
            // ahead of P.
            get { return RC.GetStr ("CMP_DLG_SL_ACT"); }
        } // CMP_DLG_SL_ACT;

        [NotNull]
        public static string CMP_DLG_SL_CAT
        {
            get { return RC.GetStr ("CMP_DLG_SL_CAT"); }
        } // CMP_DLG_SL_CAT;

        [NotNull]
        public static string CMP_DLG_SL_DESC
        {
            get { return RC.GetStr ("CMP_DLG_SL_DESC"); }
        } // CMP_DLG_SL_DESC;

        [NotNull]
        public static string CMP_DLG_SL_QTY
        {
            get { return RC.GetStr ("CMP_DLG_SL_QTY"); }
        } // CMP_DLG_SL_QTY;

        [NotNull]
        public static string CMP_DLG_SL_SEL
        {
            get { return RC.GetStr ("CMP_DLG_SL_SEL"); }
        } // CMP_DLG_SL_SEL;

        [NotNull]
        public static string CODE
        {
            get { return RC.GetStr ("CODE"); }
        } // CODE;

        [NotNull]
        public static string CODE_COLUMN
        {
            get { return RC.GetStr ("CODE_COLUMN"); }
        } // CODE_COLUMN;

        [NotNull]
        public static string CODE_EXISTS_MSG
        {
            // CODE_EXISTS_MSG and CODE_REQUIRED_MSG only return their entries. Deciding when a
            // code exists or is missing is left entirely to the code that calls them.
            get { return RC.GetStr ("CODE_EXISTS_MSG"); }
        } // CODE_EXISTS_MSG;

        [NotNull]
        public static string CODE_REQUIRED_MSG
        {
            get { return RC.GetStr ("CODE_REQUIRED_MSG"); }
        } // CODE_REQUIRED_MSG;

        [NotNull]
        public static string CODE_UPGRADE_NOTE_NO_ASSOCIATIONS
        {
            // The two CODE_UPGRADE_NOTE_ properties without arguments sit before the two methods
            // that take one. N sorts ahead of P and W, and PWI_NO sorts ahead of PWI_W.
            get { return RC.GetStr ("CODE_UPGRADE_NOTE_NO_ASSOCIATIONS"); }
        } // CODE_UPGRADE_NOTE_NO_ASSOCIATIONS;

        [NotNull]
        public static string CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS
        {
            get { return RC.GetStr ("CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS"); }
        } // CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;

        [NotNull]
        public static string CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS([NotNull] object arg0)
        {
            // This method passes the key and then its single argument, arg0. An argument of any
            // type is accepted as object, so a caller can pass a number or a string alike.
            return RC.GetStr("CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS", arg0);
        } // CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS;

        [NotNull]
        public static string CODE_UPGRADE_NOTE_W_ASSOCIATIONS([NotNull] object arg0)
        {
            // CODE_UPGRADE_NOTE_W_ASSOCIATIONS differs from the PWI form above only in its key.
            // Both hand one argument through in the same way.
            return RC.GetStr("CODE_UPGRADE_NOTE_W_ASSOCIATIONS", arg0);
        } // CODE_UPGRADE_NOTE_W_ASSOCIATIONS;

        [NotNull]
        public static string COINSURANCE
        {
            get { return RC.GetStr ("COINSURANCE"); }
        } // COINSURANCE;

        [NotNull]
        public static string COL_ESTIMATE
        {
            get { return RC.GetStr ("COL_ESTIMATE"); }
        } // COL_ESTIMATE;

        [NotNull]
        public static string COL_SERVER
        {
            // COL_ESTIMATE and COL_SERVER come ahead of the COLLAB_ keys because the underscore
            // after COL sorts ahead of L.
            get { return RC.GetStr ("COL_SERVER"); }
        } // COL_SERVER;

        [NotNull]
        public static string COLLAB_ADD_INFO_IMPORT_ERROR_STR
        {
            // The COLLAB_ keys, with an underscore after COLLAB, all come before COLLABORATE_ and
            // COLLABORATION_ for the same underscore-first reason.
            get { return RC.GetStr ("COLLAB_ADD_INFO_IMPORT_ERROR_STR"); }
        } // COLLAB_ADD_INFO_IMPORT_ERROR_STR;

        [NotNull]
        public static string COLLAB_ADDED_IMAGES
        {
            get { return RC.GetStr ("COLLAB_ADDED_IMAGES"); }
        } // COLLAB_ADDED_IMAGES;

        [NotNull]
        public static string COLLAB_ADDITIONAL_INFO_TITLE
        {
            get { return RC.GetStr ("COLLAB_ADDITIONAL_INFO_TITLE"); }
        } // COLLAB_ADDITIONAL_INFO_TITLE;

        [NotNull]
        public static string COLLAB_COST_TO_REPLACE_EACH
        {
            get { return RC.GetStr ("COLLAB_COST_TO_REPLACE_EACH"); }
        } // COLLAB_COST_TO_REPLACE_EACH;

        [NotNull]
        public static string COLLAB_ORIGINAL_INFO
        {
            get { return RC.GetStr ("COLLAB_ORIGINAL_INFO"); }
        } // COLLAB_ORIGINAL_INFO;

        [NotNull]
        public static string COLLAB_RECEIPTS_IMPORT_ERROR_STR
        {
            get { return RC.GetStr ("COLLAB_RECEIPTS_IMPORT_ERROR_STR"); }
        } // COLLAB_RECEIPTS_IMPORT_ERROR_STR;

        [NotNull]
        public static string COLLAB_RECEIPTS_TITLE
        {
            get { return RC.GetStr ("COLLAB_RECEIPTS_TITLE"); }
        } // COLLAB_RECEIPTS_TITLE;

        [NotNull]
        public static string COLLAB_UPDATED_INFO
        {
            get { return RC.GetStr ("COLLAB_UPDATED_INFO"); }
        } // COLLAB_UPDATED_INFO;

        [NotNull]
        public static string COLLABORATE_ASSIGNMENT_REQUEST
        {
            get { return RC.GetStr ("COLLABORATE_ASSIGNMENT_REQUEST"); }
        } // COLLABORATE_ASSIGNMENT_REQUEST;

        [NotNull]
        public static string COLLABORATE_W_XACTINFO
        {
            get { return RC.GetStr ("COLLABORATE_W_XACTINFO"); }
        } // COLLABORATE_W_XACTINFO;

        [NotNull]
        public static string COLLABORATION_IMPORT_BUSINESS_USE
        {
            get { return RC.GetStr ("COLLABORATION_IMPORT_BUSINESS_USE"); }
        } // COLLABORATION_IMPORT_BUSINESS_USE;

        [NotNull]
        public static string COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE([NotNull] object arg0, [NotNull] object arg1)
        {
            // As with CMB_TAX_DESC_AND_PCT, the two values are forwarded after the key in the
            // order arg0, arg1. Callers must keep that order.
            return RC.GetStr("COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE", arg0, arg1);
        } // COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE;

        [NotNull]
        public static string COLLABORATION_IMPORT_ORIGINAL_COST
        {
            get { return RC.GetStr ("COLLABORATION_IMPORT_ORIGINAL_COST"); }
        } // COLLABORATION_IMPORT_ORIGINAL_COST;

        [NotNull]
        public static string COLLABORATION_IMPORT_PURCHASE_METHOD
        {
            get { return RC.GetStr ("COLLABORATION_IMPORT_PURCHASE_METHOD"); }
        } // COLLABORATION_IMPORT_PURCHASE_METHOD;

        [NotNull]
        public static string COLLABORATION_IMPORT_PURCHASED_FROM
        {
            get { return RC.GetStr ("COLLABORATION_IMPORT_PURCHASED_FROM"); }
        } // COLLABORATION_IMPORT_PURCHASED_FROM;

        [NotNull]
        public static string COLLABORATION_IMPORT_REPLACEMENT_SOURCE
        {
            get { return RC.GetStr ("COLLABORATION_IMPORT_REPLACEMENT_SOURCE"); }
        } // COLLABORATION_IMPORT_REPLACEMENT_SOURCE;

        [NotNull]
        public static string COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS
        {
            get { return RC.GetStr ("COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS"); }
        } // COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS;

        [NotNull]
        public static string COMBINED_RESULTS
        {
            // COMBINED_RESULTS follows the COLLABORATION_ block because, after COM, B sorts ahead
            // of the second L of COLL.
            get { return RC.GetStr ("COMBINED_RESULTS"); }
        } // COMBINED_RESULTS;

        [NotNull]
        public static string COMMENTS
        {
            get { return RC.GetStr ("COMMENTS"); }
        } // COMMENTS;

        [NotNull]
        public static string COMMERCIAL
        {
            get { return RC.GetStr ("COMMERCIAL"); }
        } // COMMERCIAL;

        [NotNull]
        public static string COMPANY_HEADER
        {
            get { return RC.GetStr ("COMPANY_HEADER"); }
        } // COMPANY_HEADER;

        [NotNull]
        public static string COMPANY_HEADER_AND_OR_CLAIM_REP_HAS_NOT_BEEN_SELECTED_FOR_THIS_ESTIMATE
        {
            // A long key like this must be typed out in full inside the literal. A single wrong
            // character yields a different key, and no compile-time check ties it to the property
            // name.
            get { return RC.GetStr ("COMPANY_HEADER_AND_OR_CLAIM_REP_HAS_NOT_BEEN_SELECTED_FOR_THIS_ESTIMATE"); }
        } // COMPANY_HEADER_AND_OR_CLAIM_REP_HAS_NOT_BEEN_SELECTED_FOR_THIS_ESTIMATE;

        [NotNull]
        public static string COMPANY_LOGO
        {
            get { return RC.GetStr ("COMPANY_LOGO"); }
        } // COMPANY_LOGO;

        [NotNull]
        public static string COMPANY_NOT_REGISTERED
        {
            get { return RC.GetStr ("COMPANY_NOT_REGISTERED"); }
        } // COMPANY_NOT_REGISTERED;

        [NotNull]
        public static string COMPARE_FEATURES_FOR_SELECTED_ITEMS
        {
            get { return RC.GetStr ("COMPARE_FEATURES_FOR_SELECTED_ITEMS"); }
        } // COMPARE_FEATURES_FOR_SELECTED_ITEMS;

        [NotNull]
        public static string COMPARING_DIRECTORY([NotNull] object arg0)
        {
            // COMPARING_DIRECTORY takes one value and hands it to RC.GetStr after the key. It
            // sorts after COMPARE_FEATURES_FOR_SELECTED_ITEMS because, after COMPAR, E sorts ahead
            // of I.
            return RC.GetStr("COMPARING_DIRECTORY", arg0);
        } // COMPARING_DIRECTORY;

        [NotNull]
        public static string COMPLETE_ESTIMATE_ATTACHING_AERIAL_SKETCH_REPORT
        {
            // The COMPLETE_ESTIMATE_ keys are ordered by their text, not by when callers use them.
            // Their position in this file says nothing about the order in which they are read.
            get { return RC.GetStr ("COMPLETE_ESTIMATE_ATTACHING_AERIAL_SKETCH_REPORT"); }
        } // COMPLETE_ESTIMATE_ATTACHING_AERIAL_SKETCH_REPORT;

        [NotNull]
        public static string COMPLETE_ESTIMATE_CHECKING_FLOORING_REQUEST_FORMS
        {
            get { return RC.GetStr ("COMPLETE_ESTIMATE_CHECKING_FLOORING_REQUEST_FORMS"); }
        } // COMPLETE_ESTIMATE_CHECKING_FLOORING_REQUEST_FORMS;

        [NotNull]
        public static string COMPLETE_ESTIMATE_CHECKING_PREREQUISITES
        {
            get { return RC.GetStr ("COMPLETE_ESTIMATE_CHECKING_PREREQUISITES"); }
        } // COMPLETE_ESTIMATE_CHECKING_PREREQUISITES;

        [NotNull]
        public static string COMPLETE_ESTIMATE_PACKAGING_ESTIMATE
        {
            get { return RC.GetStr ("COMPLETE_ESTIMATE_PACKAGING_ESTIMATE"); }
        } // COMPLETE_ESTIMATE_PACKAGING_ESTIMATE;

        [NotNull]
        public static string COMPLETE_ESTIMATE_PROCESSING_ACV_PAYMENT_DATA
        {
            get { return RC.GetStr ("COMPLETE_ESTIMATE_PROCESSING_ACV_PAYMENT_DATA"); }
        } // COMPLETE_ESTIMATE_PROCESSING_ACV_PAYMENT_DATA;

        [NotNull]
        public static string COMPLETE_ESTIMATE_PROCESSING_PREPAY_DATA
        {
            get { return RC.GetStr ("COMPLETE_ESTIMATE_PROCESSING_PREPAY_DATA"); }
        } // COMPLETE_ESTIMATE_PROCESSING_PREPAY_DATA;

        [NotNull]
        public static string COMPLETE_ESTIMATE_SAVING_SKETCH_INFORMATION
        {
            // Like every entry here, COMPLETE_ESTIMATE_SAVING_SKETCH_INFORMATION only fetches
            // text. It saves nothing and starts no work itself.
            get { return RC.GetStr ("COMPLETE_ESTIMATE_SAVING_SKETCH_INFORMATION"); }
        } // COMPLETE_ESTIMATE_SAVING_SKETCH_INFORMATION;

        [NotNull]
        public static string COMPLETE_ESTIMATE_UPDATING_PAYMENT_TRACKER
        {
            get { return RC.GetStr ("COMPLETE_ESTIMATE_UPDATING_PAYMENT_TRACKER"); }
        } // COMPLETE_ESTIMATE_UPDATING_PAYMENT_TRACKER;

        [NotNull]
        public static string COMPLETE_NO_ELIPSIS
        {
            // The key literal matches the property name character for character. Changing the
            // spelling of one without the other makes the property ask RC.GetStr for a different
            // key.
            get { return RC.GetStr ("COMPLETE_NO_ELIPSIS"); }
        } // COMPLETE_NO_ELIPSIS;

        [NotNull]
        public static string COMPLETED_ESTIMATE_REQUEST
        {
            // The COMPLETED_ keys come after COMPLETE_NO_ELIPSIS because, after COMPLETE, the
            // underscore sorts ahead of D.
            get { return RC.GetStr ("COMPLETED_ESTIMATE_REQUEST"); }
        } // COMPLETED_ESTIMATE_REQUEST;

        [NotNull]
        public static string COMPLETED_QR_ESTIMATE_REQUEST
        {
            get { return RC.GetStr ("COMPLETED_QR_ESTIMATE_REQUEST"); }
        } // COMPLETED_QR_ESTIMATE_REQUEST;

        [NotNull]
        public static string COMPLETED_VALUATION_REQUEST
        {
            get { return RC.GetStr ("COMPLETED_VALUATION_REQUEST"); }
        } // COMPLETED_VALUATION_REQUEST;

        [NotNull]
        public static string COMPONENTS_LIST
        {
            get { return RC.GetStr ("COMPONENTS_LIST"); }
        } // COMPONENTS_LIST;

        [NotNull]
        public static string COMPOSITION
        {
            get { return RC.GetStr ("COMPOSITION"); }
        } // COMPOSITION;

        [NotNull]
        public static string COMPOSITION_CAPS_FIRST
        {
            // COMPOSITION_CAPS_FIRST and COMPOSITION are two separate entries. Nothing here
            // derives one from the other by changing letter case.
            get { return RC.GetStr ("COMPOSITION_CAPS_FIRST"); }
        } // COMPOSITION_CAPS_FIRST;

        [NotNull]
        public static string CONCRETE
        {
            get { return RC.GetStr ("CONCRETE"); }
        } // CONCRETE;

        [NotNull]
        public static string CONCRETE_BLOCK
        {
            get { return RC.GetStr ("CONCRETE_BLOCK"); }
        } // CONCRETE_BLOCK;

        [NotNull]
        public static string CONCRETE_SLAB
        {
            // CONCRETE, CONCRETE_BLOCK and CONCRETE_SLAB follow the prefix-first rule: the bare
            // key comes first, then its suffixed forms in letter order.
            get { return RC.GetStr ("CONCRETE_SLAB"); }
        } // CONCRETE_SLAB;

        [NotNull]
        public static string COND_CONV_ACC
        {
            // The COND_CONV_ block comes after CONCRETE_SLAB because, after CON, C sorts ahead of
            // D.
            get { return RC.GetStr ("COND_CONV_ACC"); }
        } // COND_CONV_ACC;

        [NotNull]
        public static string COND_CONV_APPL
        {
            get { return RC.GetStr ("COND_CONV_APPL"); }
        } // COND_CONV_APPL;

        [NotNull]
        public static string COND_CONV_ELEC
        {
            get { return RC.GetStr ("COND_CONV_ELEC"); }
        } // COND_CONV_ELEC;

        [NotNull]
        public static string COND_CONV_HVAC
        {
            get { return RC.GetStr ("COND_CONV_HVAC"); }
        } // COND_CONV_HVAC;

        [NotNull]
        public static string COND_CONV_PHOTOS
        {
            get { return RC.GetStr ("COND_CONV_PHOTOS"); }
        } // COND_CONV_PHOTOS;

        [NotNull]
        public static string COND_CONV_PLUMBING
        {
            // COND_CONV_PLUMBING is the last member in this part of RS. A new key that sorts after
            // it goes below this property, while a key that sorts earlier goes at its place in the
            // order above.
            get { return RC.GetStr ("COND_CONV_PLUMBING"); }
        } // COND_CONV_PLUMBING;


    } // RS
} // Ixrerio.Data.Res
