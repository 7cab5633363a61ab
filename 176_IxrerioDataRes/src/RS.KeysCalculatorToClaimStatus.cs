/*
 * Exposes a set of strings as static members of the partial class RS, each obtained by handing a
 * fixed text key to RC.GetStr. The parameterless properties pass only the key on every read. The
 * methods take one object argument, put it in a new one-element array, and pass the key together
 * with that array. This part declares no fields, so nothing is cached here; every access makes a
 * fresh call and returns its result unchanged. Every member name in this part begins with C, and
 * in all but two members the key literal is spelled exactly like the member name.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The literal inside the getter, not the property name, decides which key reaches
		/// RC.GetStr. Renaming CALCULATOR changes only how callers refer to it, while editing the
		/// literal changes what is fetched. Because RS is partial, a new member added here must not
		/// reuse a name declared in any other part of RS, or the class will not compile.
		/// </summary>
		[NotNull]
		public static string CALCULATOR
		{
			// With no backing field, this getter runs again on every read and nothing keeps the
			// returned string, so each read costs one RC.GetStr call; code that reads it
			// repeatedly in a loop can hold it in a local instead.
			get
			{
				// The [NotNull] on the property adds no check of its own here: whatever RC.GetStr
				// yields is returned as is, without being tested.
				return RC.GetStr("CALCULATOR");
			}
		}

		[NotNull]
		public static string CANADA
		{
			get
			{
				return RC.GetStr("CANADA");
			}
		}

		/// <summary>
		/// CANCEL and the longer keys CANCEL_RESEND, CANCEL_AFTER_PASSWORD_CHANGE and
		/// CANCEL_UPLOAD_MESSAGE are separate literals; sharing a prefix creates no link between
		/// them in this code.
		/// </summary>
		[NotNull]
		public static string CANCEL
		{
			get
			{
				return RC.GetStr("CANCEL");
			}
		}

        [NotNull]
        public static string CAT_COL
        {
            get
            {
                return RC.GetStr("CAT_COL");
            }
        }

        [NotNull]
        public static string CANT_DELETE_EST_ONLY_COVERAGE
        {
            get
            {
                return RC.GetStr("CANT_DELETE_EST_ONLY_COVERAGE");
            }
        }

		[NotNull]
		public static string CATEGORY
		{
			get
			{
				return RC.GetStr("CATEGORY");
			}
		}

		/// <summary>
		/// CATEGORY_ONE, CATEGORY_TWO and CATEGORY_THREE send three distinct keys fetched
		/// independently; nothing here derives one from another or numbers them.
		/// </summary>
		[NotNull]
		public static string CATEGORY_ONE
		{
			get
			{
				return RC.GetStr("CATEGORY_ONE");
			}
		}

		[NotNull]
		public static string CATEGORY_SMARTLIST
		{
			get
			{
				return RC.GetStr("CATEGORY_SMARTLIST");
			}
		}

		[NotNull]
		public static string CATEGORY_THREE
		{
			get
			{
				return RC.GetStr("CATEGORY_THREE");
			}
		}

		[NotNull]
		public static string CATEGORY_TWO
		{
			get
			{
				return RC.GetStr("CATEGORY_TWO");
			}
		}

		[NotNull]
		public static string CAUSE_OF_LOSS
		{
			get
			{
				return RC.GetStr("CAUSE_OF_LOSS");
			}
		}

		[NotNull]
		public static string CC_EXIT_MENU
		{
			get
			{
				return RC.GetStr("CC_EXIT_MENU");
			}
		}

		/// <summary>
		/// The CCTE_ run from here on consists of plain properties that differ only in their key
		/// literal. Adding one means copying the same shape, with a literal that matches the new
		/// member name as the rest of this part does.
		/// </summary>
		[NotNull]
		public static string CCTE_ACTUAL_CASH_VALUE
		{
			get
			{
				return RC.GetStr("CCTE_ACTUAL_CASH_VALUE");
			}
		}

		/// <summary>
		/// CCTE_ACV and CCTE_ACTUAL_CASH_VALUE pass different literals, so each returns whatever
		/// RC.GetStr gives for its own key; nothing here ties the two results together.
		/// </summary>
		[NotNull]
		public static string CCTE_ACV
		{
			get
			{
				return RC.GetStr("CCTE_ACV");
			}
		}

		[NotNull]
		public static string CCTE_ADDRESS
		{
			get
			{
				return RC.GetStr("CCTE_ADDRESS");
			}
		}

		[NotNull]
		public static string CCTE_ADJUSTER_EMAIL
		{
			get
			{
				return RC.GetStr("CCTE_ADJUSTER_EMAIL");
			}
		}

		[NotNull]
		public static string CCTE_AGE
		{
			get
			{
				return RC.GetStr("CCTE_AGE");
			}
		}

		[NotNull]
		public static string CCTE_CCS_INVENTORY_ANALYST
		{
			get
			{
				return RC.GetStr("CCTE_CCS_INVENTORY_ANALYST");
			}
		}

		[NotNull]
		public static string CCTE_CLIENT
		{
			get
			{
				return RC.GetStr("CCTE_CLIENT");
			}
		}

		[NotNull]
		public static string CCTE_CLIENT_ADJUSTER
		{
			get
			{
				return RC.GetStr("CCTE_CLIENT_ADJUSTER");
			}
		}

		[NotNull]
		public static string CCTE_CLIENT_FILE
		{
			get
			{
				return RC.GetStr("CCTE_CLIENT_FILE");
			}
		}

		[NotNull]
		public static string CCTE_CONTACT_DATE
		{
			get
			{
				return RC.GetStr("CCTE_CONTACT_DATE");
			}
		}

		[NotNull]
		public static string CCTE_COVERAGES
		{
			get
			{
				return RC.GetStr("CCTE_COVERAGES");
			}
		}

		[NotNull]
		public static string CCTE_GALTAVEX_ADJUSTER
		{
			get
			{
				return RC.GetStr("CCTE_GALTAVEX_ADJUSTER");
			}
		}

		[NotNull]
		public static string CCTE_GALTAVEX_FILE_NUMBER
		{
			get
			{
				return RC.GetStr("CCTE_GALTAVEX_FILE_NUMBER");
			}
		}

		[NotNull]
		public static string CCTE_DATE
		{
			get
			{
				return RC.GetStr("CCTE_DATE");
			}
		}

		[NotNull]
		public static string CCTE_DEDUCTIBLE
		{
			get
			{
				return RC.GetStr("CCTE_DEDUCTIBLE");
			}
		}

		[NotNull]
		public static string CCTE_DEPRECIATION_AMOUNT
		{
			get
			{
				return RC.GetStr("CCTE_DEPRECIATION_AMOUNT");
			}
		}

		[NotNull]
		public static string CCTE_DEPRECIATION_PERCENT
		{
			get
			{
				return RC.GetStr("CCTE_DEPRECIATION_PERCENT");
			}
		}

		/// <summary>
		/// The literal is spelled exactly like this member's name, and only the literal reaches
		/// RC.GetStr. Renaming the member alone keeps the same key, whereas respelling the literal
		/// sends a different one.
		/// </summary>
		[NotNull]
		public static string CCTE_DERPECIATION
		{
			get
			{
				return RC.GetStr("CCTE_DERPECIATION");
			}
		}

		[NotNull]
		public static string CCTE_DIFFERENCE
		{
			get
			{
				return RC.GetStr("CCTE_DIFFERENCE");
			}
		}

		[NotNull]
		public static string CCTE_FREIGHT
		{
			get
			{
				return RC.GetStr("CCTE_FREIGHT");
			}
		}

		[NotNull]
		public static string CCTE_HOME_PHONE
		{
			get
			{
				return RC.GetStr("CCTE_HOME_PHONE");
			}
		}

		[NotNull]
		public static string CCTE_INSURED
		{
			get
			{
				return RC.GetStr("CCTE_INSURED");
			}
		}

		[NotNull]
		public static string CCTE_INSURED_EMAIL
		{
			get
			{
				return RC.GetStr("CCTE_INSURED_EMAIL");
			}
		}

		[NotNull]
		public static string CCTE_ITEM
		{
			get
			{
				return RC.GetStr("CCTE_ITEM");
			}
		}

		[NotNull]
		public static string CCTE_LIMITS
		{
			get
			{
				return RC.GetStr("CCTE_LIMITS");
			}
		}

		[NotNull]
		public static string CCTE_LOSS_DATE
		{
			get
			{
				return RC.GetStr("CCTE_LOSS_DATE");
			}
		}

		[NotNull]
		public static string CCTE_NET_CLAIM
		{
			get
			{
				return RC.GetStr("CCTE_NET_CLAIM");
			}
		}

		[NotNull]
		public static string CCTE_ORIGINAL_ITEM_DESCRIPTION
		{
			get
			{
				return RC.GetStr("CCTE_ORIGINAL_ITEM_DESCRIPTION");
			}
		}

		[NotNull]
		public static string CCTE_PERCENTAGE
		{
			get
			{
				return RC.GetStr("CCTE_PERCENTAGE");
			}
		}

		[NotNull]
		public static string CCTE_PHONE_FAX
		{
			get
			{
				return RC.GetStr("CCTE_PHONE_FAX");
			}
		}

		[NotNull]
		public static string CCTE_QUANTITY
		{
			get
			{
				return RC.GetStr("CCTE_QUANTITY");
			}
		}

		[NotNull]
		public static string CCTE_REPLACEMENT
		{
			get
			{
				return RC.GetStr("CCTE_REPLACEMENT");
			}
		}

		[NotNull]
		public static string CCTE_REPLACEMENT_ITEM_DESCRIPTION
		{
			get
			{
				return RC.GetStr("CCTE_REPLACEMENT_ITEM_DESCRIPTION");
			}
		}

		[NotNull]
		public static string CCTE_REPLACEMENT_UNIT_COST
		{
			get
			{
				return RC.GetStr("CCTE_REPLACEMENT_UNIT_COST");
			}
		}

		[NotNull]
		public static string CCTE_REPORTED_TOTAL_COST
		{
			get
			{
				return RC.GetStr("CCTE_REPORTED_TOTAL_COST");
			}
		}

		[NotNull]
		public static string CCTE_REPORTED_UNIT_COST
		{
			get
			{
				return RC.GetStr("CCTE_REPORTED_UNIT_COST");
			}
		}

		[NotNull]
		public static string CCTE_SOURCE
		{
			get
			{
				return RC.GetStr("CCTE_SOURCE");
			}
		}

		[NotNull]
		public static string CCTE_SUB_TOTAL
		{
			get
			{
				return RC.GetStr("CCTE_SUB_TOTAL");
			}
		}

		[NotNull]
		public static string CCTE_SUMMARY
		{
			get
			{
				return RC.GetStr("CCTE_SUMMARY");
			}
		}

		[NotNull]
		public static string CCTE_TAX
		{
			get
			{
				return RC.GetStr("CCTE_TAX");
			}
		}

		[NotNull]
		public static string CCTE_TAX_TYPE
		{
			get
			{
				return RC.GetStr("CCTE_TAX_TYPE");
			}
		}

		[NotNull]
		public static string CCTE_TOTAL
		{
			get
			{
				return RC.GetStr("CCTE_TOTAL");
			}
		}

		[NotNull]
		public static string CCTE_TOTAL_RCV
		{
			get
			{
				return RC.GetStr("CCTE_TOTAL_RCV");
			}
		}

		[NotNull]
		public static string CCTE_TOTAL_REPORTED_COST
		{
			get
			{
				return RC.GetStr("CCTE_TOTAL_REPORTED_COST");
			}
		}

		[NotNull]
		public static string CCTE_UNIT
		{
			get
			{
				return RC.GetStr("CCTE_UNIT");
			}
		}

		[NotNull]
		public static string CCTE_WORK_PHONE
		{
			get
			{
				return RC.GetStr("CCTE_WORK_PHONE");
			}
		}

		[NotNull]
		public static string CEILING_LENGTH_LABEL
		{
			get
			{
				return RC.GetStr("CEILING_LENGTH_LABEL");
			}
		}

		[NotNull]
		public static string CEILING_WIDTH_LABEL
		{
			get
			{
				return RC.GetStr("CEILING_WIDTH_LABEL");
			}
		}

		[NotNull]
		public static string CH_CAT
		{
			get
			{
				return RC.GetStr("CH_CAT");
			}
		}

		[NotNull]
		public static string CH_SEL
		{
			get
			{
				return RC.GetStr("CH_SEL");
			}
		}

		[NotNull]
		public static string CHANGE_COVERAGE_OF_ITEMS_MULTIPLE
		{
			get
			{
				return RC.GetStr("CHANGE_COVERAGE_OF_ITEMS_MULTIPLE");
			}
		}

		[NotNull]
		public static string CHANGE_INSTALLED_PROFILES
		{
			get
			{
				return RC.GetStr("CHANGE_INSTALLED_PROFILES");
			}
		}

		[NotNull]
		public static string CHANGE_LIMIT_OF_ITEMS_MULTIPLE
		{
			get
			{
				return RC.GetStr("CHANGE_LIMIT_OF_ITEMS_MULTIPLE");
			}
		}

		/// <summary>
		/// The CHANGE_PASSWORD_ properties each fetch one fixed text with no argument;
		/// CHANGE_PASSWORD_NEW_MINIMUM_LENGTH further down is the only member with that prefix that
		/// takes a value.
		/// </summary>
		[NotNull]
		public static string CHANGE_PASSWORD_BUSY_CHANGING
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_BUSY_CHANGING");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_CONFIRM_EMPTY
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_CONFIRM_EMPTY");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_CURRENT_EMPTY
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_CURRENT_EMPTY");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_ERROR
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_ERROR");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_LABEL_CONFIRM_PASSWORD
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_LABEL_CONFIRM_PASSWORD");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_LABEL_CURRENT_PASSWORD
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_LABEL_CURRENT_PASSWORD");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_LABEL_NEW_PASSWORD
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_LABEL_NEW_PASSWORD");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_MATCH_FAIL
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_MATCH_FAIL");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_MENU
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_MENU");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_NEW_EMPTY
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_NEW_EMPTY");
			}
		}

		[NotNull]
		public static string CHANGE_PASSWORD_WINDOW_TITLE
		{
			get
			{
				return RC.GetStr("CHANGE_PASSWORD_WINDOW_TITLE");
			}
		}

		[NotNull]
		public static string CHANGE_PROFILE_ERR
		{
			get
			{
				return RC.GetStr("CHANGE_PROFILE_ERR");
			}
		}

		[NotNull]
		public static string CHANGE_REPAIRED_BY_ALL_ITEMS
		{
			get
			{
				return RC.GetStr("CHANGE_REPAIRED_BY_ALL_ITEMS");
			}
		}

		[NotNull]
		public static string CHANGE_STATUS
		{
			get
			{
				return RC.GetStr("CHANGE_STATUS");
			}
		}

		[NotNull]
		public static string CHANGE_STATUS_INFO_REQUIRED
		{
			get
			{
				return RC.GetStr("CHANGE_STATUS_INFO_REQUIRED");
			}
		}

		[NotNull]
		public static string CHANGE_STATUS_PRICING_TASK
		{
			get
			{
				return RC.GetStr("CHANGE_STATUS_PRICING_TASK");
			}
		}

		[NotNull]
		public static string CHANGE_STATUS_REQUIRED_COMPLETED
		{
			get
			{
				return RC.GetStr("CHANGE_STATUS_REQUIRED_COMPLETED");
			}
		}

		[NotNull]
		public static string CHANGE_TO_QR_REVIEW_STATUS
		{
			get
			{
				return RC.GetStr("CHANGE_TO_QR_REVIEW_STATUS");
			}
		}

		[NotNull]
		public static string CHANGE_USING_ZIPCODE_MATCHED_PL
		{
			get
			{
				return RC.GetStr("CHANGE_USING_ZIPCODE_MATCHED_PL");
			}
		}

		[NotNull]
		public static string CHANGES
		{
			get
			{
				return RC.GetStr("CHANGES");
			}
		}

		[NotNull]
		public static string CHANGING_COMPANIES_WILL_CLEAR_OUT_ALL_JEWELRY_ITEMS
		{
			get
			{
				return RC.GetStr("CHANGING_COMPANIES_WILL_CLEAR_OUT_ALL_JEWELRY_ITEMS");
			}
		}

		[NotNull]
		public static string CHANGING_INSTALLED_PROFILES
		{
			get
			{
				return RC.GetStr("CHANGING_INSTALLED_PROFILES");
			}
		}

		[NotNull]
		public static string CHECK_COVERAGE
		{
			get
			{
				return RC.GetStr("CHECK_COVERAGE");
			}
		}

		[NotNull]
		public static string CHECK_FOR_UPDATES
		{
			get
			{
				return RC.GetStr("CHECK_FOR_UPDATES");
			}
		}

		[NotNull]
		public static string CHECKED
		{
			get
			{
				return RC.GetStr("CHECKED");
			}
		}

		[NotNull]
		public static string CHECKING_BACKUP_VERSION
		{
			get
			{
				return RC.GetStr("CHECKING_BACKUP_VERSION");
			}
		}


		/// <summary>
		/// A colon cannot appear in a C# identifier, so the member name writes it as COLON while
		/// the literal keeps the colon followed by an underscore. Changing the literal to match the
		/// member name would send a different key.
		/// </summary>
		[NotNull]
		public static string CHECKING_BACKUP_VERSIONCOLON_COMPLETE
		{
			get
			{
				return RC.GetStr("CHECKING_BACKUP_VERSION:_COMPLETE");
			}
		}

		[NotNull]
		public static string CHECKING_ONLINE_FOR_PROJECT
		{
			get
			{
				return RC.GetStr("CHECKING_ONLINE_FOR_PROJECT");
			}
		}

		[NotNull]
		public static string CHK_PL_REQUIRED
		{
			get
			{
				return RC.GetStr("CHK_PL_REQUIRED");
			}
		}

		[NotNull]
		public static string CHOOSE_A_CITY
		{
			get
			{
				return RC.GetStr("CHOOSE_A_CITY");
			}
		}

		[NotNull]
		public static string CHOOSE_VALID_LINE
		{
			get
			{
				return RC.GetStr("CHOOSE_VALID_LINE");
			}
		}

		[NotNull]
		public static string CIRCUMSTANCES_INCONSISTENT
		{
			get
			{
				return RC.GetStr("CIRCUMSTANCES_INCONSISTENT");
			}
		}

		[NotNull]
		public static string CITY_PR_PC
		{
			get
			{
				return RC.GetStr("CITY_PR_PC");
			}
		}

		[NotNull]
		public static string CITY_ST_ZIP
		{
			get
			{
				return RC.GetStr("CITY_ST_ZIP");
			}
		}

		[NotNull]
		public static string CITY_ST_ZIP_SHORT
		{
			get
			{
				return RC.GetStr("CITY_ST_ZIP_SHORT");
			}
		}

		[NotNull]
		public static string CITY_STATE_ZIP_OF_LOSS_BLANK
		{
			get
			{
				return RC.GetStr("CITY_STATE_ZIP_OF_LOSS_BLANK");
			}
		}

		[NotNull]
		public static string CLAIM_CORRESPONDENCE
		{
			get
			{
				return RC.GetStr("CLAIM_CORRESPONDENCE");
			}
		}

		[NotNull]
		public static string CLAIM_DASHBOARD
		{
			get
			{
				return RC.GetStr("CLAIM_DASHBOARD");
			}
		}

		[NotNull]
		public static string CLAIM_EST_MASK
		{
			get
			{
				return RC.GetStr("CLAIM_EST_MASK");
			}
		}

		[NotNull]
		public static string CLAIM_GROUP_CODE
		{
			get
			{
				return RC.GetStr("CLAIM_GROUP_CODE");
			}
		}

		[NotNull]
		public static string CLAIM_INFO
		{
			get
			{
				return RC.GetStr("CLAIM_INFO");
			}
		}

		[NotNull]
		public static string CLAIM_NUMBER_IS_BLANK
		{
			get
			{
				return RC.GetStr("CLAIM_NUMBER_IS_BLANK");
			}
		}

		[NotNull]
		public static string CLAIM_NUMBERS_INVALID
		{
			get
			{
				return RC.GetStr("CLAIM_NUMBERS_INVALID");
			}
		}

		[NotNull]
		public static string CLAIM_NUMBERS_INVALID_OR_CONFLICT
		{
			get
			{
				return RC.GetStr("CLAIM_NUMBERS_INVALID_OR_CONFLICT");
			}
		}

		[NotNull]
		public static string CLAIM_REP_EMAIL
		{
			get
			{
				return RC.GetStr("CLAIM_REP_EMAIL");
			}
		}

		[NotNull]
		public static string CLAIM_REP_PHONE_NUMBER
		{
			get
			{
				return RC.GetStr("CLAIM_REP_PHONE_NUMBER");
			}
		}

		[NotNull]
		public static string CLAIM_REP_WITHOUT_CLAIM_UNIT
		{
			get
			{
				return RC.GetStr("CLAIM_REP_WITHOUT_CLAIM_UNIT");
			}
		}

		[NotNull]
		public static string CLAIM_REPORTS
		{
			get
			{
				return RC.GetStr("CLAIM_REPORTS");
			}
		}

		/// <summary>
		/// These CLAIM_STATUS_ properties take no argument and use keys of their own. The
		/// CLAIM_STATUS method at the end of this part sends the bare key CLAIM_STATUS with an
		/// argument array, so none of them shares its key.
		/// </summary>
		[NotNull]
		public static string CLAIM_STATUS_NONE
		{
			get
			{
				return RC.GetStr("CLAIM_STATUS_NONE");
			}
		}

		[NotNull]
		public static string CLAIM_STATUS_CASH_SETTLED
		{
			get
			{
				return RC.GetStr("CLAIM_STATUS_CASH_SETTLED");
			}
		}

		[NotNull]
		public static string CLAIM_STATUS_REPUDIATED
		{
			get
			{
				return RC.GetStr("CLAIM_STATUS_REPUDIATED");
			}
		}

		[NotNull]
		public static string CLAIM_STATUS_SUPPLIER_APPOINTED
		{
			get
			{
				return RC.GetStr("CLAIM_STATUS_SUPPLIER_APPOINTED");
			}
		}

		[NotNull]
		public static string CLAIM_STATUS_UNDER_POLICY
		{
			get
			{
				return RC.GetStr("CLAIM_STATUS_UNDER_POLICY");
			}
		}

		[NotNull]
		public static string CLAIM_STATUS_WITHDRAWN
		{
			get
			{
				return RC.GetStr("CLAIM_STATUS_WITHDRAWN");
			}
		}

		[NotNull]
		public static string CLAIM_UPDATE_WARNING
		{
			get
			{
				return RC.GetStr("CLAIM_UPDATE_WARNING");
			}
		}

		[NotNull]
		public static string CLAIM_VALIDITY_REQUIRED
		{
			get
			{
				return RC.GetStr("CLAIM_VALIDITY_REQUIRED");
			}
		}

		[NotNull]
		public static string CLAIMANT
		{
			get
			{
				return RC.GetStr("CLAIMANT");
			}
		}

		[NotNull]
		public static string CLASS_FOUR
		{
			get
			{
				return RC.GetStr("CLASS_FOUR");
			}
		}

		[NotNull]
		public static string CLASS_ONE
		{
			get
			{
				return RC.GetStr("CLASS_ONE");
			}
		}

		[NotNull]
		public static string CLASS_THREE
		{
			get
			{
				return RC.GetStr("CLASS_THREE");
			}
		}

		[NotNull]
		public static string CLASS_TWO
		{
			get
			{
				return RC.GetStr("CLASS_TWO");
			}
		}

		[NotNull]
		public static string CLEAR
		{
			get
			{
				return RC.GetStr("CLEAR");
			}
		}

		#region "Functions"

		/// <summary>
		/// Members that need a value follow this shape: the argument is placed in a one-element
		/// array, and RC.GetStr receives the key and that array. What becomes of arg0 is left to
		/// RC.GetStr, since this method neither converts nor inspects it.
		/// </summary>
		[NotNull]
		public static string CANCEL_UPLOAD_MESSAGE(
            [NotNull]object arg0)
		{
            // FORMAT holds the key text sent as the first argument; being const, it is fixed at
            // compile time.
            const string FORMAT = "CANCEL_UPLOAD_MESSAGE";
            // COUNT sets the array length and must equal the number of slots filled below. With
            // COUNT = 1 only index 0 exists, so assigning a second value to ounces[1] would throw
            // IndexOutOfRangeException unless COUNT were raised to 2.
            const int COUNT = 1;
            // A new array is created on every call, so callers on different threads never write
            // into the same array.
            var ounces = new object[COUNT];
            // arg0 goes in unchanged, with no null test despite [NotNull]. A value type passed
            // here, such as the int 3, arrives already boxed as an object because the parameter
            // type is object.
            ounces[0] = arg0;
            // The key and the filled array are the only inputs to the call; the result is returned
            // without trimming or checking.
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

		/// <summary>
		/// #region has no effect on compiled code, and this Functions region also holds
		/// parameterless properties such as this one, which work exactly like those outside it.
		/// </summary>
		[NotNull]
		public static string CANNOT_COPY_UPGRADE_NOTE
		{
			get
			{
				return RC.GetStr("CANNOT_COPY_UPGRADE_NOTE");
			}
		}
		[NotNull]
		public static string CANNOT_DELETE_UPGRADE_NOTE
		{
			get
			{
				return RC.GetStr("CANNOT_DELETE_UPGRADE_NOTE");
			}
		}

		[NotNull]
		public static string CANNOT_DETERMINE_REMOTE_SERVER_VERSION
		{
			get
			{
				return RC.GetStr("CANNOT_DETERMINE_REMOTE_SERVER_VERSION");
			}
		}

		/// <summary>
		/// CANNOT_NAVIGATE and CANNOT_NAVIGATE_TO_PATH_0DOT both take one argument but send
		/// different keys, so choosing between them picks which key text reaches RC.GetStr.
		/// </summary>
		[NotNull]
		public static string CANNOT_NAVIGATE(
            [NotNull]object arg0)
		{
            const string FORMAT = "CANNOT_NAVIGATE";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}
		[NotNull]
		public static string CANNOT_NAVIGATE_TO_PATH_0DOT(
            [NotNull]object arg0)
		{
            // The key literal itself contains quotes, braces around a 0 and a final period, none
            // of which are legal in an identifier; this is why the member name spells them as
            // 0DOT. The whole literal, braces included, is sent as the key, while arg0 travels
            // separately in the array.
            const string FORMAT = "CANNOT_NAVIGATE_TO_PATH_'{0}'.";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
        }

        [NotNull]
        public static string CANNOT_REMOVE_NEW_ASSIGNMENTS
        {
            get
            {
                return RC.GetStr("CANNOT_REMOVE_NEW_ASSIGNMENTS");
            }
        }

        [NotNull]
        public static string CANNOT_REPRICE_WO_PRICE_LISTS
        {
            get
            {
                return RC.GetStr("CANNOT_REPRICE_WO_PRICE_LISTS");
            }
        }

        [NotNull]
        public static string CANNOT_REQUEST_PL
        {
            get
            {
                return RC.GetStr("CANNOT_REQUEST_PL");
            }
        }

        [NotNull]
        public static string CANNOT_RESET_QR(
            [NotNull]object arg0
            )
        {
            const string FORMAT = "CANNOT_RESET_QR";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
            return TextResult;
        }

        [NotNull]
        public static string CANNOT_UPLOAD_TO_SELF
        {
            get
            {
                return RC.GetStr("CANNOT_UPLOAD_TO_SELF");
            }
        }

        /// <summary>
        /// Because arg0 is typed object, any value compiles here, whether a string, a number or
        /// another object. This method applies no ToString or formatting and leaves that to
        /// RC.GetStr.
        /// </summary>
        [NotNull]
        public static string CANNOT_USE_DIM_ON_XS(
            [NotNull]object arg0)
        {
            const string FORMAT = "CANNOT_USE_DIM_ON_XS";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
            return TextResult;
        }

        /// <summary>
        /// Both CANT_ and CANNOT_ prefixes appear in this part, and the literal is sent exactly as
        /// written. Respelling CANT_ to CANNOT_ inside the literal would send a different key.
        /// </summary>
        [NotNull]
		public static string CANT_UNLOCK(
            [NotNull]object arg0)
		{
            const string FORMAT = "CANT_UNLOCK";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
        }

		[NotNull]
		public static string CANT_ENTER_RESERVE_NAME
		{
			get
			{
				return RC.GetStr("CANT_ENTER_RESERVE_NAME");
			}
		}


		/// <summary>
		/// The single argument is the only element of the array; showing a second value would need
		/// a new parameter, a larger COUNT and a second assignment, in that combination.
		/// </summary>
		[NotNull]
		public static string CANT_GENERATE_SUPPLEMENT_REPORT(
            [NotNull]object arg0)
		{
            const string FORMAT = "CANT_GENERATE_SUPPLEMENT_REPORT";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
        }

		[NotNull]
		public static string CANT_DUPLICATE_ESTIMATE(
            [NotNull]object arg0)
		{
            const string FORMAT = "CANT_DUPLICATE_ESTIMATE";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

		[NotNull]
		public static string CANT_UPLOAD_FILE_NOT_ASGN
		{
			get
			{
				return RC.GetStr("CANT_UPLOAD_FILE_NOT_ASGN");
			}
		}

		[NotNull]
		public static string CAPABILITIES
		{
			get
			{
				return RC.GetStr("CAPABILITIES");
			}
		}


        [NotNull]
		public static string CAN_DELETE
		{
			get
			{
				return RC.GetStr("CAN_DELETE");
			}
		}


		[NotNull]
		public static string CANCEL_RESEND
		{
			get
			{
				return RC.GetStr("CANCEL_RESEND");
			}
		}

		[NotNull]
		public static string CANCEL_AFTER_PASSWORD_CHANGE
		{
			get
			{
				return RC.GetStr("CANCEL_AFTER_PASSWORD_CHANGE");
			}
		}

        [NotNull]
		public static string CASH
		{
			get
			{
				return RC.GetStr("CASH");
			}
		}

		[NotNull]
		public static string CAT_SEL_REVIEW
		{
			get
			{
				return RC.GetStr("CAT_SEL_REVIEW");
			}
		}


		/// <summary>
		/// This one-argument method and the property CHANGE_COVERAGE_OF_ITEMS_MULTIPLE use separate
		/// keys, as do CHANGE_LIMIT_OF_ITEMS and its _MULTIPLE property; only the method form
		/// passes a value along.
		/// </summary>
		[NotNull]
		public static string CHANGE_COVERAGE_OF_ITEMS(
            [NotNull]object arg0)
		{
            const string FORMAT = "CHANGE_COVERAGE_OF_ITEMS";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

		[NotNull]
		public static string CHANGE_EST_STATUS(
            [NotNull]object arg0)
		{
            const string FORMAT = "CHANGE_EST_STATUS";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

		[NotNull]
		public static string CHANGE_LIMIT_OF_ITEMS(
            [NotNull]object arg0)
		{
            const string FORMAT = "CHANGE_LIMIT_OF_ITEMS";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

		/// <summary>
		/// The argument is stored as given. A null or an empty string still produces a one-element
		/// array holding that value, and RC.GetStr is called either way.
		/// </summary>
		[NotNull]
		public static string CHANGE_NUM(
            [NotNull]object arg0)
		{
            const string FORMAT = "CHANGE_NUM";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

        /// <summary>
        /// No range check is made on the argument here; a 0 or a negative number is placed in the
        /// array as readily as a positive one.
        /// </summary>
        [NotNull]
		public static string CHANGE_PASSWORD_NEW_MINIMUM_LENGTH(
            [NotNull]object arg0)
		{
            const string FORMAT = "CHANGE_PASSWORD_NEW_MINIMUM_LENGTH";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

        [NotNull]
		public static string CHANGE_VAL_STATUS(
            [NotNull]object arg0)
		{
            const string FORMAT = "CHANGE_VAL_STATUS";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

        [NotNull]
        public static string CHECKPOINT_PL_NOT_FOUND(
            [NotNull]object arg0)
        {
            const string FORMAT = "CHECKPOINT_PL_NOT_FOUND";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
            return TextResult;
        }

        /// <summary>
        /// Unlike the CLAIM_STATUS_ properties, this member is a method, so callers must supply a
        /// value; its key is the bare literal CLAIM_STATUS.
        /// </summary>
        [NotNull]
		public static string CLAIM_STATUS(
            [NotNull]object arg0)
		{
            const string FORMAT = "CLAIM_STATUS";
            const int COUNT = 1;
            var ounces = new object[COUNT];
            ounces[0] = arg0;
            string TextResult = RC.GetStr(FORMAT, ounces);
			return TextResult;
		}

		#endregion
	}
}
