/*
 * Exposes a block of string entries on the static partial class RS, where every member passes a
 * string literal matching its own name as the key to RC.GetStr and returns that call's result
 * unchanged. Entries that need no values are get-only properties calling RC.GetStr with the key
 * alone. Entries that take values are methods that copy their parameters, in order, into a fresh
 * object array sent along with the key. Nothing here keeps state or caches a result, so members
 * can be called in any order and each access makes a new call.
 */
using Core.Sys;
using Ixrerio.Data.Res;
namespace Ixrerio.Data.Res {
                       public static partial class RS {
                        /// <summary>
                        /// Takes one value and places it as the only element, index 0, of a new
                        /// one-slot object array built inline on every call; the array never leaves
                        /// this expression, so no caller can hold or change it.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_NO_MODIFY_PRIV ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_EXT_NO_MODIFY_PRIV", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// Keyless entries are get-only properties, and the getter runs RC.GetStr
                        /// on every read with no stored copy, so code that needs the text several
                        /// times in one place can read it once into a local.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_NO_PL_SELECTED  {  get {
                return RC.GetStr("PL_UI_EXT_NO_PL_SELECTED");
            }}
                
                        /// <summary>
                        /// The key is a separate string literal, not derived from the member name,
                        /// so renaming this property in code leaves the key passed to RC.GetStr
                        /// unchanged unless the literal is edited too.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_NO_UPLOAD_PRIV  {  get {
                return RC.GetStr("PL_UI_EXT_NO_UPLOAD_PRIV");
            }}
                
                        /// <summary>
                        /// Same one-argument shape as PL_UI_EXT_NO_MODIFY_PRIV, differing only in
                        /// its key literal; the [NotNull] marks are annotations only, and nothing
                        /// in the body checks arg0, so a null would still go into the array and on
                        /// to RC.GetStr.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_NO_VIEW_PRIV ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_EXT_NO_VIEW_PRIV", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// PL_UI_EXT_NON_O_P, PL_UI_EXT_O_P and PL_UI_EXT_OP below are three
                        /// distinct keys with close spellings; each property passes its own exact
                        /// literal, so they are not interchangeable.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_NON_O_P  {  get {
                return RC.GetStr("PL_UI_EXT_NON_O_P");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_O_P  {  get {
                return RC.GetStr("PL_UI_EXT_O_P");
            }}
                
                        /// <summary>
                        /// Keyless: the property has no parameters, so any value that belongs in
                        /// the text must come from RC.GetStr's handling of the key alone.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_ONLY_1_PL_ALLOWED  {  get {
                return RC.GetStr("PL_UI_EXT_ONLY_1_PL_ALLOWED");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_OP  {  get {
                return RC.GetStr("PL_UI_EXT_OP");
            }}
                
                        /// <summary>
                        /// The parameter is typed object, so any value can be passed; a value type
                        /// such as an int is boxed when it is stored at index 0 of the array.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_PL_BEING_MODIFIED ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_EXT_PL_BEING_MODIFIED", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// One value, passed as element 0 of a new array; call sites must supply
                        /// exactly this one argument, since the method has no overload taking more
                        /// or fewer.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_PL_EXISTS_OVERWRITE ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_EXT_PL_EXISTS_OVERWRITE", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// Single-argument entry of the same form; the key literal here must stay
                        /// identical to the one RC.GetStr is asked for, character for character,
                        /// including the underscores.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_PL_ONLY_PART_IMPORTED ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_EXT_PL_ONLY_PART_IMPORTED", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// Get-only property with the key as its sole input; PL_UI_EXT_PL_RO and
                        /// PL_UI_EXT_PL_SL are separate keys despite the similar short suffixes.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_PL_RO  {  get {
                return RC.GetStr("PL_UI_EXT_PL_RO");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_PL_SL  {  get {
                return RC.GetStr("PL_UI_EXT_PL_SL");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_PRINT  {  get {
                return RC.GetStr("PL_UI_EXT_PRINT");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_PROTECTION  {  get {
                return RC.GetStr("PL_UI_EXT_PROTECTION");
            }}
                
                        /// <summary>
                        /// PL_UI_EXT_READONLY, PL_UI_EXT_READONLY_CONFIRM and the one-argument
                        /// PL_UI_EXT_READONLY_SURE form a group of separate keys; PL_UI_READ_ONLY
                        /// further down is yet another distinct key, spelled with an extra
                        /// underscore.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_READONLY  {  get {
                return RC.GetStr("PL_UI_EXT_READONLY");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_READONLY_CONFIRM  {  get {
                return RC.GetStr("PL_UI_EXT_READONLY_CONFIRM");
            }}
                
                        /// <summary>
                        /// Unlike its two neighbours, this READONLY entry takes a value, which goes
                        /// into slot 0 of the array handed to RC.GetStr.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_READONLY_SURE ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_EXT_READONLY_SURE", new object[] { arg0 });
            }
        
                        [NotNull]
                        public static string PL_UI_EXT_SEL_CAT  {  get {
                return RC.GetStr("PL_UI_EXT_SEL_CAT");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_SEL_ITEMS  {  get {
                return RC.GetStr("PL_UI_EXT_SEL_ITEMS");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_SELECT_EXP_LOC  {  get {
                return RC.GetStr("PL_UI_EXT_SELECT_EXP_LOC");
            }}
                
                        [NotNull]
                        public static string PL_UI_EXT_TAXABLE  {  get {
                return RC.GetStr("PL_UI_EXT_TAXABLE");
            }}
                
                        /// <summary>
                        /// Two values are copied into the array in parameter order, so
                        /// PL_UI_EXT_UNABLE_TO_OPEN_PL(a, b) sends { a, b }; swapping the arguments
                        /// at a call site swaps slots 0 and 1 and nothing here detects it.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_UNABLE_TO_OPEN_PL ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PL_UI_EXT_UNABLE_TO_OPEN_PL", new object[] { arg0, arg1 });
            }
        
                        [NotNull]
                        public static string PL_UI_EXT_UNIT_PRICES  {  get {
                return RC.GetStr("PL_UI_EXT_UNIT_PRICES");
            }}
                
                        /// <summary>
                        /// Keyless property; like every getter in this class it returns the
                        /// RC.GetStr result directly without trimming, checking or substituting it.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_EXT_YES  {  get {
                return RC.GetStr("PL_UI_EXT_YES");
            }}
                
                        /// <summary>
                        /// A new prefix group, PL_UI_ without EXT_, starts here; the key literal
                        /// still repeats the member name in full, prefix included.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_FACTOR  {  get {
                return RC.GetStr("PL_UI_FACTOR");
            }}
                
                        [NotNull]
                        public static string PL_UI_ITEM_LIST  {  get {
                return RC.GetStr("PL_UI_ITEM_LIST");
            }}
                
                        /// <summary>
                        /// PL_UI_ITEM_LIST and PL_UI_ITEM_LIST_CONTENTS are separate keys; the
                        /// longer one is not built by appending to the shorter.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_ITEM_LIST_CONTENTS  {  get {
                return RC.GetStr("PL_UI_ITEM_LIST_CONTENTS");
            }}
                
                        [NotNull]
                        public static string PL_UI_ITEMS_TO_TAX  {  get {
                return RC.GetStr("PL_UI_ITEMS_TO_TAX");
            }}
                
                        /// <summary>
                        /// One-argument method; the value lands at index 0 of the array built for
                        /// this call.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_JURISDICTION_NOT_IN_PL ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_JURISDICTION_NOT_IN_PL", new object[] { arg0 });
            }
        
                        [NotNull]
                        public static string PL_UI_LABOR  {  get {
                return RC.GetStr("PL_UI_LABOR");
            }}
                
                        [NotNull]
                        public static string PL_UI_MATERIAL  {  get {
                return RC.GetStr("PL_UI_MATERIAL");
            }}
                
                        [NotNull]
                        public static string PL_UI_MODIFIED  {  get {
                return RC.GetStr("PL_UI_MODIFIED");
            }}
                
                        [NotNull]
                        public static string PL_UI_NAME  {  get {
                return RC.GetStr("PL_UI_NAME");
            }}
                
                        /// <summary>
                        /// Keyless entry read through a getter that calls RC.GetStr each time it is
                        /// accessed.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_NO_PL  {  get {
                return RC.GetStr("PL_UI_NO_PL");
            }}
                
                        [NotNull]
                        public static string PL_UI_ORDER  {  get {
                return RC.GetStr("PL_UI_ORDER");
            }}
                
                        /// <summary>
                        /// Single value placed alone in a new object array; the method returns
                        /// whatever RC.GetStr yields for this key and that array.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_PL_INFO ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_PL_INFO", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// Takes no values, so any detail about the blank characters cannot be
                        /// passed through this member.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_POSTAL_CANNOT_CONTAIN_BLANKS  {  get {
                return RC.GetStr("PL_UI_POSTAL_CANNOT_CONTAIN_BLANKS");
            }}
                
                        [NotNull]
                        public static string PL_UI_PRICE_LIST_AUDIT  {  get {
                return RC.GetStr("PL_UI_PRICE_LIST_AUDIT");
            }}
                
                        /// <summary>
                        /// PL_UI_PROT_CORRECT_PW, PL_UI_PROT_PL_PROTECTED and PL_UI_PROT_TO_PROTECT
                        /// are three independent keyless properties sharing the PL_UI_PROT_ prefix.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_PROT_CORRECT_PW  {  get {
                return RC.GetStr("PL_UI_PROT_CORRECT_PW");
            }}
                
                        [NotNull]
                        public static string PL_UI_PROT_PL_PROTECTED  {  get {
                return RC.GetStr("PL_UI_PROT_PL_PROTECTED");
            }}
                
                        [NotNull]
                        public static string PL_UI_PROT_TO_PROTECT  {  get {
                return RC.GetStr("PL_UI_PROT_TO_PROTECT");
            }}
                
                        [NotNull]
                        public static string PL_UI_RATE  {  get {
                return RC.GetStr("PL_UI_RATE");
            }}
                
                        /// <summary>
                        /// Distinct from PL_UI_EXT_READONLY above; the two keys differ in both
                        /// prefix and spelling, so each must be looked up by its own member.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_READ_ONLY  {  get {
                return RC.GetStr("PL_UI_READ_ONLY");
            }}
                
                        [NotNull]
                        public static string PL_UI_RESULT  {  get {
                return RC.GetStr("PL_UI_RESULT");
            }}
                
                        /// <summary>
                        /// One-argument method; passing a value type boxes it into the object array
                        /// at position 0.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_SALES_TAXES ( [NotNull] object arg0) {
                return RC.GetStr("PL_UI_SALES_TAXES", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// The SEL_AT_LEAST_1 entries here and the SEL_ONLY_1 entries that follow
                        /// come in pairs for COMPONENT, PL and SPT, six keyless properties in all;
                        /// nothing in this class chooses between them, so that choice is made at
                        /// the call site.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_SEL_AT_LEAST_1_COMPONENT  {  get {
                return RC.GetStr("PL_UI_SEL_AT_LEAST_1_COMPONENT");
            }}
                
                        [NotNull]
                        public static string PL_UI_SEL_AT_LEAST_1_PL  {  get {
                return RC.GetStr("PL_UI_SEL_AT_LEAST_1_PL");
            }}
                
                        [NotNull]
                        public static string PL_UI_SEL_AT_LEAST_1_SPT  {  get {
                return RC.GetStr("PL_UI_SEL_AT_LEAST_1_SPT");
            }}
                
                        /// <summary>
                        /// First of the SEL_ONLY_1 group; like its SEL_AT_LEAST_1 counterpart, it
                        /// returns the looked-up text with no arguments attached.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_SEL_ONLY_1_COMPONENT  {  get {
                return RC.GetStr("PL_UI_SEL_ONLY_1_COMPONENT");
            }}
                
                        [NotNull]
                        public static string PL_UI_SEL_ONLY_1_PL  {  get {
                return RC.GetStr("PL_UI_SEL_ONLY_1_PL");
            }}
                
                        [NotNull]
                        public static string PL_UI_SEL_ONLY_1_SPT  {  get {
                return RC.GetStr("PL_UI_SEL_ONLY_1_SPT");
            }}
                
                        /// <summary>
                        /// PL_UI_SELECT_A_PL, PL_UI_SELECT_ARC_PL and PL_UI_SELECT_PL are three
                        /// separate keys; each getter passes only its own literal.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_SELECT_A_PL  {  get {
                return RC.GetStr("PL_UI_SELECT_A_PL");
            }}
                
                        [NotNull]
                        public static string PL_UI_SELECT_ARC_PL  {  get {
                return RC.GetStr("PL_UI_SELECT_ARC_PL");
            }}
                
                        [NotNull]
                        public static string PL_UI_SELECT_PL  {  get {
                return RC.GetStr("PL_UI_SELECT_PL");
            }}
                
                        /// <summary>
                        /// Three values fill slots 0 to 2 in parameter order; for example, a call
                        /// with ("A", "B", "C") sends { "A", "B", "C" }, and passing the arguments
                        /// in another order shifts them to other slots without any check here.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_START_POSTAL_IN_EXISTING_RANGE ( [NotNull] object arg0,  [NotNull] object arg1,  [NotNull] object arg2) {
                return RC.GetStr("PL_UI_START_POSTAL_IN_EXISTING_RANGE", new object[] { arg0, arg1, arg2 });
            }
        
                        /// <summary>
                        /// Keyless companion to the three-argument POSTAL entry above; it carries
                        /// no values.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_START_POSTAL_INCOMPLETE  {  get {
                return RC.GetStr("PL_UI_START_POSTAL_INCOMPLETE");
            }}
                
                        /// <summary>
                        /// Same three-slot shape as PL_UI_START_POSTAL_IN_EXISTING_RANGE, with its
                        /// own key, so changing the argument count of one does not affect the
                        /// other.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_START_ZIP_IN_EXISTING_RANGE ( [NotNull] object arg0,  [NotNull] object arg1,  [NotNull] object arg2) {
                return RC.GetStr("PL_UI_START_ZIP_IN_EXISTING_RANGE", new object[] { arg0, arg1, arg2 });
            }
        
                        [NotNull]
                        public static string PL_UI_START_ZIP_INCOMPLETE  {  get {
                return RC.GetStr("PL_UI_START_ZIP_INCOMPLETE");
            }}
                
                        [NotNull]
                        public static string PL_UI_TAX_JOB  {  get {
                return RC.GetStr("PL_UI_TAX_JOB");
            }}
                
                        /// <summary>
                        /// Keyless property in the PL_UI_TAX_ group; PL_UI_TAX_JOB,
                        /// PL_UI_TAX_MARGIN_MARKUP and PL_UI_TAX_OP are unrelated literals that
                        /// happen to share a prefix.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_TAX_MARGIN_MARKUP  {  get {
                return RC.GetStr("PL_UI_TAX_MARGIN_MARKUP");
            }}
                
                        [NotNull]
                        public static string PL_UI_TAX_OP  {  get {
                return RC.GetStr("PL_UI_TAX_OP");
            }}
                
                        /// <summary>
                        /// PL_UI_TAXABLE is a separate key from PL_UI_EXT_TAXABLE above; the two
                        /// are not aliases of each other.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_TAXABLE  {  get {
                return RC.GetStr("PL_UI_TAXABLE");
            }}
                
                        [NotNull]
                        public static string PL_UI_TYPE  {  get {
                return RC.GetStr("PL_UI_TYPE");
            }}
                
                        [NotNull]
                        public static string PL_UI_UNIT  {  get {
                return RC.GetStr("PL_UI_UNIT");
            }}
                
                        /// <summary>
                        /// PL_UI_UNIT_PRICE (singular) and PL_UI_UNIT_PRICES (plural) are separate
                        /// keys, and PL_UI_EXT_UNIT_PRICES is a third; nothing here picks one by
                        /// count.
                        /// </summary>
                        [NotNull]
                        public static string PL_UI_UNIT_PRICE  {  get {
                return RC.GetStr("PL_UI_UNIT_PRICE");
            }}
                
                        [NotNull]
                        public static string PL_UI_UNIT_PRICES  {  get {
                return RC.GetStr("PL_UI_UNIT_PRICES");
            }}
                
                        /// <summary>
                        /// Uses the bare PL_ prefix, without UI_; the key still repeats the member
                        /// name exactly.
                        /// </summary>
                        [NotNull]
                        public static string PL_UNABLE_TO_COPY  {  get {
                return RC.GetStr("PL_UNABLE_TO_COPY");
            }}
                
                        /// <summary>
                        /// Two values are packed as { arg0, arg1 }, in that order, for the
                        /// PLC_ACT_TAB key; this is the only member with arguments in the PLC_
                        /// group.
                        /// </summary>
                        [NotNull]
                        public static string PLC_ACT_TAB ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLC_ACT_TAB", new object[] { arg0, arg1 });
            }
        
                        /// <summary>
                        /// A long run of keyless PLC_CH_ properties begins here, each a getter that
                        /// forwards its literal key to RC.GetStr and returns the result.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_ACT  {  get {
                return RC.GetStr("PLC_CH_ACT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_BASE  {  get {
                return RC.GetStr("PLC_CH_BASE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_CLASS  {  get {
                return RC.GetStr("PLC_CH_CLASS");
            }}
                
                        [NotNull]
                        public static string PLC_CH_CMP  {  get {
                return RC.GetStr("PLC_CH_CMP");
            }}
                
                        [NotNull]
                        public static string PLC_CH_CODE  {  get {
                return RC.GetStr("PLC_CH_CODE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_COMP_D  {  get {
                return RC.GetStr("PLC_CH_COMP_D");
            }}
                
                        [NotNull]
                        public static string PLC_CH_COMPONENT  {  get {
                return RC.GetStr("PLC_CH_COMPONENT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_DEFAULT  {  get {
                return RC.GetStr("PLC_CH_DEFAULT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_DESC  {  get {
                return RC.GetStr("PLC_CH_DESC");
            }}
                
                        [NotNull]
                        public static string PLC_CH_DIRECT_YIELD  {  get {
                return RC.GetStr("PLC_CH_DIRECT_YIELD");
            }}
                
                        /// <summary>
                        /// PLC_CH_EXCEPTION_ITEM_NAME and PLC_CH_EXCEPTION_NAME are separate keys;
                        /// the shorter name is not a prefix lookup for the longer one.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_EXCEPTION_ITEM_NAME  {  get {
                return RC.GetStr("PLC_CH_EXCEPTION_ITEM_NAME");
            }}
                
                        [NotNull]
                        public static string PLC_CH_EXCEPTION_NAME  {  get {
                return RC.GetStr("PLC_CH_EXCEPTION_NAME");
            }}
                
                        /// <summary>
                        /// PLC_CH_FB_D_AMT and PLC_CH_FB_P_RATE are separate keyless entries; each
                        /// getter passes only its own literal to RC.GetStr.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_FB_D_AMT  {  get {
                return RC.GetStr("PLC_CH_FB_D_AMT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_FB_P_RATE  {  get {
                return RC.GetStr("PLC_CH_FB_P_RATE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_FOUND  {  get {
                return RC.GetStr("PLC_CH_FOUND");
            }}
                
                        [NotNull]
                        public static string PLC_CH_GROUP  {  get {
                return RC.GetStr("PLC_CH_GROUP");
            }}
                
                        [NotNull]
                        public static string PLC_CH_HARD_COST  {  get {
                return RC.GetStr("PLC_CH_HARD_COST");
            }}
                
                        [NotNull]
                        public static string PLC_CH_ITEM  {  get {
                return RC.GetStr("PLC_CH_ITEM");
            }}
                
                        [NotNull]
                        public static string PLC_CH_ITEMS  {  get {
                return RC.GetStr("PLC_CH_ITEMS");
            }}
                
                        [NotNull]
                        public static string PLC_CH_JOB_TYPE  {  get {
                return RC.GetStr("PLC_CH_JOB_TYPE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_JURISDICTION  {  get {
                return RC.GetStr("PLC_CH_JURISDICTION");
            }}
                
                        /// <summary>
                        /// Same getter form as the rest of the PLC_CH_ run; nothing is computed
                        /// locally, only the key is passed on.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_LB_TOTAL  {  get {
                return RC.GetStr("PLC_CH_LB_TOTAL");
            }}
                
                        [NotNull]
                        public static string PLC_CH_LBR_MIN_AMNT  {  get {
                return RC.GetStr("PLC_CH_LBR_MIN_AMNT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_LIAB_P_RATE  {  get {
                return RC.GetStr("PLC_CH_LIAB_P_RATE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_MARKET_CONDITIONS  {  get {
                return RC.GetStr("PLC_CH_MARKET_CONDITIONS");
            }}
                
                        [NotNull]
                        public static string PLC_CH_ORDER  {  get {
                return RC.GetStr("PLC_CH_ORDER");
            }}
                
                        /// <summary>
                        /// PLC_CH_P_RATE, PLC_CH_PERCENT, PLC_CH_PPU and PLC_CH_PRICE are each
                        /// looked up independently, with no shared value between them.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_P_RATE  {  get {
                return RC.GetStr("PLC_CH_P_RATE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_PERCENT  {  get {
                return RC.GetStr("PLC_CH_PERCENT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_PPU  {  get {
                return RC.GetStr("PLC_CH_PPU");
            }}
                
                        [NotNull]
                        public static string PLC_CH_PRICE  {  get {
                return RC.GetStr("PLC_CH_PRICE");
            }}
                
                        /// <summary>
                        /// PLC_CH_SPT and PLC_CH_SPT_P are distinct keys, so one cannot stand in
                        /// for the other.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_SPT  {  get {
                return RC.GetStr("PLC_CH_SPT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_SPT_P  {  get {
                return RC.GetStr("PLC_CH_SPT_P");
            }}
                
                        [NotNull]
                        public static string PLC_CH_SYMBOL  {  get {
                return RC.GetStr("PLC_CH_SYMBOL");
            }}
                
                        [NotNull]
                        public static string PLC_CH_TAX_LIST_NAME  {  get {
                return RC.GetStr("PLC_CH_TAX_LIST_NAME");
            }}
                
                        [NotNull]
                        public static string PLC_CH_TAX_TYPE  {  get {
                return RC.GetStr("PLC_CH_TAX_TYPE");
            }}
                
                        /// <summary>
                        /// PLC_CH_TYPE and PLC_CH_TYPE_LABOR are separate literals; the longer key
                        /// is not built from the shorter.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_TYPE  {  get {
                return RC.GetStr("PLC_CH_TYPE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_TYPE_LABOR  {  get {
                return RC.GetStr("PLC_CH_TYPE_LABOR");
            }}
                
                        [NotNull]
                        public static string PLC_CH_UNIT  {  get {
                return RC.GetStr("PLC_CH_UNIT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_UNIT_PRICE  {  get {
                return RC.GetStr("PLC_CH_UNIT_PRICE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_UNTAXED_UP  {  get {
                return RC.GetStr("PLC_CH_UNTAXED_UP");
            }}
                
                        /// <summary>
                        /// PLC_CH_WC_D_AMT and PLC_CH_WC_P_RATE are two keyless properties with
                        /// separate literals, read like every other getter in the PLC_CH_ run.
                        /// </summary>
                        [NotNull]
                        public static string PLC_CH_WC_D_AMT  {  get {
                return RC.GetStr("PLC_CH_WC_D_AMT");
            }}
                
                        [NotNull]
                        public static string PLC_CH_WC_P_RATE  {  get {
                return RC.GetStr("PLC_CH_WC_P_RATE");
            }}
                
                        [NotNull]
                        public static string PLC_CH_YIELD  {  get {
                return RC.GetStr("PLC_CH_YIELD");
            }}
                
                        /// <summary>
                        /// PLC_NO_DEF_CAT and PLC_NO_DEF_LABMIN take no values; each read calls
                        /// RC.GetStr afresh.
                        /// </summary>
                        [NotNull]
                        public static string PLC_NO_DEF_CAT  {  get {
                return RC.GetStr("PLC_NO_DEF_CAT");
            }}
                
                        [NotNull]
                        public static string PLC_NO_DEF_LABMIN  {  get {
                return RC.GetStr("PLC_NO_DEF_LABMIN");
            }}
                
                        /// <summary>
                        /// First member of the PLD_ group; it takes two values and sends them as {
                        /// arg0, arg1 } in declared order.
                        /// </summary>
                        [NotNull]
                        public static string PLD_ALREADY_EXISTS ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLD_ALREADY_EXISTS", new object[] { arg0, arg1 });
            }
        
                        [NotNull]
                        public static string PLD_B_TAX  {  get {
                return RC.GetStr("PLD_B_TAX");
            }}
                
                        [NotNull]
                        public static string PLD_B_TAXES  {  get {
                return RC.GetStr("PLD_B_TAXES");
            }}
                
                        [NotNull]
                        public static string PLD_BOTH  {  get {
                return RC.GetStr("PLD_BOTH");
            }}
                
                        /// <summary>
                        /// Two-argument entry; the order of the two values in the array matches the
                        /// parameter list and is not checked here.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CANT_BE_FOUND ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLD_CANT_BE_FOUND", new object[] { arg0, arg1 });
            }
        
                        [NotNull]
                        public static string PLD_CANT_CHG_TBL  {  get {
                return RC.GetStr("PLD_CANT_CHG_TBL");
            }}
                
                        /// <summary>
                        /// Keyless PLD_ entry; the getter returns the looked-up text as is.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CANT_CLOSE_CTXTS  {  get {
                return RC.GetStr("PLD_CANT_CLOSE_CTXTS");
            }}
                
                        [NotNull]
                        public static string PLD_CANT_DEL_RESERVE_NAME  {  get {
                return RC.GetStr("PLD_CANT_DEL_RESERVE_NAME");
            }}
                
                        /// <summary>
                        /// Takes two values, while PLD_CANT_UNLOCK_PL below takes one, so callers
                        /// reporting lock and unlock failures must supply different argument
                        /// counts.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CANT_LOCK_PL ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLD_CANT_LOCK_PL", new object[] { arg0, arg1 });
            }
        
                        /// <summary>
                        /// One value passed as element 0; the key differs from
                        /// PL_UI_EXT_UNABLE_TO_OPEN_PL, which takes two values.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CANT_OPEN_PL ( [NotNull] object arg0) {
                return RC.GetStr("PLD_CANT_OPEN_PL", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// Single-argument entry built the same way, with a new one-element array
                        /// for each call.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CANT_SAVE_PL_FILE ( [NotNull] object arg0) {
                return RC.GetStr("PLD_CANT_SAVE_PL_FILE", new object[] { arg0 });
            }
        
                        /// <summary>
                        /// One-argument counterpart to PLD_CANT_LOCK_PL; only arg0 is sent.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CANT_UNLOCK_PL ( [NotNull] object arg0) {
                return RC.GetStr("PLD_CANT_UNLOCK_PL", new object[] { arg0 });
            }
        
                        [NotNull]
                        public static string PLD_CANT_UPDATE_PL_AFTER_RESERVE  {  get {
                return RC.GetStr("PLD_CANT_UPDATE_PL_AFTER_RESERVE");
            }}
                
                        [NotNull]
                        public static string PLD_CANT_WRITE_DB  {  get {
                return RC.GetStr("PLD_CANT_WRITE_DB");
            }}
                
                        /// <summary>
                        /// PLD_CAT and PLD_CATS are singular and plural keys; choosing between them
                        /// happens at the call site.
                        /// </summary>
                        [NotNull]
                        public static string PLD_CAT  {  get {
                return RC.GetStr("PLD_CAT");
            }}
                
                        [NotNull]
                        public static string PLD_CATS  {  get {
                return RC.GetStr("PLD_CATS");
            }}
                
                        [NotNull]
                        public static string PLD_DEEP  {  get {
                return RC.GetStr("PLD_DEEP");
            }}
                
                        [NotNull]
                        public static string PLD_DEF_PREFIX  {  get {
                return RC.GetStr("PLD_DEF_PREFIX");
            }}
                
                        /// <summary>
                        /// PLD_DESC_ADD, PLD_DESC_DEL and PLD_DESC_MOD all take two values in the
                        /// same order, so a call site can switch between them without reordering
                        /// its arguments.
                        /// </summary>
                        [NotNull]
                        public static string PLD_DESC_ADD ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLD_DESC_ADD", new object[] { arg0, arg1 });
            }
        
                        [NotNull]
                        public static string PLD_DESC_DEL ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLD_DESC_DEL", new object[] { arg0, arg1 });
            }
        
                        [NotNull]
                        public static string PLD_DESC_MOD ( [NotNull] object arg0,  [NotNull] object arg1) {
                return RC.GetStr("PLD_DESC_MOD", new object[] { arg0, arg1 });
            }
        
                        /// <summary>
                        /// PLD_EQU_CMP and PLD_EQU_CMPS, and PLD_EQU_SPT and PLD_EQU_SPTS below,
                        /// are singular and plural pairs of separate keys; nothing in this class
                        /// selects one by count.
                        /// </summary>
                        [NotNull]
                        public static string PLD_EQU_CMP  {  get {
                return RC.GetStr("PLD_EQU_CMP");
            }}
                
                        [NotNull]
                        public static string PLD_EQU_CMPS  {  get {
                return RC.GetStr("PLD_EQU_CMPS");
            }}
                
                        [NotNull]
                        public static string PLD_EQU_SPT  {  get {
                return RC.GetStr("PLD_EQU_SPT");
            }}
                
                        [NotNull]
                        public static string PLD_EQU_SPTS  {  get {
                return RC.GetStr("PLD_EQU_SPTS");
            }}
                
                        /// <summary>
                        /// The PLD_HDR entries that follow, with their ACT, EQU_ASM, LAB_ASM and
                        /// MAT_ASM variants in singular and plural, are all keyless getters, each
                        /// passing its own literal.
                        /// </summary>
                        [NotNull]
                        public static string PLD_HDR  {  get {
                return RC.GetStr("PLD_HDR");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT  {  get {
                return RC.GetStr("PLD_HDR_ACT");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT_EQU_ASM  {  get {
                return RC.GetStr("PLD_HDR_ACT_EQU_ASM");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT_EQU_ASMS  {  get {
                return RC.GetStr("PLD_HDR_ACT_EQU_ASMS");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT_LAB_ASM  {  get {
                return RC.GetStr("PLD_HDR_ACT_LAB_ASM");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT_LAB_ASMS  {  get {
                return RC.GetStr("PLD_HDR_ACT_LAB_ASMS");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT_MAT_ASM  {  get {
                return RC.GetStr("PLD_HDR_ACT_MAT_ASM");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACT_MAT_ASMS  {  get {
                return RC.GetStr("PLD_HDR_ACT_MAT_ASMS");
            }}
                
                        [NotNull]
                        public static string PLD_HDR_ACTS  {  get {
                return RC.GetStr("PLD_HDR_ACTS");
            }}
                
                        [NotNull]
                        public static string PLD_HDRS  {  get {
                return RC.GetStr("PLD_HDRS");
            }}
                
                        /// <summary>
                        /// PLD_ITM and its ACT variants use the same getter form; each access makes
                        /// a new RC.GetStr call with its own literal.
                        /// </summary>
                        [NotNull]
                        public static string PLD_ITM  {  get {
                return RC.GetStr("PLD_ITM");
            }}
                
                        [NotNull]
                        public static string PLD_ITM_ACT  {  get {
                return RC.GetStr("PLD_ITM_ACT");
            }}
                
                        /// <summary>
                        /// Last member of this block; like the others, its key literal repeats the
                        /// member name exactly and it returns RC.GetStr's result directly.
                        /// </summary>
                        [NotNull]
                        public static string PLD_ITM_ACT_EQU_ASM  {  get {
                return RC.GetStr("PLD_ITM_ACT_EQU_ASM");
            }}
                
                    }
}
