/*
 * Mirrors one project as a flat ESTIMATE_RECORD element whose attributes hold summary fields for a
 * project list. Most properties read or write one attribute each through the XactDoc base. The
 * exceptions are the five flag-backed booleans, which share the single Flags integer, and the
 * lazily created address and phone child documents. LoadFromDoc clears the record with SetDefaults
 * and copies values from a ProjectDoc, deriving some of them, such as the branch/file pair and
 * Extra and Extra2. SaveToDoc and SaveToDocAsync copy most values back through the shared
 * SaveToDoc2, and LoadFromString and SaveToString move the element to and from UTF-8 text.
 */
#region

using System;
using System.Collections;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.Interface.ITables
    {
    public class EstimateSelectionItem : XactDoc
        {
        /// <summary>
        /// Builds a standalone record and runs SetDefaults, so every attribute listed there holds a
        /// known value before any load.
        /// </summary>
        public EstimateSelectionItem()
            : base(TAG_ID)
            {
            SetDefaults();
            }

        /// <summary>
        /// Copies from peer through the base class and skips SetDefaults, so the record keeps
        /// whatever peer's element holds; the cached _phoneDoc and _addressDoc start out null and
        /// are rebuilt on first access.
        /// </summary>
        public EstimateSelectionItem([NotNull] EstimateSelectionItem peer)
            : base(peer)
            {
            }

        /// <summary>
        /// Creates the record under parent instead of standalone, then applies the same defaults as
        /// the parameterless constructor.
        /// </summary>
        public EstimateSelectionItem([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
            {
            SetDefaults();
            }

        protected override XMLTag EleTag
            {
            get { return TAG_ID; }
            }

        // string properties

        public string Profile
            {
            // Profile and Name are the two parts that ComposeUniqueID joins; LoadFromDoc fills
            // them from the project's ProfileCode and ProjCode.
            get { return ReadString(ATTR_PROFILE); }
            set { Write(ATTR_PROFILE, value); }
            }

        public string Name
            {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
            }

        public ProjectType ProjectType
            {
            // Stored as the enum's integer value and cast back without a range check, so an
            // unknown number reads as an undefined ProjectType rather than failing.
            get { return (ProjectType) ReadInt(ATTR_PROJECT_TYPE); }
            set { Write(ATTR_PROJECT_TYPE, (int) value); }
            }

        public string ProjectTypeStr
            {
            // Derived from ProjectType on every read and has no setter; for an integer with no
            // named member, Enum.ToString returns the number as text, e.g. "7".
            get { return ProjectType.ToString(); }
            }

        public string Description
            {
            // LoadFromDoc fills this from the client name and then cuts it to 160 characters;
            // SaveToDoc2 does not copy it back to the project.
            get { return ReadString(ATTR_DESCRIPTION); }
            set { Write(ATTR_DESCRIPTION, value); }
            }

        public LCMChoice LCMType
            {
            // Stored as an integer like the other enum properties; SetDefaults writes
            // default(LCMChoice), the zero value.
            get { return (LCMChoice) ReadInt(ATTR_LCM_TYPE); }
            set { Write(ATTR_LCM_TYPE, (int) value); }
            }

        public ProjectStatus ProjectStatus
            {
            get { return (ProjectStatus) ReadInt(ATTR_PROJECT_STATUS); }
            set { Write(ATTR_PROJECT_STATUS, (int) value); }
            }

        public string ProjectStatusStr
            {
            get { return ProjectStatus.ToString(); }
            }

        public XWDateTime Created
            {
            // Created and CreatedGMT share the created attribute; this getter uses ReadDateTime,
            // while CreatedGMT reads the same stored value through ReadGMTDateTime.
            get { return ReadDateTime(ATTR_CREATED); }
            set { Write(ATTR_CREATED, value); }
            }

        public XWDateTime CreatedGMT
            {
            get { return ReadGMTDateTime(ATTR_CREATED); }
            }

        public XWDateTime Modified
            {
            get { return ReadDateTime(ATTR_MODIFIED); }
            set { Write(ATTR_MODIFIED, value); }
            }

        public XWDateTime ModifiedGMT
            {
            get { return ReadGMTDateTime(ATTR_MODIFIED); }
            }

        public string User
            {
            get { return ReadString(ATTR_USER); }
            set { Write(ATTR_USER, value); }
            }

        public string AssignmentName
            {
            get { return ReadString(ATTR_ASSIGNMENT); }
            // Holds the project's AsgnCode; SaveToDoc2 writes an empty string in place of null.
            set { Write(ATTR_ASSIGNMENT, value); }
            }

        public bool MobileCreateRoofRequest
            {
            get { return ReadBool(ATTR_MOBILE_CREATE_ROOF_REQUEST); }
            set { Write(ATTR_MOBILE_CREATE_ROOF_REQUEST, value); }
            }

        public string BranchFile
            {
            // Set by LoadFromDoc as branch number, hyphen, file number; the value is not written
            // back to the project.
            get { return ReadString(ATTR_BRANCH_FILE); }
            set { Write(ATTR_BRANCH_FILE, value); }
            }

        public string ProfileCompany
            {
            // A non-empty value makes SaveToDoc and SaveToDocAsync look up the company's
            // description in the profile lists before they copy values into the project.
            get { return ReadString(ATTR_PROFILE_COMPANY); }
            set { Write(ATTR_PROFILE_COMPANY, value); }
            }

        public ValuationType ValuationType
            {
            // For projects other than Valuation and Valuation360, LoadFromDoc derives this from
            // the policy type and SaveToDoc2 turns it back into a policy type, so only Commercial
            // and Residential round-trip for those projects.
            get { return (ValuationType) ReadInt(ATTR_VALUATION_TYPE); }
            set { Write(ATTR_VALUATION_TYPE, (int) value); }
            }

        public string Extra
            {
            // Extra and Extra2 are filled only by LoadFromDoc, from the extra argument, file
            // number or claim number and from the home phone; they are not saved back.
            get { return ReadString(ATTR_EXTRA); }
            set { Write(ATTR_EXTRA, value); }
            }

        public string Extra2
            {
            get { return ReadString(ATTR_EXTRA2); }
            set { Write(ATTR_EXTRA2, value); }
            }

        public string XnID
            {
            get { return ReadString(ATTR_XNET_ID); }
            set { Write(ATTR_XNET_ID, value); }
            }

        public string XnID2
            {
            get { return ReadString(ATTR_XNET_ID2); }
            set { Write(ATTR_XNET_ID2, value); }
            }

        public double GrandTotal
            {
            // Copied from and to the project's LastCalculatedGrandTotal; this record does not
            // recompute it.
            get { return ReadDouble(ATTR_GRAND_TOTAL); }
            set { Write(ATTR_GRAND_TOTAL, value); }
            }

        public string Estimator
            {
            get { return ReadString(ATTR_ESTIMATOR); }
            set { Write(ATTR_ESTIMATOR, value); }
            }

        public int CurrencyID
            {
            get { return ReadInt(ATTR_CURRENCY_ID); }
            set { Write(ATTR_CURRENCY_ID, value); }
            }

        public string ProjectID
            {
            get { return ReadString(ATTR_PROJECT_ID); }
            set { Write(ATTR_PROJECT_ID, value); }
            }

        public string OrigProjectID
            {
            get { return ReadString(ATTR_ORIGINAL_PROJECT_ID); }
            set { Write(ATTR_ORIGINAL_PROJECT_ID, value); }
            }

        // int properties

        public int TotalLineItems
            {
            get { return ReadInt(ATTR_TOTAL_LINE_ITEMS); }
            set { Write(ATTR_TOTAL_LINE_ITEMS, value); }
            }

        public string JobType
            {
            // Set by LoadFromDoc only for assignment projects, from the rotation trade; otherwise
            // it keeps the empty string written by SetDefaults.
            get { return ReadString(ATTR_JOB_TYPE); }
            set { Write(ATTR_JOB_TYPE, value); }
            }

        public int Flags
            {
            // Bit set behind Unopened, RoofVendor, SentToAltaBex, InspectionInProgress and
            // InspectionViolation; writing a whole integer here replaces all five at once.
            get { return ReadInt(ATTR_FLAGS); }
            set { Write(ATTR_FLAGS, value); }
            }

        public bool Unopened
            {
            // Reads one bit of Flags; the setter reads Flags, changes only that bit through
            // ProjInfoDoc.SetFlag and writes the whole integer back, so the other flags keep their
            // bits.
            get { return ProjInfoDoc.GetFlag(ProjectFlagIndexes.Unopened, Flags); }
            set { Flags = ProjInfoDoc.SetFlag(ProjectFlagIndexes.Unopened, value, Flags); }
            }

        public bool RoofVendor
            {
            get { return ProjInfoDoc.GetFlag(ProjectFlagIndexes.RoofVendor, Flags); }
            set { Flags = ProjInfoDoc.SetFlag(ProjectFlagIndexes.RoofVendor, value, Flags); }
            }

        public bool Collaborate
            {
            // Unlike the flag-backed booleans, Collaborate and ProgressLock each have their own
            // attribute; LoadFromDoc fills them, but SaveToDoc2 does not copy them back.
            get { return ReadBool(ATTR_COLLABORATE); }
            set { Write(ATTR_COLLABORATE, value); }
            }

        public bool ProgressLock
            {
            get { return ReadBool(ATTR_PROGRESS_LOCK); }
            set { Write(ATTR_PROGRESS_LOCK, value); }
            }

        public bool SentToAltaBex
            {
            get { return ProjInfoDoc.GetFlag(ProjectFlagIndexes.SentToAltaBex, Flags); }
            set { Flags = ProjInfoDoc.SetFlag(ProjectFlagIndexes.SentToAltaBex, value, Flags); }
            }

        public bool InspectionInProgress
            {
            get { return ProjInfoDoc.GetFlag(ProjectFlagIndexes.InspectionInProgress, Flags); }
            set { Flags = ProjInfoDoc.SetFlag(ProjectFlagIndexes.InspectionInProgress, value, Flags); }
            }

        public bool InspectionViolation
            {
            get { return ProjInfoDoc.GetFlag(ProjectFlagIndexes.InspectionViolation, Flags); }
            set { Flags = ProjInfoDoc.SetFlag(ProjectFlagIndexes.InspectionViolation, value, Flags); }
            }

        // count

        public int CorrectedCount
            {
            get { return ReadInt(ATTR_CORRECTED_COUNT); }
            set { Write(ATTR_CORRECTED_COUNT, value); }
            }

        // string formats

        public string XactNetAddresses
            {
            get { return ReadString(ATTR_XNET_ADDRESSES); }
            set { Write(ATTR_XNET_ADDRESSES, value); }
            }

        public string Stamp
            {
            get { return ReadString(ATTR_STAMP); }
            set { Write(ATTR_STAMP, value); }
            }

        // smart object filename

        public string SmartObject
            {
            get { return ReadString(ATTR_SMART_OBJECT); }
            set { Write(ATTR_SMART_OBJECT, value); }
            }

        // datetimes

        public XWDateTime LastAttemptedFeeback
            {
            get { return ReadDateTime(ATTR_LAST_FEEDBACK_ATTEMPTED); }
            set { Write(ATTR_LAST_FEEDBACK_ATTEMPTED, value); }
            }

        public XWDateTime Archived
            {
            // These dates start at XWDateTime.MinValue from SetDefaults and are copied straight
            // between this record and ProjInfoDoc in both directions.
            get { return ReadDateTime(ATTR_ARCHIVED); }
            set { Write(ATTR_ARCHIVED, value); }
            }

        public XWDateTime Feedback
            {
            get { return ReadDateTime(ATTR_FEEDBACK); }
            set { Write(ATTR_FEEDBACK, value); }
            }

        public XWDateTime Download
            {
            get { return ReadDateTime(ATTR_DOWNLOAD); }
            set { Write(ATTR_DOWNLOAD, value); }
            }

        public XWDateTime Upload
            {
            get { return ReadDateTime(ATTR_UPLOAD); }
            set { Write(ATTR_UPLOAD, value); }
            }

        public XWDateTime Reassigned
            {
            get { return ReadDateTime(ATTR_REASSIGNED); }
            set { Write(ATTR_REASSIGNED, value); }
            }

        // codes

        public string ValuationCode
            {
            get { return ReadString(ATTR_VALUATION_CODE); }
            set { Write(ATTR_VALUATION_CODE, value); }
            }

        public string XactInfoCode
            {
            get { return ReadString(ATTR_XACTINFO_CODE); }
            set { Write(ATTR_XACTINFO_CODE, value); }
            }

        public string EstimateCode
            {
            get { return ReadString(ATTR_ESTIMATE_CODE); }
            set { Write(ATTR_ESTIMATE_CODE, value); }
            }

        // other

        public bool IsTest
            {
            get { return ReadBool(ATTR_TEST); }
            set { Write(ATTR_TEST, value); }
            }

        public LabelColor.ColorEnum LabelColor
            {
            // Cast from the stored integer like the other enums; SetDefaults leaves it unchanged.
            get { return (LabelColor.ColorEnum) ReadInt(ATTR_LABEL_COLOR); }
            set { Write(ATTR_LABEL_COLOR, (int) value); }
            }

        public string CheckedOutBy
            {
            get { return ReadString(ATTR_CHECKED_OUT_BY); }
            set { Write(ATTR_CHECKED_OUT_BY, value); }
            }

        public ProjectStatus StatusBeforeCheckedOut
            {
            // Kept as a ProjectStatus integer alongside CheckedOutBy; both are copied to and from
            // ProjInfoDoc.
            get { return (ProjectStatus) ReadInt(ATTR_STATUS_BEFORE_CHECKED_OUT); }
            set { Write(ATTR_STATUS_BEFORE_CHECKED_OUT, (int) value); }
            }

        public XWDateTime LastTimeSynced
            {
            get { return ReadDateTime(ATTR_LAST_TIME_SYNCED); }
            set { Write(ATTR_LAST_TIME_SYNCED, value); }
            }

        public const string JOB_TYPE_GENERAL = "General";
        public const string JOB_TYPE_EMERGENCY = "Emergency";

        [NotNull]
        public PhoneDoc PrimaryPhoneNumber
            {
            get
                {
                // Created on first access with this record as parent and cached in _phoneDoc until
                // DestroySubElements clears it.
                if (_phoneDoc == null)
                    {
                    _phoneDoc = new PhoneDoc(this);
                    }

                return _phoneDoc;
                }
            // Assigning copies the given phone's values into the cached child through Assign
            // instead of replacing the reference, so the child stays attached to this record.
            set { PrimaryPhoneNumber.Assign(value); }
            }

        public AddressDoc PrimaryAddress
            {
            get
                {
                // Lazily created and cached like PrimaryPhoneNumber; the setter likewise copies
                // values through Assign.
                if (_addressDoc == null)
                    {
                    _addressDoc = new AddressDoc(this);
                    }

                return _addressDoc;
                }
            set { PrimaryAddress.Assign(value); }
            }

        public string CheckPointPriceList
            {
            get { return ReadString(ATTR_CHECK_POINT_PRICE_LIST); }
            set { Write(ATTR_CHECK_POINT_PRICE_LIST, value); }
            }

        public string PriceList
            {
            get { return ReadString(ATTR_PRICE_LIST); }
            set { Write(ATTR_PRICE_LIST, value); }
            }

        public string MobileProjectPath
            {
            get { return ReadString(ATTR_EST_REPORT_PATH); }
            set { Write(ATTR_EST_REPORT_PATH, value); }
            }

        // The project's pending mobile action (ProjInfoDoc.MobileUpdateAction); named by Shared's project list.
        public MobileUpdateAction MobileUpdateAction
            {
            get { return (MobileUpdateAction) ReadInt(ATTR_MOBILE_UPDATE_ACTION); }
            set { Write(ATTR_MOBILE_UPDATE_ACTION, (int) value); }
            }

        public string ValuationId
            {
            get { return ReadString(ATTR_VALUATION_ID); }
            set { Write(ATTR_VALUATION_ID, value); }
            }

        /// <summary>
        /// Joins profile and code with a pipe, e.g. "P1" and "C7" give "P1|C7"; string
        /// concatenation treats a null argument as empty, so (null, "C7") gives "|C7".
        /// </summary>
        public static string ComposeUniqueID(string profile, string code)
            {
            return profile + "|" + code;
            }

        /// <summary>
        /// Writes a default into each attribute it lists: dates become XWDateTime.MinValue and most
        /// enums their zero value, but ValuationType becomes Residential. ValuationId, LabelColor,
        /// CheckedOutBy, StatusBeforeCheckedOut, LastTimeSynced, the two price lists,
        /// MobileProjectPath, MobileUpdateAction, MobileCreateRoofRequest and the address and phone
        /// children are not written here.
        /// </summary>
        public void SetDefaults()
            {
            // Initialize anything else to defaults here.

            ValuationCode = string.Empty;
            XactInfoCode = string.Empty;
            EstimateCode = string.Empty;
            BranchFile = string.Empty;
            ProfileCompany = string.Empty;
            GrandTotal = 0.0;
            Estimator = string.Empty;
            CurrencyID = 0;
            Flags = 0;
            Collaborate = false;
            ProgressLock = false;
            TotalLineItems = 0;
            JobType = string.Empty;
            CorrectedCount = 0;
            XactNetAddresses = "";
            Stamp = "";
            SmartObject = "";
            IsTest = false;
            Modified = XWDateTime.MinValue;
            ValuationType = ValuationType.Residential;
            LastAttemptedFeeback = XWDateTime.MinValue;
            Archived = XWDateTime.MinValue;
            Feedback = XWDateTime.MinValue;
            Download = XWDateTime.MinValue;
            Upload = XWDateTime.MinValue;
            Reassigned = XWDateTime.MinValue;

            // Clear common strings.

            Profile = string.Empty;
            Name = string.Empty;
            User = string.Empty;
            AssignmentName = string.Empty;
            Description = string.Empty;
            Extra = string.Empty;
            Extra2 = string.Empty;
            XnID = string.Empty;
            XnID2 = string.Empty;
            ProjectID = string.Empty;
            OrigProjectID = string.Empty;
            LCMType = default(LCMChoice);
            ProjectType = default(ProjectType);
            ProjectStatus = default(ProjectStatus);
            Created = XWDateTime.MinValue;
            }

        public void LoadFromDoc([NotNull] IXm8State xm8State, [NotNull] ProjectDoc doc, string extra)
            {
            // Clearing first makes attributes that later steps may skip, such as JobType for a
            // non-assignment project, start from their defaults instead of keeping a previous
            // load's values.
            SetDefaults();

            ProjInfoDoc info = doc.Info;
            ValuationType valuationType = info.ValuationType;
            AdmDoc admDoc = doc.Adm;

            // Commercial projects have an undefined (blank) valuation type.
            // For those the list label for "Valuation type" should indicate
            // whether the project is a replacement (or commercial) job or
            // a cost job.

            if (info.ProjType != ProjectType.Valuation && info.ProjType != ProjectType.Valuation360)
                {
                // For any project type other than the two valuation types, the stored type becomes
                // Commercial when the coverage policy is commercial and Residential otherwise,
                // regardless of info.ValuationType.
                valuationType = admDoc.CoverageLossInfo.IsCommercialTypePolicy ? ValuationType.Commercial : ValuationType.Residential;
                }

            // Branch/file pair:

            string branchFile = string.Empty;

            // The parts are joined when either one is present, so branch "12" with an empty file
            // number gives "12-"; when both are empty, the string stays empty.
            if (!string.IsNullOrEmpty(admDoc.BranchNumber) || !string.IsNullOrEmpty(admDoc.FileNumber))
                {
                branchFile = admDoc.BranchNumber + "-" + admDoc.FileNumber;
                }

            // extra:

            string rest = "";

            // A non-null extra argument wins, even when it is empty; otherwise the file number is
            // used when ARS is available, and the unformatted claim number when it is not. An
            // empty claim leaves rest empty.
            if (extra != null)
                {
                rest = extra;
                }
            else if (xm8State.IsAvailable(AvailableEnum.ARS))
                {
                rest = admDoc.FileNumber;
                }
            else
                {
                bool claimFormatAvailable = xm8State.IsAvailable(AvailableEnum.CLAIM_NUMBER_FORMAT);
                string claim = admDoc.CoverageLossInfo.GetClaimUnformatted(claimFormatAvailable);

                if (claim.Length > 0)
                    {
                    rest = claim;
                    }
                }

            // phone:

            string phone = string.Empty;
            PhoneDoc phoneDoc;

            // Extra2 takes the HOME phone from doc.Client; the primary phone copied into
            // PrimaryPhoneNumber further down is looked up through doc.Contacts.Client.
            if (doc.Client.ContactMethods.GetPhone("HOME", out phoneDoc))
                {
                phone = phoneDoc.PhoneUnformatted;
                }

            Profile = info.ProfileCode;
            Name = info.ProjCode;
            User = info.User;
            ProjectType = info.ProjType;
            LCMType = doc.Prm.LaborCostModel;
            ValuationType = valuationType;
            ValuationId = info.ValuationId;
            ProjectStatus = info.Status;
            AssignmentName = info.AsgnCode;
            Created = info.DateTimeCreated;
            Modified = info.DateTimeLastModified;
            Description = doc.Client.Name;
            BranchFile = branchFile;
            ProfileCompany = doc.XNetInfo.ProfileCompanyCode;
            Extra = rest;
            Extra2 = phone;
            XnID = doc.XNetInfo.TransactionID;
            XnID2 = doc.XNetInfo.TransactionID2;
            GrandTotal = doc.LastCalculatedGrandTotal;
            Estimator = doc.Contacts.Estimator.Name;
            CurrencyID = info.Currency;
            TotalLineItems = doc.TotalLineItems;

            // Only assignment projects get a job type; otherwise JobType keeps the empty string
            // that SetDefaults wrote.
            if (info.IsAsgn)
                {
                JobType = doc.XNetInfo.RotationTrade;
                }

            Collaborate = info.Collaborate;
            ProgressLock = info.ProgressLock;

            // The project's Flags go through a BitArray and back, and when the conversion returns
            // an array the result is written into info.Flags, so this load can change the source
            // document before the value is copied here.
            BitArray flags = SysConvert.BitArrayFromInteger(info.Flags);
            if (flags != null)
                {
                info.Flags = SysConvert.IntegerFromBitArray(flags);
                }

            Flags = info.Flags;

            // Truncation happens after the full name was stored: a 200-character client name is
            // written, then replaced by its first 160 characters.
            if (Description.Length > 160)
                {
                Description = Description.Substring(0, 160);
                }

            // A project without a GUID gets a new one written into the ProjectDoc itself, so
            // loading the record also changes the source document.
            if (info.ProjectGUID.Length == 0)
                {
                info.ProjectGUID = Guid.NewGuid().ToString();
                }

            ProjectID = info.ProjectGUID;
            OrigProjectID = info.OrigProjectGUID;
            CorrectedCount = info.CorrectedCnt;
            XactNetAddresses = info.XactnetAddr;
            Stamp = info.Stamp;
            SmartObject = info.SmartObjFilename;
            LastAttemptedFeeback = info.DateTimeLastAttemptedFeedback;
            Archived = info.DateTimeLastArchived;
            Feedback = info.DateTimeLastFeedback;
            Download = info.DateTimeDownload;
            Upload = info.DateTimeUpload;
            Reassigned = info.DateTimeReassigned;
            ValuationCode = info.AssociatedValuationCode;
            XactInfoCode = info.AssociatedXactInfoCode;
            EstimateCode = info.AssociatedEstimateCode;
            IsTest = info.TestFlag;
            LabelColor = doc.Info.LabelColor;
            CheckedOutBy = doc.Info.CheckedOutBy;
            StatusBeforeCheckedOut = doc.Info.StatusBeforeCheckedOut;
            LastTimeSynced = doc.Info.DateTimeLastSynced;
            CheckPointPriceList = doc.Prm.CheckPointPriceList;
            PriceList = doc.Prm.PriceList;
            MobileProjectPath = doc.Info.MobileProjectPath;
            MobileUpdateAction = doc.Info.MobileUpdateAction;

            ClientDoc client = doc.Contacts.Client;

            AddressDoc primaryAddress;
            // The cached address is replaced only when the client has a primary address;
            // SetDefaults does not clear PrimaryAddress, so otherwise it keeps what it held before
            // this call.
            if (client.Addresses.GetPrimary(out primaryAddress))
                {
                PrimaryAddress = primaryAddress;
                }

            PhoneDoc primaryPhoneDoc;
            // Same rule for the primary phone: without one on the client, PrimaryPhoneNumber keeps
            // its earlier values.
            if (client.ContactMethods.GetPrimaryPhone(out primaryPhoneDoc))
                {
                PrimaryPhoneNumber = primaryPhoneDoc;
                }

            MobileCreateRoofRequest = doc.Info.MobileCreateRoofRequest;
            }

        /// <summary>
        /// Copies the values from this object to the doc
        /// </summary>
        /// <param name="doc">the loaded project document.</param>
        /// <param name="xm8Tables">the xm8tables object from which we can read the description of ProfileCompany.</param>
        public void SaveToDocAsync([NotNull] ProjectDoc doc, [CanBeNull] IXm8Tables xm8Tables, Action onComplete = null)
            {
            // Get the description of the profile company

            if (!string.IsNullOrEmpty(ProfileCompany) && xm8Tables != null)
                {
                // In this branch the copy into doc runs only when GetDescriptionAsync calls back,
                // so doc may still be unchanged when SaveToDocAsync returns; onComplete marks the
                // point where the save has finished.
                var profileLists = xm8Tables.Core.ProfileLists;
                profileLists.GetDescriptionAsync(Profile, ProfileListType.ProfileCompany, ProfileCompany, profCompanyDesc =>
                    {
                        SaveToDoc2(doc, profCompanyDesc);
                        onComplete.RunAction();
                    });
                }
            else
                {
                // With no company code or no tables there is no lookup, so the save and onComplete
                // both run before the method returns, and the document keeps its existing company
                // description.
                SaveToDoc2(doc, null);
                onComplete.RunAction();
                }
            }


        /// <summary>
        ///     Copies the values from this object to the doc
        /// </summary>
        /// <param name="doc">the loaded project document.</param>
        /// <param name="xm8Tables">the xm8tables object from which we can read the description of ProfileCompany.</param>
        public void SaveToDoc([NotNull] ProjectDoc doc, [CanBeNull] IXm8Tables xm8Tables)
            {
            // Get the description of the profile company

            string profCompanyDesc = null;
            // Same condition as SaveToDocAsync, but the description lookup is synchronous and the
            // copy finishes before return.
            if (!string.IsNullOrEmpty(ProfileCompany) && xm8Tables != null)
                {
                IProfileLists profileLists = xm8Tables.Core.ProfileLists;
                profCompanyDesc = profileLists.GetDescription(Profile, ProfileListType.ProfileCompany, ProfileCompany);
                }

            SaveToDoc2(doc, profCompanyDesc);
            }

        /// <summary>
        /// Writes this record's values into the project. Several strings get an empty string in
        /// place of null, and the company description is replaced only by a non-empty lookup
        /// result. Description, BranchFile, Extra, Extra2, JobType, Collaborate and ProgressLock
        /// are not written back.
        /// </summary>
        private void SaveToDoc2([NotNull] ProjectDoc doc, [CanBeNull] string profCompanyDesc)
            {
            ProjInfoDoc info = doc.Info;

            info.ProfileCode = Profile;
            info.ProjCode = Name;
            info.User = User ?? string.Empty;
            // This must come before the policy-type step below, which reads info.ProjType and so
            // sees this record's ProjectType.
            info.ProjType = ProjectType;
            doc.Prm.LaborCostModel = LCMType;
            info.Status = ProjectStatus;
            info.AsgnCode = AssignmentName ?? string.Empty;
            // A null date becomes a new XWDateTime instead of being stored as null.
            info.DateTimeCreated = Created ?? new XWDateTime();
            info.DateTimeLastModified = Modified ?? new XWDateTime();
            doc.XNetInfo.ProfileCompanyCode = ProfileCompany ?? string.Empty;
            if (!string.IsNullOrEmpty(profCompanyDesc)) doc.XNetInfo.ProfileCompanyDesc = profCompanyDesc;
            info.Flags = Flags;
            doc.XNetInfo.TransactionID = XnID;
            doc.XNetInfo.TransactionID2 = XnID2;
            doc.LastCalculatedGrandTotal = GrandTotal;
            doc.Contacts.Estimator.Name = Estimator;
            doc.TotalLineItems = TotalLineItems;
            info.Currency = CurrencyID;

            // When ProjectID is empty, the record adopts the project's GUID, or creates a new GUID
            // and writes it into both; a non-empty ProjectID is not copied to info.ProjectGUID
            // here.
            if (string.IsNullOrEmpty(ProjectID))
                {
                if (info.ProjectGUID.Length == 0)
                    {
                    ProjectID = Guid.NewGuid().ToString();
                    info.ProjectGUID = ProjectID;
                    }
                else
                    {
                    ProjectID = info.ProjectGUID;
                    }
                }

            info.OrigProjectGUID = OrigProjectID;
            info.ValuationType = ValuationType;

            // Commercial projects have an undefined (blank) valuation type.
            // For those, the list label for "Valuation type" indicates
            // whether the project is a replacement (or commercial) job or
            // a cost job, and hence controls the policy type.

            if (info.ProjType != ProjectType.Valuation && info.ProjType != ProjectType.Valuation360)
                {
                // Inverse of the mapping in LoadFromDoc: Commercial gives a commercial policy, and
                // any other ValuationType gives a residential one.
                doc.Adm.CoverageLossInfo.PolicyType =
                    ValuationType == ValuationType.Commercial
                        ? CovLossInfoDoc.PolicyTypeEnum.Commercial
                        : CovLossInfoDoc.PolicyTypeEnum.Residential;
                }

            info.ValuationId = ValuationId;
            info.CorrectedCnt = CorrectedCount;
            info.XactnetAddr = XactNetAddresses ?? string.Empty;
            info.Stamp = Stamp ?? string.Empty;
            info.SmartObjFilename = SmartObject;
            info.DateTimeLastAttemptedFeedback = LastAttemptedFeeback;
            info.DateTimeLastArchived = Archived;
            info.DateTimeLastFeedback = Feedback;
            info.DateTimeDownload = Download;
            info.DateTimeUpload = Upload;
            info.DateTimeReassigned = Reassigned;
            info.AssociatedValuationCode = ValuationCode;
            info.AssociatedXactInfoCode = XactInfoCode;
            info.AssociatedEstimateCode = EstimateCode;
            info.TestFlag = IsTest;
            info.LabelColor = LabelColor;
            info.CheckedOutBy = CheckedOutBy;
            doc.Info.StatusBeforeCheckedOut = StatusBeforeCheckedOut;
            doc.Info.DateTimeLastSynced = LastTimeSynced;
            doc.Info.MobileProjectPath = MobileProjectPath;
            doc.Info.MobileUpdateAction = MobileUpdateAction;
            doc.Prm.CheckPointPriceList = CheckPointPriceList;
            doc.Prm.PriceList = PriceList;

            ClientDoc client = doc.Contacts.Client;

            AddressDoc primaryAddress;
            // The record's address is copied into the client's existing primary address; when the
            // client has none, nothing is created and the address is not saved.
            if (client.Addresses.GetPrimary(out primaryAddress))
                {
                primaryAddress.Assign(PrimaryAddress);
                }

            PhoneDoc primaryPhoneDoc;
            if (client.ContactMethods.GetPrimaryPhone(out primaryPhoneDoc))
                {
                primaryPhoneDoc.Assign(PrimaryPhoneNumber);
                }

            doc.Info.MobileCreateRoofRequest = MobileCreateRoofRequest;
            }

        public bool LoadFromString(string text, out string reason)
            {
            // Null or empty text resets the element, applies the defaults and counts as success.
            if (string.IsNullOrEmpty(text))
                {
                ResetDoc();
                SetDefaults();

                reason = null;
                return true;
                }
            else
                {
                // Parses the UTF-8 bytes of text; on failure, the base class's LastErrorMsg
                // becomes the reason.
                if (!Load(System.Text.Encoding.UTF8.GetBytes(text), false))
                    {
                    reason = LastErrorMsg;
                    return false;
                    }

                reason = null;
                return true;
                }
            }

        public bool SaveToString(out string text, out string reason)
            {
            // text stays null on every failure path, including exceptions.
            text = null;

            try
                {
                byte[] bytes;

                // A false result and a null buffer both report the same resource message, with no
                // further detail.
                if (!Save(out bytes, false) || bytes == null)
                    {
                    reason = RS.COULD_NOT_SAVE_ESTIMATE_RECORD;
                    return false;
                    }

                text = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                reason = null;
                return true;
                }
            catch (Exception e)
                {
                // Exceptions from Save or from decoding become a false result, with the exception
                // message as the reason.
                reason = e.Message;
                return false;
                }
            }

        // implementation

        protected override void DestroySubElements()
            {
            // Dropping the cached children makes the next PrimaryPhoneNumber or PrimaryAddress
            // access build fresh ones under the element; they are cleared before
            // base.DestroySubElements runs.
            _phoneDoc = null;
            _addressDoc = null;
            base.DestroySubElements();
            }

        // data

        // tags

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ESTIMATE_RECORD");

        // string attributes

        private static readonly XMLTag ATTR_VALUATION_ID = XMLTagStrings.GetTag("valuation_id");

        //  value of ProjAdmValuationTypeEnum

        private static readonly XMLTag ATTR_VALUATION_TYPE = XMLTagStrings.GetTag("valuation_type");

        // dates
        private static readonly XMLTag ATTR_MODIFIED = XMLTagStrings.GetTag("modified");
        /// <summary>
        /// Each tag name below is the attribute name read and written in the element, so renaming
        /// one means the value is no longer read from text saved under the old name.
        /// </summary>
        private static readonly XMLTag ATTR_ARCHIVED = XMLTagStrings.GetTag("archived");
        private static readonly XMLTag ATTR_FEEDBACK = XMLTagStrings.GetTag("feedback");
        private static readonly XMLTag ATTR_DOWNLOAD = XMLTagStrings.GetTag("download");
        private static readonly XMLTag ATTR_UPLOAD = XMLTagStrings.GetTag("upload");

        private static readonly XMLTag ATTR_BRANCH_FILE = XMLTagStrings.GetTag("branch_file");
        private static readonly XMLTag ATTR_PROFILE_COMPANY = XMLTagStrings.GetTag("profile_company");

        private static readonly XMLTag ATTR_GRAND_TOTAL = XMLTagStrings.GetTag("grand_total");
        private static readonly XMLTag ATTR_ESTIMATOR = XMLTagStrings.GetTag("estimator");

        private static readonly XMLTag ATTR_CURRENCY_ID = XMLTagStrings.GetTag("currency_id");
        private static readonly XMLTag ATTR_TOTAL_LINE_ITEMS = XMLTagStrings.GetTag("total_line_items");
        private static readonly XMLTag ATTR_JOB_TYPE = XMLTagStrings.GetTag("job_type");
        private static readonly XMLTag ATTR_FLAGS = XMLTagStrings.GetTag("flags");
        private static readonly XMLTag ATTR_COLLABORATE = XMLTagStrings.GetTag("collaborate");
        private static readonly XMLTag ATTR_PROGRESS_LOCK = XMLTagStrings.GetTag("progress_lock");

        private static readonly XMLTag ATTR_CORRECTED_COUNT = XMLTagStrings.GetTag("corrected_count");

        private static readonly XMLTag ATTR_TEST = XMLTagStrings.GetTag("test");

        private static readonly XMLTag ATTR_XNET_ADDRESSES = XMLTagStrings.GetTag("xnet_addresses");
        private static readonly XMLTag ATTR_STAMP = XMLTagStrings.GetTag("stamp");

        private static readonly XMLTag ATTR_SMART_OBJECT = XMLTagStrings.GetTag("smart_object");

        private static readonly XMLTag ATTR_LAST_FEEDBACK_ATTEMPTED = XMLTagStrings.GetTag("last_feedback_attempted");
        private static readonly XMLTag ATTR_REASSIGNED = XMLTagStrings.GetTag("reassigned");

        private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        //  ProjectType

        private static readonly XMLTag ATTR_PROJECT_TYPE = XMLTagStrings.GetTag("project_type");

        //  LcmChioce

        private static readonly XMLTag ATTR_LCM_TYPE = XMLTagStrings.GetTag("lcm_type");

        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");

        //  ProjectStatus

        private static readonly XMLTag ATTR_PROJECT_STATUS = XMLTagStrings.GetTag("project_status");

        private static readonly XMLTag ATTR_CREATED = XMLTagStrings.GetTag("created");

        private static readonly XMLTag ATTR_USER = XMLTagStrings.GetTag("user");
        private static readonly XMLTag ATTR_ASSIGNMENT = XMLTagStrings.GetTag("assignment");
        private static readonly XMLTag ATTR_EXTRA = XMLTagStrings.GetTag("extra");
        private static readonly XMLTag ATTR_EXTRA2 = XMLTagStrings.GetTag("extra2");
        private static readonly XMLTag ATTR_XNET_ID = XMLTagStrings.GetTag("xnet_id");
        private static readonly XMLTag ATTR_XNET_ID2 = XMLTagStrings.GetTag("xnet_id2");
        private static readonly XMLTag ATTR_PROJECT_ID = XMLTagStrings.GetTag("project_id");
        private static readonly XMLTag ATTR_ORIGINAL_PROJECT_ID = XMLTagStrings.GetTag("original_project_id");

        /// <summary>
        /// Property and tag names differ here: ValuationCode, XactInfoCode and EstimateCode are
        /// stored under valuation, xact_info and estimate.
        /// </summary>
        private static readonly XMLTag ATTR_VALUATION_CODE = XMLTagStrings.GetTag("valuation");
        private static readonly XMLTag ATTR_XACTINFO_CODE = XMLTagStrings.GetTag("xact_info");
        private static readonly XMLTag ATTR_ESTIMATE_CODE = XMLTagStrings.GetTag("estimate");

        private static readonly XMLTag ATTR_LABEL_COLOR = XMLTagStrings.GetTag("label_color");
        private static readonly XMLTag ATTR_CHECKED_OUT_BY = XMLTagStrings.GetTag("checked_out_by");

        // value of ProjectStatus

        private static readonly XMLTag ATTR_STATUS_BEFORE_CHECKED_OUT = XMLTagStrings.GetTag("status_before_checked_out");
        private static readonly XMLTag ATTR_LAST_TIME_SYNCED = XMLTagStrings.GetTag("last_time_synced");

        private static readonly XMLTag ATTR_CHECK_POINT_PRICE_LIST = XMLTagStrings.GetTag("check_Point_price_list");
        private static readonly XMLTag ATTR_PRICE_LIST = XMLTagStrings.GetTag("price_list");

        /// <summary>
        /// MobileProjectPath is stored under this est_report_path name.
        /// </summary>
        private static readonly XMLTag ATTR_EST_REPORT_PATH = XMLTagStrings.GetTag("est_report_path");
        private static readonly XMLTag ATTR_MOBILE_UPDATE_ACTION = XMLTagStrings.GetTag("mobile_update_action");

        private static readonly XMLTag ATTR_MOBILE_CREATE_ROOF_REQUEST = XMLTagStrings.GetTag("mobile_roof_request");

        #region Lazy Creation

        /// <summary>
        /// Cache for the lazily built child documents: null until first access and reset by
        /// DestroySubElements.
        /// </summary>
        private PhoneDoc _phoneDoc;
        private AddressDoc _addressDoc;

        #endregion
        }
    }
