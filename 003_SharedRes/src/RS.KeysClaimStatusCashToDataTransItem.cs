using Core.Sys.NoRes;

namespace Shared.Res
{
    public static partial class RS
    {
        #region Properties

        /// <summary>
        /// (Claim) Status code for Cash Settled. Used internally to track the status of the claim.
        /// </summary>
        [NotNull]
        public static string CLAIM_STATUS_CASH_SETTLED
        {
            // Each getter calls RC.GetStr on every access and this class keeps no copy, so callers
            // should read the property when the text is shown rather than hold the result. The key
            // literal is the lookup key and is kept equal to the property name. Renaming the
            // property alone leaves the lookup unchanged, but editing the literal points it at a
            // different resource entry.
            get { return RC.GetStr("CLAIM_STATUS_CASH_SETTLED"); }
        }

        /// <summary>
        /// (Claim) Status code for blank or no status. Used internally to track the status of the claim.
        /// </summary>
        [NotNull]
        public static string CLAIM_STATUS_NONE
        {
            // The NONE status is looked up the same way as the other statuses, so whatever the
            // resource holds for it is returned here. Its text is not forced to be empty by this
            // class.
            get { return RC.GetStr("CLAIM_STATUS_NONE"); }
        }

        /// <summary>
        /// (Claim) Status code for Repudiated. Used internally to track the status of the claim.
        /// </summary>
        [NotNull]
        public static string CLAIM_STATUS_REPUDIATED
        {
            get { return RC.GetStr("CLAIM_STATUS_REPUDIATED"); }
        }

        /// <summary>
        /// (Claim) Status code for Supplier Appointed. Used internally to track the status of the claim.
        /// </summary>
        [NotNull]
        public static string CLAIM_STATUS_SUPPLIER_APPOINTED
        {
            get { return RC.GetStr("CLAIM_STATUS_SUPPLIER_APPOINTED"); }
        }

        /// <summary>
        /// (Claim) Status code for Under Policy. Used internally to track the status of the claim.
        /// </summary>
        [NotNull]
        public static string CLAIM_STATUS_UNDER_POLICY
        {
            get { return RC.GetStr("CLAIM_STATUS_UNDER_POLICY"); }
        }

        /// <summary>
        /// (Claim) Status code for withdrawn. Used internally to track the status of the claim.
        /// </summary>
        [NotNull]
        public static string CLAIM_STATUS_WITHDRAWN
        {
            get { return RC.GetStr("CLAIM_STATUS_WITHDRAWN"); }
        }

        /// <summary>
        /// (FNOL) Error message: Claim Validity selection is required.
        /// </summary>
        [NotNull]
        public static string CLAIM_VALIDITY_REQUIRED
        {
            // This is a plain lookup with no arguments. Any wording about which selection is
            // required lives in the resource entry, not here.
            get { return RC.GetStr("CLAIM_VALIDITY_REQUIRED"); }
        }

        [NotNull]
        public static string CLAIMANT
        {
            // The key matches the property name, like every other entry in this class, so
            // searching for the name finds both the accessor and its resource entry.
            get { return RC.GetStr("CLAIMANT"); }
        }

        /// <summary>
        /// Tooltip: Clear the Offline Data Cache.
        /// </summary>
        [NotNull]
        public static string CLEAR
        {
            // This text is used by the tooltip described above. CLEAR_ALL below uses its own key,
            // so changing one text leaves the other unchanged.
            get { return RC.GetStr("CLEAR"); }
        }

        [NotNull]
        public static string CLEAR_ALL
        {
            get { return RC.GetStr("CLEAR_ALL"); }
        }
        
        [NotNull]
        public static string CLOSE
        {
            get { return RC.GetStr("CLOSE"); }
        }
        
        [NotNull]
        public static string CLOSE_AND_REMOVE_ESTIMATE
        {
            get { return RC.GetStr("CLOSE_AND_REMOVE_ESTIMATE"); }
        }
        
        [NotNull]
        public static string CLOSING_STATEMENT
        {
            get { return RC.GetStr("CLOSING_STATEMENT"); }
        }

        /// <summary>
        /// Error when unable to open cloud printed document due to not having an email configured in settings.
        /// </summary>
        [NotNull]
        public static string CLOUD_PRINT_ERROR_MISSING_EMAIL
        {
            // This entry and the next one use separate keys for the two cloud print failures, so
            // callers choose the message by the cause.
            get { return RC.GetStr("CLOUD_PRINT_ERROR_MISSING_EMAIL"); }
        }

        /// <summary>
        /// Error stating that the cloud print is unable to perform the cloud print type request as a cloud print has not been configured.
        /// </summary>
        [NotNull]
        public static string CLOUD_PRINT_ERROR_MISSING_SETUP
        {
            get { return RC.GetStr("CLOUD_PRINT_ERROR_MISSING_SETUP"); }
        }

        // "Cloud Templates"
        [NotNull]
        public static string CLOUD_TEMPLATES
        {
            get { return RC.GetStr("CLOUD_TEMPLATES"); }
        }
        
        [NotNull]
        public static string COACHING_STATE1
        {
            // The five coaching texts use separate keys that differ only by their final digit.
            // Adding a sixth step needs both a new accessor and a new resource entry.
            get { return RC.GetStr("COACHING_STATE1"); }
        }
        
        [NotNull]
        public static string COACHING_STATE2
        {
            get { return RC.GetStr("COACHING_STATE2"); }
        }

        [NotNull]
        public static string COACHING_STATE3
        {
            get { return RC.GetStr("COACHING_STATE3"); }
        }

        [NotNull]
        public static string COACHING_STATE4
        {
            get { return RC.GetStr("COACHING_STATE4"); }
        }

        [NotNull]
        public static string COACHING_STATE5
        {
            get { return RC.GetStr("COACHING_STATE5"); }
        }
        
        [NotNull]
        public static string CODE
        {
            get { return RC.GetStr("CODE"); }
        }
        
        // "Code already exists"
        [NotNull]
        public static string CODE_ALREADY_EXISTS
        {
            get { return RC.GetStr("CODE_ALREADY_EXISTS"); }
        }
        
        // "Code is required"
        [NotNull]
        public static string CODE_REQUIRED
        {
            get { return RC.GetStr("CODE_REQUIRED"); }
        }
        
        [NotNull]
        public static string COMMERCIAL
        {
            get { return RC.GetStr("COMMERCIAL"); }
        }
        
        // "Common ({0}) Items"
        [NotNull]
        public static string COMMON_ITEMS_ABBREV_PARAMETER([NotNull] object arg0)
        {
            // This is a parameterised entry. arg0 goes to RC.GetStr along with the key, and the
            // entry's text has one placeholder for it. With "Common ({0}) Items" and arg0 =
            // "Tools", the expected text is "Common (Tools) Items".
            return RC.GetStr("COMMON_ITEMS_ABBREV_PARAMETER", arg0);
        }
        
        // "{0} Common"
        [NotNull]
        public static string COMMON_ITEMS_PARAMETER([NotNull] object arg0)
        {
            // This one also takes a single argument. With "{0} Common" and arg0 = "Paint", the
            // expected text is "Paint Common".
            return RC.GetStr("COMMON_ITEMS_PARAMETER", arg0);
        }
        
        // "Commonly Used {0}"
        [NotNull]
        public static string COMMONLY_USED_FOR_PARAMETER([NotNull] object arg0)
        {
            // This one also takes a single argument. With "Commonly Used {0}" and arg0 = "Items",
            // the expected text is "Commonly Used Items".
            return RC.GetStr("COMMONLY_USED_FOR_PARAMETER", arg0);
        }
        
        // "Commonly Used Items"
        [NotNull]
        public static string COMMONLY_USED_ITEMS
        {
            get { return RC.GetStr("COMMONLY_USED_ITEMS"); }
        }
        
        // "COMPANIES";
        [NotNull]
        public static string COMPANIES
        {
            get { return RC.GetStr("COMPANIES"); }
        }
        
        [NotNull]
        public static string COMPANY
        {
            get { return RC.GetStr("COMPANY"); }
        }
    
        // "Company account is disabled. Please click OK to request the company account to be unlocked."
        [NotNull]
        public static string COMPANY_ACCOUNT_DISABLED
        {
            get { return RC.GetStr("COMPANY_ACCOUNT_DISABLED"); }
        }
        
        // "Code already exists"
        [NotNull]
        public static string COMPANY_CODE_EXISTS
        {
            // This uses its own key, separate from CODE_ALREADY_EXISTS, even though the comment
            // above gives the same wording. Translators can therefore word the two differently.
            get { return RC.GetStr("COMPANY_CODE_EXISTS"); }
        }
        
        // "COMPANY HEADER"
        [NotNull]
        public static string COMPANY_HEADER
        {
            get { return RC.GetStr("COMPANY_HEADER"); }
        }
        
        // "Unable to save Company Header. Reason: {0}"
        [NotNull]
        public static string COMPANY_HEADER_CANNOT_SAVE
        {
            get { return RC.GetStr("COMPANY_HEADER_CANNOT_SAVE"); }
        }
        
        // "Account has expired."
        [NotNull]
        public static string COMPANY_LATCH_EXPIRED
        {
            get { return RC.GetStr("COMPANY_LATCH_EXPIRED"); }
        }
        
        // "Account has been locked out."
        [NotNull]
        public static string COMPANY_LOCKED_OUT
        {
            get { return RC.GetStr("COMPANY_LOCKED_OUT"); }
        }
        
        // "COMPANY NAME:"
        [NotNull]
        public static string COMPANY_NAME
        {
            get { return RC.GetStr("COMPANY_NAME"); }
        }
        
        // "COMPARABLE ESTIMATE"
        [NotNull]
        public static string COMPARABLE_ESTIMATE
        {
            get { return RC.GetStr("COMPARABLE_ESTIMATE"); }
        }
        
        // "Comparable Name"
        [NotNull]
        public static string COMPARABLE_NAME
        {
            get { return RC.GetStr("COMPARABLE_NAME"); }
        }
        
        // "Complete"
        [NotNull]
        public static string COMPLETE
        {
            get { return RC.GetStr("COMPLETE"); }
        }
        
        // "Complete and Send"
        [NotNull]
        public static string COMPLETE_AND_SEND
        {
            get { return RC.GetStr("COMPLETE_AND_SEND"); }
        }
        
        // "Complete && Send To XA"
        [NotNull]
        public static string COMPLETE_AND_SEND_TO_XA
        {
            // The doubled ampersand in the shown text is kept in the resource, where a single one
            // would be read as a mnemonic marker in some UI frameworks.
            get { return RC.GetStr("COMPLETE_AND_SEND_TO_XA"); }
        }

        /// <summary>
        /// "Tap Complete to send the job to {0} for completion. Once the job is complete, please fill out the registration sheet and mail it to {0}. Claim Number will only be assgined after registration process with Insurance Company is completed."
        /// </summary>
        [NotNull]
        public static string COMPLETE_REG_INSTRUCTIONS
        {
            get { return RC.GetStr("COMPLETE_REG_INSTRUCTIONS"); }
        }

        /// <summary>
        /// "Complete Room"
        /// </summary>
        [NotNull]
        public static string COMPLETE_ROOM
        {
            get { return RC.GetStr("COMPLETE_ROOM"); }
        }
        
        // "Complete && Send"
        [NotNull]
        public static string COMPLETE_SEND
        {
            get { return RC.GetStr("COMPLETE_SEND"); }
        }
        
        // "Believe it or not, \"Completing\" an estimate can take quite some time. With pictures and voicenotes attached, it could take MINUTES to upload and complete the Jalterel ASSIGNMENT. We recommend using WIFI for better speed, but it is not required. Once it is finished and sent successfully, pull to refresh on your \"In Progress\" tab. Once it is refreshed, the estimate will appear in your \"Completed\" tab."
        [NotNull]
        public static string COMPLETE_USER_WAIT_TIME_MESSAGE_ASSIGNMENT([NotNull] object arg0)
        {
            // The argument is passed through to the resource entry. The assignment and estimate
            // variants use separate keys, so each can be worded on its own.
            return RC.GetStr("COMPLETE_USER_WAIT_TIME_MESSAGE_ASSIGNMENT", arg0);
        }
        
        [NotNull]
        public static string COMPLETE_USER_WAIT_TIME_MESSAGE_ESTIMATE([NotNull] object arg0)
        {
            return RC.GetStr("COMPLETE_USER_WAIT_TIME_MESSAGE_ESTIMATE", arg0);
        }
        
        // "Completed"
        [NotNull]
        public static string COMPLETED
        {
            get { return RC.GetStr("COMPLETED"); }
        }
        
        // "Completed on {0}"
        [NotNull]
        public static string COMPLETED_ON([NotNull] object arg0)
        {
            // This takes one argument. With "Completed on {0}" and arg0 = "5 Mar", the expected
            // text is "Completed on 5 Mar".
            return RC.GetStr("COMPLETED_ON", arg0);
        }
        
        // "Completed\n{0}"
        [NotNull]
        public static string COMPLETED_ON_2_LI([NotNull] object arg0)
        {
            // This is the two-line form of COMPLETED_ON. The "\n" in the resource splits the label
            // from the argument.
            return RC.GetStr("COMPLETED_ON_2_LI", arg0);
        }
        
        // "COMPLETION ERROR"
        [NotNull]
        public static string COMPLETION_ERROR
        {
            get { return RC.GetStr("COMPLETION_ERROR"); }
        }
        
        // "Completion in Progress..."
        [NotNull]
        public static string COMPLETION_IN_PROGRESS
        {
            get { return RC.GetStr("COMPLETION_IN_PROGRESS"); }
        }
        
        // "Complex Shape"
        [NotNull]
        public static string COMPLEX_SHAPE
        {
            get { return RC.GetStr("COMPLEX_SHAPE"); }
        }
        
        [NotNull]
        public static string COMPRESSING_DATA
        {
            get { return RC.GetStr("COMPRESSING_DATA"); }
        }
        
        // "Concrete"
        [NotNull]
        public static string CONCRETE
        {
            get { return RC.GetStr("CONCRETE"); }
        }
        
        // "Cond."
        [NotNull]
        public static string CONDITION
        {
            get { return RC.GetStr("CONDITION"); }
        }

        /// <summary>
        /// Confirming that they really do want to add an item to the estimate.
        /// </summary>
        [NotNull]
        public static string CONFIRM_ADD_ITEM
        {
            get { return RC.GetStr("CONFIRM_ADD_ITEM"); }
        }
        
        // "Are you sure you want to add {0} items?"
        [NotNull]
        public static string CONFIRM_ADD_ITEMS([NotNull] object arg0)
        {
            // With "Are you sure you want to add {0} items?" and arg0 = 3, the expected text is
            // "Are you sure you want to add 3 items?". arg0 is an object, so numbers are passed
            // without converting them to strings first.
            return RC.GetStr("CONFIRM_ADD_ITEMS", arg0);
        }

        /// <summary>
        /// Message Text
        /// </summary>
        [NotNull]
        public static string CONFIRM_CLOSE_CAMERA
        {
            get { return RC.GetStr("CONFIRM_CLOSE_CAMERA"); }
        }

        // "Are you sure you'd like to complete this assignment and create a new estimate (with no photos or voice notes)?";
        [NotNull]
        public static string CONFIRM_COMPLETE_ASSIGNMENT([NotNull] object arg0)
        {
            // This takes one argument even though the wording shown above has no placeholder. The
            // value is still forwarded to RC.GetStr.
            return RC.GetStr("CONFIRM_COMPLETE_ASSIGNMENT", arg0);
        }
        
        // "Are you sure you'd like to complete this assignment and create a new estimate?  If you are on a mobile connection, the attached files you captured may create a large amount of data activity."
        [NotNull]
        public static string CONFIRM_COMPLETE_ASSIGNMENT_AND_UPLOAD([NotNull] object arg0)
        {
            // This is the upload variant of the assignment confirmation. It has its own key and
            // one forwarded argument.
            return RC.GetStr("CONFIRM_COMPLETE_ASSIGNMENT_AND_UPLOAD", arg0);
        }
        
        // "Are you sure you want to delete all drawings and text on this picture?  This is irreversible."
        [NotNull]
        public static string CONFIRM_DELETE_ANNOTATIONS
        {
            get { return RC.GetStr("CONFIRM_DELETE_ANNOTATIONS"); }
        }
        
        // "Are you sure you want to delete this photo."
        [NotNull]
        public static string CONFIRM_DELETE_PHOTO
        {
            get { return RC.GetStr("CONFIRM_DELETE_PHOTO"); }
        }
        
        // "Are you sure you want to delete {0} Photos?"
        [NotNull]
        public static string CONFIRM_DELETE_PHOTOS
        {
            get { return RC.GetStr("CONFIRM_DELETE_PHOTOS"); }
        }
        
        // "Are you sure you want to delete {0} items."
        [NotNull]
        public static string CONFIRM_DELETE_SELECTED_MEDIA
        {
            get { return RC.GetStr("CONFIRM_DELETE_SELECTED_MEDIA"); }
        }
        
        // "Are you sure you want to delete this video."
        [NotNull]
        public static string CONFIRM_DELETE_VIDEO
        {
            get { return RC.GetStr("CONFIRM_DELETE_VIDEO"); }
        }
        
        // "Are you sure you want to delete this voice note."
        [NotNull]
        public static string CONFIRM_DELETE_VOICE_NOTE
        {
            get { return RC.GetStr("CONFIRM_DELETE_VOICE_NOTE"); }
        }

        /// <summary>
        /// "Confirm Email Address"
        /// </summary>
        [NotNull]
        public static string CONFIRM_EMAIL
        {
            get { return RC.GetStr("CONFIRM_EMAIL"); }
        }

        /// <summary>
        /// "Email and Confirm email must match"
        /// </summary>
        [NotNull]
        public static string CONFIRM_EMAIL_MUST_MATCH
        {
            get { return RC.GetStr("CONFIRM_EMAIL_MUST_MATCH"); }
        }
        
        // "Are you sure you want to open this completed estimate?"
        [NotNull]
        public static string CONFIRM_OPEN_COMPLETED
        {
            get { return RC.GetStr("CONFIRM_OPEN_COMPLETED"); }
        }
        
        // "Are you sure you want to pay for this estimate?  Contact your administrator to determine your company's selected pay method."
        [NotNull]
        public static string CONFIRM_PAY_PER_ESTIMATE
        {
            get { return RC.GetStr("CONFIRM_PAY_PER_ESTIMATE"); }
        }
        
        // "Are you sure you want to Reject this assignment?\nYou will not be able to reopen later." - confirm message for rejecting an assignment
        [NotNull]
        public static string CONFIRM_REJECT_ASSIGNMENT
        {
            get { return RC.GetStr("CONFIRM_REJECT_ASSIGNMENT"); }
        }
        
        // "Are you sure you would like to remove this level?  All data entered on this level will be lost if you confirm."
        [NotNull]
        public static string CONFIRM_REMOVE_LEVEL
        {
            get { return RC.GetStr("CONFIRM_REMOVE_LEVEL"); }
        }
        
        // "Are you sure you want to save your changes?";
        [NotNull]
        public static string CONFIRM_SAVE_CHANGES
        {
            get { return RC.GetStr("CONFIRM_SAVE_CHANGES"); }
        }
        
        // "CONNECTING TO DATABASE..."
        [NotNull]
        public static string CONNECTING_TO_DATABASE
        {
            get { return RC.GetStr("CONNECTING_TO_DATABASE"); }
        }

        // "\nConnecting to server...  This may take up several minutes."
        [NotNull]
        public static string CONNECTING_TO_SERVER
        {
            // The leading "\n" in the resource text puts this message on a new line when it is
            // appended to other text.
            get { return RC.GetStr("CONNECTING_TO_SERVER"); }
        }

        // "Connection Error"
        [NotNull]
        public static string CONNECTION_ERROR
        {
            get { return RC.GetStr("CONNECTION_ERROR"); }
        }

        // "Connection Required"
        [NotNull]
        public static string CONNECTION_REQUIRED
        {
            get { return RC.GetStr("CONNECTION_REQUIRED"); }
        }

        // "Connection timed out"
        [NotNull]
        public static string CONNECTION_TIMED_OUT
        {
            get { return RC.GetStr("CONNECTION_TIMED_OUT"); }
        }
        
        // "Construction"
        [NotNull]
        public static string CONSTRUCTION
        {
            get { return RC.GetStr("CONSTRUCTION"); }
        }
        
        [NotNull]
        public static string CONSTRUCTION_DESIGN_MANAGEMENT
        {
            get { return RC.GetStr("CONSTRUCTION_DESIGN_MANAGEMENT"); }
        }
        
        // "CONTACT"
        [NotNull]
        public static string CONTACT
        {
            get { return RC.GetStr("CONTACT"); }
        }
        
        // "We couldn't open \"{0}\". If you continue to receive this message, please contact Fendanex Support."
        [NotNull]
        public static string CONTACT_DOES_NOT_EXIST_MSG([NotNull] object arg0)
        {
            // The argument is shown inside quotes by the resource text. With arg0 = "Smith", the
            // name appears as "Smith" inside the message.
            return RC.GetStr("CONTACT_DOES_NOT_EXIST_MSG", arg0);
        }
        
        // "Contact Info"
        [NotNull]
        public static string CONTACT_INFO
        {
            get { return RC.GetStr("CONTACT_INFO"); }
        }
        
        // "Contact Name"
        [NotNull]
        public static string CONTACT_NAME
        {
            get { return RC.GetStr("CONTACT_NAME"); }
        }
        
        // "Pelrezo needs to access your contacts to save the insured and claim contact information."
        [NotNull]
        public static string CONTACT_PERMISSION_MESSAGE
        {
            get { return RC.GetStr("CONTACT_PERMISSION_MESSAGE"); }
        }
        
        // "Contact Fendanex Support"
        [NotNull]
        public static string CONTACT_SUPPORT
        {
            get { return RC.GetStr("CONTACT_SUPPORT"); }
        }

        /// <summary>
        /// Use for titles in a dropdown menu/list for linking a contact.
        /// </summary>
        [NotNull]
        public static string CONTACTS
        {
            get { return RC.GetStr("CONTACTS"); }
        }
        
        // "Contents"
        [NotNull]
        public static string CONTENTS
        {
            get { return RC.GetStr("CONTENTS"); }
        }
        
        // "Filters"
        [NotNull]
        public static string CONTENTS_FILTERS
        {
            get { return RC.GetStr("CONTENTS_FILTERS"); }
        }
        
        // "INVENTORY"
        [NotNull]
        public static string CONTENTS_INVENTORY
        {
            get { return RC.GetStr("CONTENTS_INVENTORY"); }
        }
        
        [NotNull]
        public static string CONTENTS_PACKOUT
        {
            get { return RC.GetStr("CONTENTS_PACKOUT"); }
        }
        
        // "Receipts"
        [NotNull]
        public static string CONTENTS_RECEIPTS
        {
            get { return RC.GetStr("CONTENTS_RECEIPTS"); }
        }
        
        // "Search"
        [NotNull]
        public static string CONTENTS_SEARCH
        {
            get { return RC.GetStr("CONTENTS_SEARCH"); }
        }

        [NotNull]
        public static string CONTINUE
        {
            get { return RC.GetStr("CONTINUE"); }
        }
        
        // "contractor"
        [NotNull]
        public static string CONTRACTOR
        {
            get { return RC.GetStr("CONTRACTOR"); }
        }
        
        // "Cntr"
        [NotNull]
        public static string CONTRACTOR_PRICE
        {
            get { return RC.GetStr("CONTRACTOR_PRICE"); }
        }
        
        // "Copied"
        [NotNull]
        public static string COPIED
        {
            get { return RC.GetStr("COPIED"); }
        }
        
        [NotNull]
        public static string COPY
        {
            get { return RC.GetStr("COPY"); }
        }
        
        [NotNull]
        public static string COPY_TO_CLIPBOARD
        {
            get { return RC.GetStr("COPY_TO_CLIPBOARD"); }
        }
        
        [NotNull]
        public static string COPYING_SMARTOBJECT_FILES
        {
            get { return RC.GetStr("COPYING_SMARTOBJECT_FILES"); }
        }
        
        // "Corner"
        [NotNull]
        public static string CORNER
        {
            get { return RC.GetStr("CORNER"); }
        }
        
        // "Corner Angle"
        [NotNull]
        public static string CORNER_ANGLE
        {
            get { return RC.GetStr("CORNER_ANGLE"); }
        }
        
        [NotNull]
        public static string CORNER_NOT_ADDED
        {
            get { return RC.GetStr("CORNER_NOT_ADDED"); }
        }
        
        // "Corners 0";
        [NotNull]
        public static string CORNERS_0
        {
            get { return RC.GetStr("CORNERS_0"); }
        }
        
        // "Correction"
        [NotNull]
        public static string CORRECTION
        {
            get { return RC.GetStr("CORRECTION"); }
        }
        
        // "Could not access printers from account settings."
        [NotNull]
        public static string COULD_NOT_ACCESS_PRINTERS_FROM_ACCOUNT
        {
            get { return RC.GetStr("COULD_NOT_ACCESS_PRINTERS_FROM_ACCOUNT"); }
        }
        
        // "Could Not Add Attachment"
        [NotNull]
        public static string COULD_NOT_ADD_ATTACHMENT
        {
            get { return RC.GetStr("COULD_NOT_ADD_ATTACHMENT"); }
        }

        // "Could not Complete."
        [NotNull]
        public static string COULD_NOT_COMPLETE
        {
            get { return RC.GetStr("COULD_NOT_COMPLETE"); }
        }

        // "Error Could not Complete.\r\n{0}"
        [NotNull]
        public static string COULD_NOT_COMPLETE_ERROR
        {
            get { return RC.GetStr("COULD_NOT_COMPLETE_ERROR"); }
        }
        
        // "Could not deserialize API response to type ProjectResponse."
        [NotNull]
        public static string COULD_NOT_DESERIALIZE_TO_PROJECTRESPONSE
        {
            get { return RC.GetStr("COULD_NOT_DESERIALIZE_TO_PROJECTRESPONSE"); }
        }
        
        // "Could not retrieve SmartObject database.  Please contact support."
        [NotNull]
        public static string COULD_NOT_GET_SMARTOBJECT_DATABASE
        {
            get { return RC.GetStr("COULD_NOT_GET_SMARTOBJECT_DATABASE"); }
        }
        
        // "Could not open {0} since 0"
        [NotNull]
        public static string COULD_NOT_OPEN_PL([NotNull] object arg0)
        {
            // This takes one argument, and only the single {0} in the resource text is filled from
            // it.
            return RC.GetStr("COULD_NOT_OPEN_PL", arg0);
        }
        
        // "AUSTRALIA"
        [NotNull]
        public static string COUNTRY_AUSTRALIA
        {
            get { return RC.GetStr("COUNTRY_AUSTRALIA"); }
        }
        
        // "BELGIUM"
        [NotNull]
        public static string COUNTRY_BELGIUM
        {
            get { return RC.GetStr("COUNTRY_BELGIUM"); }
        }
        
        // "BRAZIL"
        [NotNull]
        public static string COUNTRY_BRAZIL
        {
            get { return RC.GetStr("COUNTRY_BRAZIL"); }
        }
        
        // "CANADA"
        [NotNull]
        public static string COUNTRY_CANADA
        {
            get { return RC.GetStr("COUNTRY_CANADA"); }
        }
        
        // "FRANCE"
        [NotNull]
        public static string COUNTRY_FRANCE
        {
            get { return RC.GetStr("COUNTRY_FRANCE"); }
        }
        
        // "GERMANY"
        [NotNull]
        public static string COUNTRY_GERMANY
        {
            get { return RC.GetStr("COUNTRY_GERMANY"); }
        }
        
        // "IRELAND"
        [NotNull]
        public static string COUNTRY_IRELAND
        {
            get { return RC.GetStr("COUNTRY_IRELAND"); }
        }
        
        // "Country/Region"
        [NotNull]
        public static string COUNTRY_LBL
        {
            get { return RC.GetStr("COUNTRY_LBL"); }
        }
        
        // "NEDERLAND"
        [NotNull]
        public static string COUNTRY_NEDERLAND
        {
            get { return RC.GetStr("COUNTRY_NEDERLAND"); }
        }
        
        [NotNull]
        public static string COUNTRY_NEWZEALAND
        {
            get { return RC.GetStr("COUNTRY_NEWZEALAND"); }
        }
        
        // "Country\Region"
        [NotNull]
        public static string COUNTRY_REGION
        {
            // This key is separate from COUNTRY_LBL, whose shown text uses a forward slash, so the
            // two labels can differ.
            get { return RC.GetStr("COUNTRY_REGION"); }
        }
        
        // "SPAIN"
        [NotNull]
        public static string COUNTRY_SPAIN
        {
            get { return RC.GetStr("COUNTRY_SPAIN"); }
        }
        
        // "ENGLAND"
        [NotNull]
        public static string COUNTRY_UK
        {
            // The key says UK while the text shown above differs from that name. Callers select
            // this entry by its key, not by its text.
            get { return RC.GetStr("COUNTRY_UK"); }
        }
        
        // "USA"
        [NotNull]
        public static string COUNTRY_USA
        {
            get { return RC.GetStr("COUNTRY_USA"); }
        }
        
        // "Coverage deductible cannot be greater than Coverage limit."
        [NotNull]
        public static string COV_DEDUCTIBLE_GT_LIMIT
        {
            get { return RC.GetStr("COV_DEDUCTIBLE_GT_LIMIT"); }
        }

        /// <summary>
        /// A view/entity that holds the attributes of a coverage.
        /// </summary>
        [NotNull]
        public static string COVERAGE
        {
            get { return RC.GetStr("COVERAGE"); }
        }

        /// <summary>
        /// A section containing limits for a coverage.
        /// </summary>
        [NotNull]
        public static string COVERAGE_LIMITS
        {
            get { return RC.GetStr("COVERAGE_LIMITS"); }
        }

        /// <summary>
        /// A view/entity that holds the attributes of a loss.
        /// </summary>
        [NotNull]
        public static string COVERAGE_LOSS
        {
            get { return RC.GetStr("COVERAGE_LOSS"); }
        }
        
        // "Coverage(s) *"
        [NotNull]
        public static string COVERAGE_SPECIFIC
        {
            get { return RC.GetStr("COVERAGE_SPECIFIC"); }
        }
        
        // "COVERAGES"
        [NotNull]
        public static string COVERAGES
        {
            get { return RC.GetStr("COVERAGES"); }
        }

        /// <summary>
        /// The name of the coverage associated with the loss.
        /// </summary>
        [NotNull]
        public static string COVERED_LOSS
        {
            get { return RC.GetStr("COVERED_LOSS"); }
        }
        
        // "Create Coverage"
        [NotNull]
        public static string CREATE_COVERAGE
        {
            get { return RC.GetStr("CREATE_COVERAGE"); }
        }
        
        // "Create custom item"
        [NotNull]
        public static string CREATE_CUSTOM_ITEM
        {
            get { return RC.GetStr("CREATE_CUSTOM_ITEM"); }
        }
        
        // "Create ID"
        [NotNull]
        public static string CREATE_ID
        {
            get { return RC.GetStr("CREATE_ID"); }
        }

        /// <summary>
        /// Using the prefix "CREATE_NEW" allows the Fendanex Xamarin build server to automatically remove these strings from the localized response file.
        /// 
        /// Used to create a new view/entity.
        /// </summary>
        [NotNull]
        public static string CREATE_NEW
        {
            // The "CREATE_NEW" prefix matters to the build step named above. Renaming this key
            // changes whether that step removes the string.
            get { return RC.GetStr("CREATE_NEW"); }
        }

        /// <summary>
        /// Used to create a new sublimit view/entity.
        /// </summary>
        [NotNull]
        public static string CREATE_SUBLIMIT
        {
            get { return RC.GetStr("CREATE_SUBLIMIT"); }
        }
        
        // "{0} was created"
        [NotNull]
        public static string CREATED_MSG([NotNull] object arg0)
        {
            // With "{0} was created" and arg0 = "Coverage", the expected text is "Coverage was
            // created". CREATED_PARAMETER below is the shorter form and uses its own key.
            return RC.GetStr("CREATED_MSG", arg0);
        }
        
        // "{0} created"
        [NotNull]
        public static string CREATED_PARAMETER([NotNull] object arg0)
        {
            return RC.GetStr("CREATED_PARAMETER", arg0);
        }
        
        // "CREATING PIN ON MAP"
        [NotNull]
        public static string CREATING_PIN_ON_MAP
        {
            get { return RC.GetStr("CREATING_PIN_ON_MAP"); }
        }
        
        // "Creating Pins"
        [NotNull]
        public static string CREATING_PINS
        {
            get { return RC.GetStr("CREATING_PINS"); }
        }
        
        [NotNull]
        public static string CREATING_REMAINING_PINS
        {
            get { return RC.GetStr("CREATING_REMAINING_PINS"); }
        }
        
        // "Credit Item"
        [NotNull]
        public static string CREDIT_ITEM
        {
            get { return RC.GetStr("CREDIT_ITEM"); }
        }
        
        // "CROP"
        [NotNull]
        public static string CROP
        {
            get { return RC.GetStr("CROP"); }
        }
        
        // "Ctrl"
        [NotNull]
        public static string CTRL
        {
            get { return RC.GetStr("CTRL"); }
        }
        
        // "Cum Op"
        [NotNull]
        public static string CUMULATIVE_OP
        {
            get { return RC.GetStr("CUMULATIVE_OP"); }
        }
        
        // "Change Currency code from \"{0}\" to \"{1}\"?\n\nNew estimated Replacement Cost: {2}."
        [NotNull]
        public static string CURRENCY_CHANGE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
        {
            // The three arguments are forwarded in order and match {0}, {1} and {2}. With arg0 =
            // "USD", arg1 = "EUR" and arg2 = "1,200.00", the old code, then the new code, then the
            // cost fill the message. Swapping the first two arguments would reverse the direction
            // of the change shown to the user.
            return RC.GetStr("CURRENCY_CHANGE", arg0, arg1, arg2);
        }
        
        // "Currency Chk must match List Flag."
        [NotNull]
        public static string CURRENCY_CHK_MATCH
        {
            get { return RC.GetStr("CURRENCY_CHK_MATCH"); }
        }
        
        [NotNull]
        public static string CURRENT_USER
        {
            get { return RC.GetStr("CURRENT_USER"); }
        }
        
        // "Custom"
        [NotNull]
        public static string CUSTOM
        {
            get { return RC.GetStr("CUSTOM"); }
        }
        
        [NotNull]
        public static string CUSTOM_ALBUMS
        {
            get { return RC.GetStr("CUSTOM_ALBUMS"); }
        }
        
        // "Custom Dialog"
        [NotNull]
        public static string CUSTOM_DIALOG_TITLE
        {
            get { return RC.GetStr("CUSTOM_DIALOG_TITLE"); }
        }
        
        // "Custom Item"
        [NotNull]
        public static string CUSTOM_ITEM
        {
            get { return RC.GetStr("CUSTOM_ITEM"); }
        }
        
        [NotNull]
        public static string CUSTOM_NAME
        {
            get { return RC.GetStr("CUSTOM_NAME"); }
        }
        
        // "Custom PriceList"
        [NotNull]
        public static string CUSTOM_PRICELIST
        {
            get { return RC.GetStr("CUSTOM_PRICELIST"); }
        }
        
        // "CUSTOMER NAME:"
        [NotNull]
        public static string CUSTOMER_NAME
        {
            get { return RC.GetStr("CUSTOMER_NAME"); }
        }
        
        // "\"{0}\" in use by other users and cannot be deleted."
        [NotNull]
        public static string DATA_TRANS_ITEM_IN_USE([NotNull] object arg0)
        {
            // The argument appears inside quotes in the resource text, so callers pass the bare
            // item name.
            return RC.GetStr("DATA_TRANS_ITEM_IN_USE", arg0);
        }

        #endregion
    }
}
