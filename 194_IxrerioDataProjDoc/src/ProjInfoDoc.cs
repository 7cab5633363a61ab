using System;
using System.Collections;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Sketch;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data;
using System.Diagnostics.CodeAnalysis;
using Core.Interface.ITables;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// The ProjInfoDoc documents all the attributes of a single Jalterel project
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ProjInfoDoc : XactDoc
    {
        #region Constants

        /// <summary>
        /// Element tag that the default and parent constructors pass to the base and that EleTag
        /// reports; the copy constructor passes only the peer.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROJECT_INFO");
        public const Int32 SU_VERSION = 11;
        public const Int32 XSS_CURRENT_VERSION = 2;
        /// <summary>
        /// Cap on how many user codes ShowFutureChangesToUserUponOpening keeps in its
        /// comma-separated list; with a cap of 3, a fourth new user pushes out the oldest entry.
        /// </summary>
        private const int ARBITRARY_NUMBER_OF_USERS_WE_WILL_SHOW_FUTURE_CHANGES_UPON_OPENING = 3;

        #region Project Tag Strings

        /// <summary>
        /// Each XMLTag below names one attribute or child element of the project element, and the
        /// properties further down read and write through these keys. Changing a tag string changes
        /// the persisted name, so data already saved under the old name would no longer be read.
        /// </summary>
        private static readonly XMLTag ATTR_PROJ_NAME = XMLTagStrings.GetTag("name");
        /// <summary>
        /// Holds the project type as text; ProjType, ProjTypeString and ProjectTypeFromString all
        /// work on this one value.
        /// </summary>
        private static readonly XMLTag ATTR_PROJ_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_MOBILE_CREATE_ROOF_REQUEST = XMLTagStrings.GetTag("mobileCreateRoofRequest");
        /// <summary>
        /// Stored under the "dataType" name; ValuationType and ValuationTypeRawString both read
        /// this same attribute.
        /// </summary>
        private static readonly XMLTag ATTR_VALUATION_TYPE = XMLTagStrings.GetTag("dataType");
        private static readonly XMLTag ATTR_VALUATION_ID = XMLTagStrings.GetTag("ValuationId");
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
        private static readonly XMLTag ATTR_DATA_FOR_CHANGES_THAT_AFFECT_ESTIMATE_TOTAL = XMLTagStrings.GetTag("dataForChangesThatAffectEstimateTotal");
        private static readonly XMLTag ATTR_APP_TYPE = XMLTagStrings.GetTag("appType");
        private static readonly XMLTag ATTR_BUILD_TYPE = XMLTagStrings.GetTag("buildType");
        private static readonly XMLTag ATTR_TEST = XMLTagStrings.GetTag("testProj");
        /// <summary>
        /// Holds the status as a name taken from _projectStatuses by index, not as the enum's
        /// integer; ATTR_STATUS_BEFORE_CHECKED_OUT uses the integer form instead.
        /// </summary>
        private static readonly XMLTag ATTR_STATUS = XMLTagStrings.GetTag("status");
        private static readonly XMLTag ATTR_INCLUDE_ASSN_NOTES = XMLTagStrings.GetTag("includeAssnNotes");
        private static readonly XMLTag ATTR_CC_NOTES = XMLTagStrings.GetTag("CC_NOTES");
        private static readonly XMLTag ATTR_VAL_ADDED_ITEMS = XMLTagStrings.GetTag("valAddedItems");
        private static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");
        private static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("userName");
        private static readonly XMLTag ATTR_LAST_MODIFY_USER_ID = XMLTagStrings.GetTag("lastModUserID");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("NOTES");
        private static readonly XMLTag ATTR_ROOF_MSR_REQ_NOTES = XMLTagStrings.GetTag("roofMsrReqNotes");
        private static readonly XMLTag ATTR_CORRECTED_COUNT = XMLTagStrings.GetTag("correctedCount");
        private static readonly XMLTag ATTR_XNET_ADDRESS = XMLTagStrings.GetTag("xactNetAddress");
        private static readonly XMLTag ATTR_ASGN_CODE = XMLTagStrings.GetTag("assignmentCode");
        /// <summary>
        /// AsgnCode value that IsFieldAsgn tests for by exact, case-sensitive string equality; the
        /// code is compared as stored, with no trimming.
        /// </summary>
        public const string FIELD_ASSIGNMENT_CODE = "XFLDESTX";
        private static readonly XMLTag ATTR_STAMP = XMLTagStrings.GetTag("stamp");
        private static readonly XMLTag ATTR_SMART_OBJ_FILE = XMLTagStrings.GetTag("smartObjectFilename");
        private static readonly XMLTag ATTR_SMART_OBJ_FILE_UPDATE = XMLTagStrings.GetTag("smartObjectFilenameUpdate");
        private static readonly XMLTag ATTR_SMART_OBJ_FILE_MINI_UPDATE = XMLTagStrings.GetTag("smartObjectFilenameMiniUpdate");
        private static readonly XMLTag ATTR_ASSOCIATED_XACTINFO_CODE = XMLTagStrings.GetTag("associatedXactInfo");
        private static readonly XMLTag ATTR_ASSOCIATED_VALUATION_CODE = XMLTagStrings.GetTag("associatedValuation");
        private static readonly XMLTag ATTR_ASSOCIATED_ESTIMATE_CODE = XMLTagStrings.GetTag("associatedEstimate");
        /// <summary>
        /// Each of the nine date tags from here through statusChange is written two ways: through
        /// Write by the main property and through WriteDirect by its write-only Converted
        /// companion.
        /// </summary>
        private static readonly XMLTag ATTR_DT_CREATED = XMLTagStrings.GetTag("created");
        private static readonly XMLTag ATTR_DT_MODIFIED = XMLTagStrings.GetTag("modified");
        private static readonly XMLTag ATTR_DT_ARCHIVED = XMLTagStrings.GetTag("archived");
        private static readonly XMLTag ATTR_DT_LAST_FEEDBACK = XMLTagStrings.GetTag("lastFeedback");
        private static readonly XMLTag ATTR_DT_LAST_ATT_FEEDBACK = XMLTagStrings.GetTag("lastAttemptedFeedback");
        private static readonly XMLTag ATTR_DT_DOWNLOAD = XMLTagStrings.GetTag("downloaded");
        private static readonly XMLTag ATTR_DT_UPLOAD = XMLTagStrings.GetTag("uploaded");
        private static readonly XMLTag ATTR_DT_REASSIGNED = XMLTagStrings.GetTag("reassigned");
        private static readonly XMLTag ATTR_DT_STATUS_CHANGE = XMLTagStrings.GetTag("statusChange");
        private static readonly XMLTag ATTR_CLAIM_MANAGER = XMLTagStrings.GetTag("claimManager");
        private static readonly XMLTag ATTR_XPERT_VARS = XMLTagStrings.GetTag("XPERT_VARS");
        private static readonly XMLTag ATTR_LIN_IMG_CHANGED = XMLTagStrings.GetTag("LinImgChanged");
        private static readonly XMLTag ATTR_IS_METRIC = XMLTagStrings.GetTag("isMetric");
        private static readonly XMLTag ATTR_MASTERBUILDERID = XMLTagStrings.GetTag("projMasterbuilderID");
        private static readonly XMLTag ATTR_JOB_VIEW_ID = XMLTagStrings.GetTag("jobViewID");
        private static readonly XMLTag ATTR_JOB_VIEW_NAME = XMLTagStrings.GetTag("jobViewName");
        private static readonly XMLTag ATTR_QUICKBOOKS_ID = XMLTagStrings.GetTag("quickBooksID");
        private static readonly XMLTag ATTR_LAST_LIN_ID = XMLTagStrings.GetTag("lastLinID");
        private static readonly XMLTag ATTR_LAST_SUM_ID = XMLTagStrings.GetTag("lastSumID");
        private static readonly XMLTag ATTR_LAST_GRP_ID = XMLTagStrings.GetTag("lastGrpID");
        private static readonly XMLTag ATTR_LAST_LINE_NUMBER = XMLTagStrings.GetTag("lastLineNum");
        private static readonly XMLTag ATTR_CURRENTLY_SELECTED_LINE_ITEM_NUMBER = XMLTagStrings.GetTag("currentlySelectedLineItemNum");
        private static readonly XMLTag ATTR_CURRENTLY_SELECTED_GROUP_ID = XMLTagStrings.GetTag("currentlySelectedGroupID");
        private static readonly XMLTag ATTR_HAS_BEEN_PACKAGED = XMLTagStrings.GetTag("hasBeenPackaged");
        private static readonly XMLTag ATTR_PROJ_COMPANY_TYPE = XMLTagStrings.GetTag("companyType");
        private static readonly XMLTag ATTR_PROJ_PROFILE_CODE = XMLTagStrings.GetTag("profile");
        /// <summary>
        /// Integer attribute holding packed bits. SentToAltaBex, InspectionInProgress,
        /// InspectionViolation, Unopened and RoofVendor each own one bit of it, indexed by
        /// ProjectFlagIndexes.
        /// </summary>
        private static readonly XMLTag ATTR_PROJ_FLAGS = XMLTagStrings.GetTag("flags");

        private static readonly XMLTag ATTR_REFERRAL = XMLTagStrings.GetTag("referral");
        private static readonly XMLTag ATTR_COLLABORATE = XMLTagStrings.GetTag("collaborate");
        private static readonly XMLTag ATTR_PROGRESS_LOCK = XMLTagStrings.GetTag("progressLock");
        private static readonly XMLTag ATTR_DO_NOT_REPORT = XMLTagStrings.GetTag("doNotReport");
        private static readonly XMLTag ATTR_GMT_OFFSET = XMLTagStrings.GetTag("gmtOffset");
        private static readonly XMLTag ATTR_PROJ_SYSID = XMLTagStrings.GetTag("sysID");
        private static readonly XMLTag ATTR_RETURN_COMPLETED = XMLTagStrings.GetTag("returnCompletedReferral");
        /// <summary>
        /// Written as a fixed text by SetVersionCreated and read back as a string by both
        /// GetVersionCreated and the private VersionCreated property.
        /// </summary>
        private static readonly XMLTag ATTR_VERSION_CREATED = XMLTagStrings.GetTag("versionCreated");
        private static readonly XMLTag ATTR_CURR = XMLTagStrings.GetTag("currency");
        private static readonly XMLTag ATTR_PROJECT_GUID = XMLTagStrings.GetTag("projGUID");
        private static readonly XMLTag ATTR_ORIG_PROJECT_GUID = XMLTagStrings.GetTag("origProjGUID");
        private static readonly XMLTag ATTR_LABEL_COLOR = XMLTagStrings.GetTag("labelColor");

        private static readonly XMLTag ATTR_ROOF_MSR_VER = XMLTagStrings.GetTag("roofVer");
        private static readonly XMLTag ATTR_ROOF_KEY = XMLTagStrings.GetTag("roofKey");
        private static readonly XMLTag ATTR_ROOF_XID = XMLTagStrings.GetTag("roofXid");

        #endregion Project Tag Strings

        // Project Status strings and value
        private static readonly string[] _projectStatuses = new string[] { "New", "In_Progress", "Pended", "Completed", "Assigned", "Reassigned",
			"Downloaded", "Uploaded", "No_Status", "", "", "", "", "", "Checked_Out", "ADM_Download", "Reassigned_In_Progress", "X_In_Progress", "Closed",
            "Review", "LockBroken", "LockBrokenAndNotFound" };

        /// <summary>
        /// Holds the original project as base64 text. OrigDoc, RemoveOrigProjDoc and GetOrigProjDoc
        /// all work on this one value.
        /// </summary>
        private static readonly XMLTag ATTR_ORGDOC = XMLTagStrings.GetTag("ORGDOC");
        private static readonly XMLTag ATTR_CLAIM_STATUS = XMLTagStrings.GetTag("claimStatus");
        private static readonly XMLTag ATTR_AUTO_COMPLETE = XMLTagStrings.GetTag("autoComplete");
        private static readonly XMLTag ATTR_INSTANCE_PRODUCT = XMLTagStrings.GetTag("instanceProduct");
        /// <summary>
        /// Written only through SetUnitPriceDecPlaces and read through GetUnitPriceDecPlaces, which
        /// falls back to 2 when the attribute cannot be read as an integer.
        /// </summary>
        private static readonly XMLTag ATTR_UNIT_PRICE_DEC_PLACES = XMLTagStrings.GetTag("unitPriceDecPlaces");
        private static readonly XMLTag ATTR_SNAPSHOT_NAME = XMLTagStrings.GetTag("snapshotName");
        private static readonly XMLTag ATTR_SNAPSHOT_CHANGE_NUM = XMLTagStrings.GetTag("snapshotChangeNum");
        private static readonly XMLTag ATTR_SCOPE_COPIED_FROM_OTHER_PROJ = XMLTagStrings.GetTag("scopeCopiedFromOtherProj");
        private static readonly XMLTag ATTR_CAN_RESET_QR = XMLTagStrings.GetTag("canResetQR");
        /// <summary>
        /// One tag serves two properties: OrigAttachedFiles stores bytes as a ZIP attachment under
        /// it, while OrigAttachedFilesName reads and writes a plain string under the same tag.
        /// </summary>
        internal static readonly XMLTag ATTR_ORG_ATT_FILES = XMLTagStrings.GetTag("extFile_orgAttFiles");
        private static readonly XMLTag ATTR_CHECKED_OUT_BY = XMLTagStrings.GetTag("checkedOutBy");
        /// <summary>
        /// Unlike ATTR_STATUS, this attribute stores the ProjectStatus integer rather than its
        /// name.
        /// </summary>
        private static readonly XMLTag ATTR_STATUS_BEFORE_CHECKED_OUT = XMLTagStrings.GetTag("statusBeforeCheckedOut");
        private static readonly XMLTag ATTR_LAST_TIME_SYNCED = XMLTagStrings.GetTag("lastTimeSynced");
        private static readonly XMLTag ATTR_PT_BENEFITS_WITHIN_COVERAGE = XMLTagStrings.GetTag("ptBenefitsWithinCoverage");
        private static readonly XMLTag ATTR_PARTIAL_DATA = XMLTagStrings.GetTag("partialData");
        private static readonly XMLTag ATTR_MOBILE_REPORTS_PATH = XMLTagStrings.GetTag("mobileReportsPath");
        private static readonly XMLTag ATTR_SU_VER = XMLTagStrings.GetTag("suVer");
        private static readonly XMLTag ATTR_LATEST_SU_WITH_EDITS = XMLTagStrings.GetTag("latestSUWithEdits");
        /// <summary>
        /// Comma-separated user codes, kept up to date by ShowFutureChangesToUserUponOpening
        /// through the private property of the same name.
        /// </summary>
        private static readonly XMLTag ATTR_USERS_THAT_HAVE_SEEN_FUTURE_CHANGES_UPON_OPENING = XMLTagStrings.GetTag("usersThatHaveSeenFutureChangesUponOpening");
        private static readonly XMLTag ATTR_MOBILE_VERSION = XMLTagStrings.GetTag("mobileVersion");
        private static readonly XMLTag ATTR_MOBILE_UPDATE_ACTION = XMLTagStrings.GetTag("mobileUpdateAction");
        private static readonly XMLTag ATTR_XSS_VERSION = XMLTagStrings.GetTag("xssVersion");


        /// <summary>
        /// Value for ProjType if this is a Standard project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_STANDARD = "Standard";

        /// <summary>
        /// Value for ProjType if this is a FemaFlood project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_FEMA_FLOOD = "FEMAFlood";

        /// <summary>
        /// Value for ProjType if this is a Valuation project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_VALUATION = "Valuation";

        /// <summary>
        /// Value for ProjType if this is a Valuation 360 project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_VALUATION_360 = "Valuation 360";

        /// <summary>
        /// Value for ProjType if this is a WorkOrder project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_WORK_ORDER = "WorkOrder";

        /// <summary>
        /// Value for ProjType if this is an XactInfo project.
        /// If PROJ_TYPE is not found in XML, it is treated as an XactInfo project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_XACTINFO = "XactInfo";

        /// <summary>
        /// Value for ProjType if this is a PricingTask project.
        /// </summary>
        private const string ATTR_PROJ_TYPE_NAME_PRICING_TASK = "PricingTask";

        // Valuation Type strings (used for persisting to XML)
        private const string ATTR_VALUATION_TYPE_NAME_AGRICULTURAL = "Agricultural";
        /// <summary>
        /// Persisted codes for the two condo variants. The ValuationType getter and setter map
        /// CondoBareWallsIn and CondoAsBuilt to and from these short strings, not to the longer
        /// labels used in ValuationTypeList.
        /// </summary>
        private const string ATTR_VALUATION_TYPE_NAME_CONDO_BWI = "CU_BWI";
        private const string ATTR_VALUATION_TYPE_NAME_CONDO_AB = "CU_AB";
        private const string ATTR_VALUATION_TYPE_NAME_MANUFACTURED_HOME = "ManufacturedHome";
        private const string ATTR_VALUATION_TYPE_NAME_RESIDENTIAL = "Residential";
        private const string ATTR_VALUATION_TYPE_NAME_COMMERCIAL = "Commercial";

        #endregion Constants

        #region Member variables

        /// <summary>
        /// Cache of valuation types.
        /// </summary>
        private EnumDbUIList<ValuationType> _valuationTypeList;

        /// <summary>
        /// Child wrapper for XpertVars, built on first access and bound to this document;
        /// DestroySubElements sets it and the other child caches back to null.
        /// </summary>
        private ABSymbolTree3Doc _xpertVars;

        /// <summary>
        /// Wrappers for the satellite image, referral notes, LANNERA types and aerial images; each
        /// one is created the first time its getter runs.
        /// </summary>
        private ProjImageDoc _satelliteImage;
        private ReferralNotesDoc _referralNotes;
        private LANNERATypes _lanneraTypes;
        private AerialImagesDoc _aerialImages;

        #endregion Member variables
        #region Public Properties

        /// <summary>
        /// Cache of valuation type values.
        /// </summary>
        public EnumDbUIList<ValuationType> ValuationTypeList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Built once on first access and reused, since it depends only on constants.
                // Unknown is passed ahead of the six entries. The labels for the condo and
                // manufactured home entries differ from the codes the ValuationType property
                // persists, so these strings must not be used as stored values.
                if (_valuationTypeList == null)
                {
                    _valuationTypeList = new EnumDbUIList<ValuationType>(ValuationType.Unknown,
                        new EnumDbUI<ValuationType>(ValuationType.Agricultural, ATTR_VALUATION_TYPE_NAME_AGRICULTURAL, RS.XV_VAL_AGR),
                        new EnumDbUI<ValuationType>(ValuationType.Commercial, ATTR_VALUATION_TYPE_NAME_COMMERCIAL, RS.XV_VAL_COM),
                        new EnumDbUI<ValuationType>(ValuationType.CondoAsBuilt, "Condo Unit - As Built", RS.XV_VAL_CAB),
                        new EnumDbUI<ValuationType>(ValuationType.CondoBareWallsIn, "Condo Unit - Bare Walls In", RS.XV_VAL_CBWI),
                        new EnumDbUI<ValuationType>(ValuationType.ManufacturedHome, "Manufactured Homes", RS.XV_VAL_MH),
                        new EnumDbUI<ValuationType>(ValuationType.Residential, ATTR_VALUATION_TYPE_NAME_RESIDENTIAL, RS.XV_VAL_RES));
                }
                return _valuationTypeList;
            }
        }

        /// <summary>
        /// Creates the element with this class's tag and no parent argument.
        /// </summary>
        public ProjInfoDoc()
            : base(TAG_NAME)
        { }
        /// <summary>
        /// Builds the document from an existing ProjInfoDoc through the base peer constructor;
        /// unlike the other two constructors, it does not pass TAG_NAME itself.
        /// </summary>
        public ProjInfoDoc([NotNull]ProjInfoDoc peer)
            : base(peer)
        { }
        /// <summary>
        /// Creates the element under the given parent document, tagged with TAG_NAME.
        /// </summary>
        public ProjInfoDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        /// <summary>
        /// Reports TAG_NAME to the base, so the element name matches what the constructors pass.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Converts the stored text through ProjectTypeFromString on every access. Text that
        /// matches no known name, including an empty value, comes back as Standard, so this getter
        /// never returns Unknown.
        /// </summary>
        public ProjectType ProjType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Default = ATTR_PROJ_TYPE_NAME_STANDARD, RequiresReview = true, Documentation = "Possible values in the xml in the xml are: " + ATTR_PROJ_TYPE_NAME_STANDARD + ", FemaFlood, " + ATTR_PROJ_TYPE_NAME_VALUATION + ", " + ATTR_PROJ_TYPE_NAME_WORK_ORDER + ", XactInfo"
                + ", " + ATTR_PROJ_TYPE_NAME_PRICING_TASK + ".  After being read in, the value is converted to ProjectType enum value.")]
            get
            {
                ProjectType projType = ProjectTypeFromString(ProjTypeString);
                // IF the value in the xml is not recognized, show it as a standard project.
                if (projType == ProjectType.Unknown)
                    return ProjectType.Standard;
                else
                    return projType;
            }
            set
            {
                // Persists the enum as its text name. Unknown, XactInfo and any other unlisted
                // value all fall to the default branch and write "XactInfo", so setting Unknown
                // reads back as XactInfo.
                switch (value)
                {
                    case ProjectType.Standard:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_STANDARD);
                        break;
                    case ProjectType.FemaFlood:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_FEMA_FLOOD);
                        break;
                    case ProjectType.WorkOrder:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_WORK_ORDER);
                        break;
                    case ProjectType.Valuation360:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_VALUATION_360);
                        break;
                    case ProjectType.Valuation:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_VALUATION);
                        break;
                    case ProjectType.PricingTask:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_PRICING_TASK);
                        break;
                    default:
                        Write(ATTR_PROJ_TYPE, ATTR_PROJ_TYPE_NAME_XACTINFO);
                        break;
                }
            }
        }

        /// <summary>
        /// value from the xml for ProjType (else emty string if it was not in the xml).<br></br>
        /// Since ProjType is used to set ProjectType, there could be potential problems when it is set it to an unknown verion of the string.
        /// </summary>
        public string ProjTypeString
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Raw text before conversion. It lets callers tell a genuinely stored "Standard"
                // apart from unrecognised text, which ProjType also reports as Standard.
                return ReadString(ATTR_PROJ_TYPE);
            }
        }

        /// <summary>
        /// Return the ProjType enum value for a given string.
        /// <param name="projTypeString">The XML value for the récord.</param>
        /// </summary>
        internal static ProjectType ProjectTypeFromString(string projTypeString)
        {
            // Exact, case-sensitive match against the seven persisted names; for example
            // "Valuation" maps to Valuation, while "valuation" falls to Unknown.
            switch (projTypeString)
            {
                case ATTR_PROJ_TYPE_NAME_VALUATION:
                    return ProjectType.Valuation;
                case ATTR_PROJ_TYPE_NAME_VALUATION_360:
                    return ProjectType.Valuation360;
                case ATTR_PROJ_TYPE_NAME_WORK_ORDER:
                    return ProjectType.WorkOrder;
                case ATTR_PROJ_TYPE_NAME_XACTINFO:
                    return ProjectType.XactInfo;
                case ATTR_PROJ_TYPE_NAME_PRICING_TASK:
                    return ProjectType.PricingTask;
                case ATTR_PROJ_TYPE_NAME_STANDARD:
                    return ProjectType.Standard;
                case ATTR_PROJ_TYPE_NAME_FEMA_FLOOD:
                    return ProjectType.FemaFlood;
                default:
                    return ProjectType.Unknown;
            }
        }

        /// <summary>
        /// unmodified data of the attribute value from the xml only for the project Valuation type.
        /// </summary>
        public string ValuationTypeRawString
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Unconverted text of the attribute that ValuationType reads; useful where the
                // getter's Residential fallback would hide an unrecognised value.
                return ReadString(ATTR_VALUATION_TYPE);
            }
        }

        public ValuationType ValuationType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Default = ATTR_VALUATION_TYPE_NAME_RESIDENTIAL, RequiresReview = true, Documentation = "Possible values in the xml in the xml are: " + ATTR_VALUATION_TYPE_NAME_RESIDENTIAL + ", " + ATTR_VALUATION_TYPE_NAME_COMMERCIAL + ", " + ATTR_VALUATION_TYPE_NAME_AGRICULTURAL + ", CondoBareWallsIn, CondoAsBuilt, " + ATTR_VALUATION_TYPE_NAME_MANUFACTURED_HOME
                + ".  After being read in, the value is converted to ValuationType enum value.")]
            get
            {
                // Unrecognised or empty text falls to Residential. For example, a stored
                // "Residential" and a stored "Condo Unit - As Built" both read as Residential,
                // because the condo match needs "CU_AB".
                string valuationTypeString = ReadString(ATTR_VALUATION_TYPE);
                switch (valuationTypeString)
                {
                    case ATTR_VALUATION_TYPE_NAME_COMMERCIAL:
                        return ValuationType.Commercial;
                    case ATTR_VALUATION_TYPE_NAME_AGRICULTURAL:
                        return ValuationType.Agricultural;
                    case ATTR_VALUATION_TYPE_NAME_CONDO_BWI:
                        return ValuationType.CondoBareWallsIn;
                    case ATTR_VALUATION_TYPE_NAME_CONDO_AB:
                        return ValuationType.CondoAsBuilt;
                    case ATTR_VALUATION_TYPE_NAME_MANUFACTURED_HOME:
                        return ValuationType.ManufacturedHome;
                    default:
                        return ValuationType.Residential;
                }
            }
            set
            {
                // Commercial has no case of its own and is written by the default branch, which
                // also catches Unknown and any other value. Setting Unknown therefore stores
                // "Commercial" and reads back as Commercial.
                switch (value)
                {
                    case ValuationType.Residential:
                        Write(ATTR_VALUATION_TYPE, ATTR_VALUATION_TYPE_NAME_RESIDENTIAL);
                        break;
                    case ValuationType.Agricultural:
                        Write(ATTR_VALUATION_TYPE, ATTR_VALUATION_TYPE_NAME_AGRICULTURAL);
                        break;
                    case ValuationType.CondoBareWallsIn:
                        Write(ATTR_VALUATION_TYPE, ATTR_VALUATION_TYPE_NAME_CONDO_BWI);
                        break;
                    case ValuationType.CondoAsBuilt:
                        Write(ATTR_VALUATION_TYPE, ATTR_VALUATION_TYPE_NAME_CONDO_AB);
                        break;
                    case ValuationType.ManufacturedHome:
                        Write(ATTR_VALUATION_TYPE, ATTR_VALUATION_TYPE_NAME_MANUFACTURED_HOME);
                        break;
                    default:
                        Write(ATTR_VALUATION_TYPE, ATTR_VALUATION_TYPE_NAME_COMMERCIAL);
                        break;
                }
            }
        }

        // DI Valuation ID holder
        public string ValuationId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_VALUATION_ID); }
            set { Write(ATTR_VALUATION_ID, value); }
        }

        /// <summary>
        /// Stored as the name at the enum's index in _projectStatuses, so the enum integers and the
        /// array order must stay in step; for example Closed is written as "Closed", the entry at
        /// index 18.
        /// </summary>
        public ProjectStatus Status
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Default = "New", RequiresReview = true,
            Documentation = "Possible values in the xml (and their corresponding integer value) are as follows: New = 0, InProgress = 1,   Pended = 2, Completed = 3,  Assigned = 4, " +
            "Reassigned = 5,  Downloaded = 6, Uploaded = 7,  NoStatus = 8, PSP occupied 9-13" +
            "CheckedOut = 14, ADMDL = 15, ReassignedInProgress = 16, XScopeInProgress = 17, Closed = 18, Review = 19, LockBroken = 20, LockBrokenAndNotFound = 21.  After being read in, the value is converted from the name value to the corresponding ProjectStatus enum value.")]
            get
            {
                // Linear search that returns the first index whose name equals the stored text.
                // Text matching no entry yields -1 cast to ProjectStatus, and an empty stored
                // string matches the first blank slot, at index 9.
                string val = ReadString(ATTR_STATUS);
                for (int i = 0, m = _projectStatuses.Length; i < m; i++)
                    if (val == _projectStatuses[i])
                        return (ProjectStatus)i;
                return (ProjectStatus)(-1);
            }
            set
            {
                // Values above 0x16 (22) are written as RS.GLOBAL_UNKNOWN instead of being looked
                // up by index, and they leave DateTimeStatusChanged untouched.
                if ((int)value > 0x16)
                {
                    Write(ATTR_STATUS, RS.GLOBAL_UNKNOWN);
                    return;
                }
                // Compares against the status currently stored. Setting the same value again
                // neither rewrites the attribute nor refreshes DateTimeStatusChanged; a real
                // change writes the new name and then records a new change time.
                if (value != Status)
                {
                    Write(ATTR_STATUS, _projectStatuses[(int)value]); // save value in ram even if the file fails on save
                    DateTimeStatusChanged = new XWDateTime(true); // ADDED FOR V6/V7: change status time stamp whenever status changes
                }
            }
        }

        /// <summary>
        /// Left out of the schema, but still persisted as an attribute through ReadBool and Write
        /// like the documented booleans.
        /// </summary>
        public bool MobileCreateRoofRequest
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ReadBool(ATTR_MOBILE_CREATE_ROOF_REQUEST); }
            set { Write(ATTR_MOBILE_CREATE_ROOF_REQUEST, value); }
        }

        /// <summary>
        /// Trimmed both when written and when read, so surrounding whitespace never survives a
        /// round trip; a null value is written as null, without trimming.
        /// </summary>
        [NotNull]
        public string ProjCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 20, Pattern = "", Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadString(ATTR_PROJ_NAME).Trim();
            }
            set
            {
                if (value != null)
                {
                    this.Write(ATTR_PROJ_NAME, value.Trim());
                }
                else
                {
                    this.Write(ATTR_PROJ_NAME, value);
                }
            }
        }

        #region RawCT Adds

        /// <summary>
        /// Plain string pass-throughs with no conversion, default or validation; the empty text
        /// that ReadString returns is passed on as-is.
        /// </summary>
        public string MasterBuilderID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadString(ATTR_MASTERBUILDERID); }
            set { this.Write(ATTR_MASTERBUILDERID, value); }
        }

        public string QuickBooksID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadString(ATTR_QUICKBOOKS_ID); }
            set { this.Write(ATTR_QUICKBOOKS_ID, value); }
        }

        public string JobViewName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadString(ATTR_JOB_VIEW_NAME); }
            set { this.Write(ATTR_JOB_VIEW_NAME, value); }
        }

        public string JobViewID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadString(ATTR_JOB_VIEW_ID); }
            set { this.Write(ATTR_JOB_VIEW_ID, value); }
        }

        #endregion RawCT Adds

        /// <summary>
        /// An empty stored value reads as "9". That default is not written back, so the attribute
        /// stays empty until a caller sets it.
        /// </summary>
        public string Version
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                string version = this.ReadString(ATTR_VERSION);
                if (version.Length == 0)
                {
                    version = "9";
                }
                return version;
            }
            set { this.Write(ATTR_VERSION, value); }
        }

        public string DataForChangesThatAffectEstimateTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_DATA_FOR_CHANGES_THAT_AFFECT_ESTIMATE_TOTAL); }
            set { Write(ATTR_DATA_FOR_CHANGES_THAT_AFFECT_ESTIMATE_TOTAL, value); }
        }

        /// <summary>
        /// Stored as the enum's integer and cast back without any range check, so an integer with
        /// no named member round-trips unchanged.
        /// </summary>
        public ApplicationType AppType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ApplicationType)ReadInt(ATTR_APP_TYPE); }
            set { Write(ATTR_APP_TYPE, (int)value); }
        }

        /// <summary>
        /// Uses the same integer encoding as AppType; BuildType and InstanceProduct are separate
        /// attributes of the same BuildProductEnum type.
        /// </summary>
        public BuildProductEnum BuildType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (BuildProductEnum)ReadInt(ATTR_BUILD_TYPE); }
            set { Write(ATTR_BUILD_TYPE, (int)value); }
        }

        public BuildProductEnum InstanceProduct
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (BuildProductEnum)ReadInt(ATTR_INSTANCE_PRODUCT); }
            set { Write(ATTR_INSTANCE_PRODUCT, (int)value); }
        }

        /// <summary>
        /// Stored as its own attribute through ReadBool and Write, not as a bit of Flags; the same
        /// holds for every bool property here that calls ReadBool.
        /// </summary>
        public bool TestFlag
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_TEST); }
            set { Write(ATTR_TEST, value); }
        }

        public Boolean IsMetric
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_METRIC); }
            set { Write(ATTR_IS_METRIC, value); }
        }

        public bool IncludeAssnNotes
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INCLUDE_ASSN_NOTES); }
            set { Write(ATTR_INCLUDE_ASSN_NOTES, value); }
        }

        /// <summary>
        /// Stored as element text through ReadEditorText and WriteEditorText rather than as an
        /// attribute, matching its Element schema type; Notes and RoofMsrReqNotes follow the same
        /// path.
        /// </summary>
        [NotNull]
        public string CCNotes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get { return ReadEditorText(ATTR_CC_NOTES); }
            set { WriteEditorText(ATTR_CC_NOTES, value); }
        }

        /// <summary>
        /// Round-trips bytes as base64 text. An empty stored string decodes to an empty array, text
        /// that is not valid base64 makes Convert throw FormatException, and setting null makes
        /// Convert throw ArgumentNullException.
        /// </summary>
        [NotNull]
        public byte[] OrigDoc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return System.Convert.FromBase64String(ReadEditorText(ATTR_ORGDOC)); }
            set { WriteEditorText(ATTR_ORGDOC, System.Convert.ToBase64String(value)); }
        }

        // Add QR reset ability
        public bool CanResetQR
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:2-23-12 dva d91861 add QR reset ability.")]
            get { return ReadBool(ATTR_CAN_RESET_QR); }
            set { Write(ATTR_CAN_RESET_QR, value); }
        }

        // ADD: Storing the original project files with QR Reset Feature
        // In Extern File Folder - For Storing the original project and its mobile files
        public byte[] OrigAttachedFiles
        {
            // Bytes are written as an attachment labelled "ZIP" and read back with ReadByteArray;
            // OrigAttachedFilesName writes a string under this same tag.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ReadByteArray(ATTR_ORG_ATT_FILES); }
            set { WriteAttachment(ATTR_ORG_ATT_FILES, value, "ZIP"); }
        }

        // Does not need to require review because its value can res-populated from the original project doc.
        public string OrigAttachedFilesName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation = "ADDED:2-23-12 dva d91861 add QR reset ability.")]
            get { return ReadString(ATTR_ORG_ATT_FILES); }
            set { Write(ATTR_ORG_ATT_FILES, value); }
        }

        // Note that this only indicated already resolved valuation added items
        public bool ValuationAddedItems
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_VAL_ADDED_ITEMS); }
            set { Write(ATTR_VAL_ADDED_ITEMS, value); }
        }

        /// <summary>
        /// Holds the user ID attribute, not the display name; UserName is a separate attribute.
        /// </summary>
        [NotNull]
        public string User
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_USER_ID); }
            set { Write(ATTR_USER_ID, value); }
        }

        [NotNull]
        public string UserName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_USER_NAME); }
            set { Write(ATTR_USER_NAME, value); }
        }

        /// <summary>
        /// Returns true if the user has not seen changes that will be
        /// displayed when a project opens.
        /// The count is limited to ARBITRARY_NUMBER_OF_USERS_WE_WILL_SHOW_FUTURE_CHANGES_UPON_OPENING
        /// </summary>
        public bool ShowFutureChangesToUserUponOpening(string userCode)
        {
            // An empty list records this user as its only entry and reports true.
            if (UsersThatHaveSeenFutureChangesUponOpening.Length == 0)
            {
                UsersThatHaveSeenFutureChangesUponOpening = userCode;
                return true;
            }
            // Splits the stored text on commas to test membership. A user who is already listed
            // gets false, and the stored text is left as it is.
            List<string> users = new List<string>(UsersThatHaveSeenFutureChangesUponOpening.Split(','));
            if (!users.Contains(userCode))
            {
                // Below the cap, the code is appended to the stored text; for example "a,b" with
                // user "c" becomes "a,b,c" and the method returns true.
                if (users.Count < ARBITRARY_NUMBER_OF_USERS_WE_WILL_SHOW_FUTURE_CHANGES_UPON_OPENING)
                {
                    UsersThatHaveSeenFutureChangesUponOpening = UsersThatHaveSeenFutureChangesUponOpening + ',' + userCode;
                }
                else
                {
                    // At or over the cap, the oldest codes are dropped from the front until one
                    // slot is free, and the new code goes last. For example, "a,b,c" with user "d"
                    // trims to b,c and stores "b,c,d". The loop also shortens a list that already
                    // holds more than three codes.
                    while (users.Count >= ARBITRARY_NUMBER_OF_USERS_WE_WILL_SHOW_FUTURE_CHANGES_UPON_OPENING)
                    {
                        users.Remove(users[0]);
                    }
                    users.Add(userCode);
                    UsersThatHaveSeenFutureChangesUponOpening = string.Join(",", users);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only ShowFutureChangesToUserUponOpening uses this private accessor; it still carries
        /// schema metadata, so the attribute is described like the public ones.
        /// </summary>
        private string UsersThatHaveSeenFutureChangesUponOpening
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_USERS_THAT_HAVE_SEEN_FUTURE_CHANGES_UPON_OPENING); }
            set { Write(ATTR_USERS_THAT_HAVE_SEEN_FUTURE_CHANGES_UPON_OPENING, value); }
        }

        [NotNull]
        public string LastModifiedUser
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_LAST_MODIFY_USER_ID); }
            set { Write(ATTR_LAST_MODIFY_USER_ID, value); }
        }

        [NotNull]
        public string Notes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get { return ReadEditorText(ATTR_NOTES); }
            set { WriteEditorText(ATTR_NOTES, value); }
        }

        [NotNull]
        public string RoofMsrReqNotes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get { return ReadEditorText(ATTR_ROOF_MSR_REQ_NOTES); }
            set { WriteEditorText(ATTR_ROOF_MSR_REQ_NOTES, value); }
        }

        public int CorrectedCnt
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_CORRECTED_COUNT); }
            set { Write(ATTR_CORRECTED_COUNT, value); }
        }

        [NotNull]
        public string XactnetAddr
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_XNET_ADDRESS); }
            set { Write(ATTR_XNET_ADDRESS, value); }
        }

        [NotNull]
        public string AsgnCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ASGN_CODE); }
            set { Write(ATTR_ASGN_CODE, value); }
        }

        /// <summary>
        /// Any non-empty assignment code counts, so IsFieldAsgn and IsQRAsgn each imply IsAsgn, but
        /// not the reverse.
        /// </summary>
        public bool IsAsgn
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return AsgnCode.Length > 0; }
        }

        // Named by Shared.Project's models (145/260): a project split off from another (a pricing task) names that
        // project in OrigProjectGUID, as 172's PricingTaskManager hands it to the completion request as its parent.
        public bool HasParent
        {
            // True for any non-empty OrigProjectGUID; the value is not checked to be a well-formed
            // GUID.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return !string.IsNullOrEmpty(OrigProjectGUID); }
        }

        public bool IsFieldAsgn
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return AsgnCode == FIELD_ASSIGNMENT_CODE; }
        }

        /// <summary>
        /// Goes through the ProjType getter, so it is false for unrecognised type text that reads
        /// as Standard.
        /// </summary>
        public bool IsFemaFlood
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ProjType == ProjectType.FemaFlood; }
        }

        public bool IsQRAsgn
        {
            // Exact, case-sensitive match on "QR"; "qr", or "QR" with padding, does not count,
            // because AsgnCode is not trimmed.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return "QR" == AsgnCode; }
        }

        public bool Collaborate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_COLLABORATE); }
            set { Write(ATTR_COLLABORATE, value); }
        }

        public bool ProgressLock
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_PROGRESS_LOCK); }
            set { Write(ATTR_PROGRESS_LOCK, value); }
        }

        /// <summary>
        /// One bit of Flags. The getter unpacks it with GetFlag, and the setter rewrites the whole
        /// integer with only that bit changed, so the other flag bits are kept.
        /// </summary>
        public bool SentToAltaBex
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
            get { return GetFlag(ProjectFlagIndexes.SentToAltaBex, Flags); }
            set { Flags = SetFlag(ProjectFlagIndexes.SentToAltaBex, value, Flags); }
        }

        public bool InspectionInProgress
        {
            // Same read-modify-write on Flags as SentToAltaBex, on its own bit index.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
            get { return GetFlag(ProjectFlagIndexes.InspectionInProgress, Flags); }
            set { Flags = SetFlag(ProjectFlagIndexes.InspectionInProgress, value, Flags); }
        }

        // This flag was orinially inteded to tie the Inspection
        // inprogress flag to mobile VIO rule.  Instead of using Inspection in progress flag
        // (meaning a mobile field just took a picture for field work), we use this flag to mean
        // if in desktop an altabex img has been viewed, breaking the VIO2 rule.
        // Modified to also work with VIO1 for sublimits/WE Sublimit

        public bool InspectionViolation
        {
            // Another single bit of Flags, using the same GetFlag and SetFlag round trip as the
            // properties above.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
            get { return GetFlag(ProjectFlagIndexes.InspectionViolation, Flags); }
            set { Flags = SetFlag(ProjectFlagIndexes.InspectionViolation, value, Flags); }
        }

        [NotNull]
        public string Stamp
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_STAMP); }
            set { Write(ATTR_STAMP, value); }
        }

        [NotNull]
        public string SmartObjFilename
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_SMART_OBJ_FILE); }
            set { Write(ATTR_SMART_OBJ_FILE, value); }
        }

        [NotNull]
        public string SmartObjFilenameUpdate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_SMART_OBJ_FILE_UPDATE); }
            set { Write(ATTR_SMART_OBJ_FILE_UPDATE, value); }
        }

        [NotNull]
        public string SmartObjFilenameMiniUpdate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_SMART_OBJ_FILE_MINI_UPDATE); }
            set { Write(ATTR_SMART_OBJ_FILE_MINI_UPDATE, value); }
        }

        [NotNull]
        public string AssociatedXactInfoCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ASSOCIATED_XACTINFO_CODE); }
            set { Write(ATTR_ASSOCIATED_XACTINFO_CODE, value); }
        }

        [NotNull]
        public string AssociatedValuationCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ASSOCIATED_VALUATION_CODE); }
            set { Write(ATTR_ASSOCIATED_VALUATION_CODE, value); }
        }

        [NotNull]
        public string AssociatedEstimateCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ASSOCIATED_ESTIMATE_CODE); }
            set { Write(ATTR_ASSOCIATED_ESTIMATE_CODE, value); }
        }

        /// <summary>
        /// Read and written through the plain ReadDateTime and Write pair; its Converted companion
        /// below writes the same attribute through WriteDirect.
        /// </summary>
        [NotNull]
        public XWDateTime DateTimeCreated
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_CREATED); }
            set { Write(ATTR_DT_CREATED, value); }
        }

        public XWDateTime DateTimeCreatedConverted
        {
            // Write-only companion that stores through WriteDirect instead of Write; reading goes
            // back through DateTimeCreated, since this property has no getter.
            [SchemaMethod(ExcludeFromSchema = true)]
            set { WriteDirect(ATTR_DT_CREATED, value); }
        }

        [NotNull]
        public XWDateTime DateTimeLastModified
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_MODIFIED); }
            set { Write(ATTR_DT_MODIFIED, value); }
        }

        public XWDateTime DateTimeLastModifiedConverted
        {
            // Same WriteDirect companion pattern, for the last-modified attribute.
            [SchemaMethod(ExcludeFromSchema = true)]
            set { WriteDirect(ATTR_DT_MODIFIED, value); }
        }

        [NotNull]
        public XWDateTime DateTimeLastArchived
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_ARCHIVED); }
            set { Write(ATTR_DT_ARCHIVED, value); }
        }

        public XWDateTime DateTimeLastArchivedConverted
        {
            // WriteDirect companion for the archived date; it has no getter of its own.
            [SchemaMethod(ExcludeFromSchema = true)]
            set { WriteDirect(ATTR_DT_ARCHIVED, value); }
        }

        [NotNull]
        public XWDateTime DateTimeLastFeedback
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_LAST_FEEDBACK); }
            set { Write(ATTR_DT_LAST_FEEDBACK, value); }
        }

        public XWDateTime DateTimeLastFeedbackConverted
        {
            // WriteDirect companion for the last feedback date, read back through
            // DateTimeLastFeedback.
            [SchemaMethod(ExcludeFromSchema = true)]
            set { WriteDirect(ATTR_DT_LAST_FEEDBACK, value); }
        }

        [NotNull]
        public XWDateTime DateTimeLastAttemptedFeedback
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_LAST_ATT_FEEDBACK); }
            set { Write(ATTR_DT_LAST_ATT_FEEDBACK, value); }
        }

        public XWDateTime DateTimeLastAttemptedFeedbackConverted
        {
            // WriteDirect companion for the attempted-feedback date.
            set { WriteDirect(ATTR_DT_LAST_ATT_FEEDBACK, value); }
        }

        [NotNull]
        public XWDateTime DateTimeDownload
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_DOWNLOAD); }
            set { Write(ATTR_DT_DOWNLOAD, value); }
        }

        public XWDateTime DateTimeDownloadConverted
        {
            // WriteDirect companion for the download date.
            set { WriteDirect(ATTR_DT_DOWNLOAD, value); }
        }

        [NotNull]
        public XWDateTime DateTimeUpload
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_UPLOAD); }
            set { Write(ATTR_DT_UPLOAD, value); }
        }

        public XWDateTime DateTimeUploadConverted
        {
            // WriteDirect companion for the upload date.
            set { WriteDirect(ATTR_DT_UPLOAD, value); }
        }

        [NotNull]
        public XWDateTime DateTimeReassigned
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_REASSIGNED); }
            set { Write(ATTR_DT_REASSIGNED, value); }
        }

        public XWDateTime DateTimeReassignedConverted
        {
            // WriteDirect companion for the reassignment date.
            set { WriteDirect(ATTR_DT_REASSIGNED, value); }
        }

        /// <summary>
        /// Also written by the Status setter whenever the stored status actually changes, so a
        /// caller setting Status does not need to update it.
        /// </summary>
        [NotNull]
        public XWDateTime DateTimeStatusChanged
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DT_STATUS_CHANGE); }
            set { Write(ATTR_DT_STATUS_CHANGE, value); }
        }

        public XWDateTime DateTimeStatusChangedConverted
        {
            // WriteDirect companion for the status-change date; unlike the Status setter, it
            // writes whatever value it is given.
            set { WriteDirect(ATTR_DT_STATUS_CHANGE, value); }
        }

        public bool LinImageChangedFlag
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_LIN_IMG_CHANGED); }
            set { Write(ATTR_LIN_IMG_CHANGED, value); }
        }

        public Boolean IsClaimManager
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_CLAIM_MANAGER); }
            set { Write(ATTR_CLAIM_MANAGER, value); }
        }

        public Int32 CompanyType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_PROJ_COMPANY_TYPE); }
            set { Write(ATTR_PROJ_COMPANY_TYPE, value); }
        }

        public string ProfileCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_PROJ_PROFILE_CODE); }
            set { Write(ATTR_PROJ_PROFILE_CODE, value); }
        }

        /// <summary>
        /// Raw packed integer. Writing it directly replaces every flag bit at once, so callers
        /// changing one flag should use the boolean properties or SetFlag.
        /// </summary>
        public Int32 Flags
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_PROJ_FLAGS); }
            set { Write(ATTR_PROJ_FLAGS, value); }
        }

        public bool Unopened
        {
            // Bit of Flags that is read and written through GetFlag and SetFlag, like the other
            // flag properties.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
            get { return GetFlag(ProjectFlagIndexes.Unopened, Flags); }
            set { Flags = SetFlag(ProjectFlagIndexes.Unopened, value, Flags); }
        }

        // ADDED:02-13-12 ARS-1283 flag for determination of VIO 5 which indicates estimate not imported properly
        public bool RoofVendor
        {
            // Yet another bit of Flags, using the same read-modify-write on the packed integer.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
            get { return GetFlag(ProjectFlagIndexes.RoofVendor, Flags); }
            set { Flags = SetFlag(ProjectFlagIndexes.RoofVendor, value, Flags); }
        }

        public string SystemID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_PROJ_SYSID); }
            set { Write(ATTR_PROJ_SYSID, value); }
        }

        public int LastLinID
        {
            // Plain integer attributes. Nothing in this class increments or checks them, so code
            // that hands out new IDs or line numbers must update them itself.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_LAST_LIN_ID); }
            set { Write(ATTR_LAST_LIN_ID, value); }
        }

        public int LastSumID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_LAST_SUM_ID); }
            set { Write(ATTR_LAST_SUM_ID, value); }
        }

        public int LastGrpID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_LAST_GRP_ID); }
            set { Write(ATTR_LAST_GRP_ID, value); }
        }

        public int LastLineNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadInt(ATTR_LAST_LINE_NUMBER); }
            set { this.Write(ATTR_LAST_LINE_NUMBER, value); }
        }

        public int CurrentlySelectedLineItemNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadInt(ATTR_CURRENTLY_SELECTED_LINE_ITEM_NUMBER); }
            set { this.Write(ATTR_CURRENTLY_SELECTED_LINE_ITEM_NUMBER, value); }
        }

        public Int32 CurrentlySelectedGroupID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadInt(ATTR_CURRENTLY_SELECTED_GROUP_ID); }
            set { this.Write(ATTR_CURRENTLY_SELECTED_GROUP_ID, value); }
        }

        public bool HasBeenPackaged
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadBool(ATTR_HAS_BEEN_PACKAGED); }
            set { this.Write(ATTR_HAS_BEEN_PACKAGED, value); }
        }

        [NotNull]
        public XWDateTime DateTimeLastSynced
        {
            // Has no Converted companion, unlike the nine dates above, so it is written only
            // through Write.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, Documentation = "ADDED:9-27-12 dva 110899 (Used in mobile app)")]
            get { return ReadDateTime(ATTR_LAST_TIME_SYNCED); }
            set { Write(ATTR_LAST_TIME_SYNCED, value); }
        }

        [NotNull]
        public ABSymbolTree3Doc XpertVars
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get
            {
                // Created on first access under the XPERT_VARS tag and then kept. The setter
                // copies the incoming tree into this same instance through Assign rather than
                // replacing the reference, so anyone holding the returned child sees the new
                // content.
                if (_xpertVars == null)
                {
                    _xpertVars = new ABSymbolTree3Doc(this, ATTR_XPERT_VARS);
                }
                return _xpertVars;
            }
            set { XpertVars.Assign(value); }
        }

        public ProjImageDoc SatelliteImage
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get
            {
                // Same create-on-first-use pattern as XpertVars, without a tag argument; the
                // getter never returns null, because it builds the wrapper whenever the cache is
                // empty.
                if (_satelliteImage == null)
                {
                    _satelliteImage = new ProjImageDoc(this);
                }
                return _satelliteImage;
            }
            set { SatelliteImage.Assign(value); }
        }

        #region AerialImages / LightSketch

        public AerialImagesDoc AerialImages
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get
            {
                // Built on first use like the other children, but there is no setter; content
                // changes go through the returned AerialImagesDoc.
                if (_aerialImages == null)
                {
                    _aerialImages = new AerialImagesDoc(this);
                }
                return _aerialImages;
            }
        }

        #endregion AerialImages / LightSketch

        public LabelColor.ColorEnum LabelColor
        {
            // Integer encoding of the colour enum, cast back without a range check.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (LabelColor.ColorEnum)ReadInt(ATTR_LABEL_COLOR); }
            set { Write(ATTR_LABEL_COLOR, (int)value); }
        }

        public ReferralNotesDoc ReferralNotes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get
            {
                // Same create-then-Assign pattern as XpertVars: the setter copies into the cached
                // wrapper instead of swapping it.
                if (_referralNotes == null)
                {
                    _referralNotes = new ReferralNotesDoc(this);
                }
                return _referralNotes;
            }
            set { ReferralNotes.Assign(value); }
        }

        [NotNull]
        public LANNERATypes LANNERATypes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get
            {
                // Built on first use and bound to this document; the setter assigns into that
                // instance, as the other child properties do.
                if (_lanneraTypes == null)
                    _lanneraTypes = new LANNERATypes(this);
                return _lanneraTypes;
            }
            set { this.LANNERATypes.Assign(value); }
        }

        public bool Referral
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_REFERRAL); }
            set { Write(ATTR_REFERRAL, value); }
        }

        public bool ReturnCompletedReferral
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_RETURN_COMPLETED); }
            set { Write(ATTR_RETURN_COMPLETED, value); }
        }

        public bool DoNotReport
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_DO_NOT_REPORT); }
            set { Write(ATTR_DO_NOT_REPORT, value); }
        }

        // Record the GMTOffset of the entity that opens the estimate.
        public string GMTOffset
        {
            // Kept as free text; nothing here parses or validates the offset.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_GMT_OFFSET); }
            set { Write(ATTR_GMT_OFFSET, value); }
        }

        public Int32 Currency
        {
            // An integer code stored with no conversion or lookup in this class.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_CURR); }
            set { Write(ATTR_CURR, value); }
        }

        public string RoofMsrVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ROOF_MSR_VER); }
            set { Write(ATTR_ROOF_MSR_VER, value); }
        }

        public string RoofKey
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_ROOF_KEY); }
            set { Write(ATTR_ROOF_KEY, value); }
        }

        // !! IMPORTANT: using Int64 type does not seem to work with field extractor fields, use long instead.
        public long RoofXid
        {
            // Read through ReadLong, so values beyond the int range survive, unlike the
            // ReadInt-based properties.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_long, Use = SchemaUsage.optional)]
            get { return ReadLong(ATTR_ROOF_XID); }
            set { Write(ATTR_ROOF_XID, value); }
        }

        public String ProjectGUID
        {
            // Stored as plain text with no format check; HasParent depends only on
            // OrigProjectGUID, not on this value.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_PROJECT_GUID); }
            set { Write(ATTR_PROJECT_GUID, value); }
        }

        // This is used for the merge project operation
        public string OrigProjectGUID
        {
            // HasParent reads this attribute: writing any non-empty text makes HasParent true, and
            // clearing it to empty makes it false.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ORIG_PROJECT_GUID); }
            set { Write(ATTR_ORIG_PROJECT_GUID, value); }
        }

        #region v8 AutoComplete
        public Boolean AutoComplete
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_AUTO_COMPLETE); }
            set { Write(ATTR_AUTO_COMPLETE, value); }
        }

        // Turned this attribute back on.
        public ClaimStatusEnum ClaimStatus
        {
            // Stored as the enum's integer and cast back unchecked, like AppType.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, Documentation = "ADDED:2-28-12 dvb pt7946 (Turned this attribute back on.)")]
            get { return (ClaimStatusEnum)ReadInt(ATTR_CLAIM_STATUS); }
            set { Write(ATTR_CLAIM_STATUS, (int)value); }
        }
        #endregion v8 AutoComplete

        #region Project Snapshot

        public String ProjectSnapshotName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_SNAPSHOT_NAME); }
            set { Write(ATTR_SNAPSHOT_NAME, value); }
        }

        public Int32 ProjectSnapshotChangeNum
        {
            // Read with ReadInt but written through WriteEmptyIsSig instead of Write; it is the
            // only property in this class that does so.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_SNAPSHOT_CHANGE_NUM); }
            set { WriteEmptyIsSig(ATTR_SNAPSHOT_CHANGE_NUM, value); }
        }

        #endregion Project Snapshot

        // Moved from MobileAppUtilities

        public Boolean ScopeCopiedFromAnotherProject
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:2-2-12 dvc 98035 d91297")]
            get { return ReadBool(ATTR_SCOPE_COPIED_FROM_OTHER_PROJ); }
            set { Write(ATTR_SCOPE_COPIED_FROM_OTHER_PROJ, value); }
        }

        // Add checkedout user info.
        public string CheckedOutBy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation = "ADDED:9-21-12 dva 110397 add checkedOutBy info.")]
            get { return ReadString(ATTR_CHECKED_OUT_BY); }
            // Plain text; nothing here ties it to Status or clears it when the status leaves
            // CheckedOut.
            set { Write(ATTR_CHECKED_OUT_BY, value); }
        }

        // Add StatusBeforeCheckedout for mobile status restore
        public ProjectStatus StatusBeforeCheckedOut
        {
            // Stored as the enum's integer, unlike Status, which stores names from
            // _projectStatuses; copying one into the other must go through the properties, not the
            // raw attribute text.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, Documentation = "ADDED:9-25-12 dva add StatusBeforeCheckedout for mobile status restore")]
            get { return (ProjectStatus)ReadInt(ATTR_STATUS_BEFORE_CHECKED_OUT); }
            set { Write(ATTR_STATUS_BEFORE_CHECKED_OUT, (int)value); }
        }

        public Boolean PTBenefitsWithinCoverage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:10-22-12 dvd 112442 pt8527")]
            get { return ReadBool(ATTR_PT_BENEFITS_WITHIN_COVERAGE); }
            set { Write(ATTR_PT_BENEFITS_WITHIN_COVERAGE, value); }
        }

        // This attribute disables runvariable rules like IVO1 and IVO2
        //  which otherwise always set inspection flags.
        public Boolean Partial
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:1-16-13 dva rev 117197", RequiresReview = true)]
            get { return ReadBool(ATTR_PARTIAL_DATA); }
            set { Write(ATTR_PARTIAL_DATA, value); }
        }

        // Schema attribute for mobile report generation.
        public string MobileProjectPath
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_MOBILE_REPORTS_PATH); }
            set { Write(ATTR_MOBILE_REPORTS_PATH, value); }
        }

        // Sketch Update 11 changes to sketches.
        public int SUVersion
        {
            // Plain integer; the SU_VERSION constant is not applied here, so callers decide what
            // value to write.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_SU_VER); }
            set { Write(ATTR_SU_VER, value); }
        }

        // This attribute can be written to a collab doc that was uploaded
        //  at the same time as the SU project because the SU project was changed in that upload, but
        //  the collab doc was not.  In order for the reconciliation to open the project in SU mode
        //  to reconcile we store the SU version that last saved the project.

        public int LatestSUWithEdits
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_LATEST_SU_WITH_EDITS); }
            set { Write(ATTR_LATEST_SU_WITH_EDITS, value); }
        }

        public string MobileVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_MOBILE_VERSION); }
            set { Write(ATTR_MOBILE_VERSION, value); }
        }

        // The mobile action pending on the project (None when nothing waits); named by Shared (180/281) and the
        // Android app (275), which set and show it.
        public MobileUpdateAction MobileUpdateAction
        {
            // Stored as the enum's integer and cast back without checking; zero maps to whichever
            // member has the value 0.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (MobileUpdateAction)ReadInt(ATTR_MOBILE_UPDATE_ACTION); }
            set { Write(ATTR_MOBILE_UPDATE_ACTION, (int)value); }
        }

        public int XSSVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_XSS_VERSION); }
            set { Write(ATTR_XSS_VERSION, value); }
        }
        #endregion Public Properties
        #region Static methods

        /// <summary>
        /// Convert project status to a string (It can be symbolized).
        /// </summary>
        /// <param name="sts">The project status to convert.</param>
        /// <param name="isAsgn">true if the project is an assignment.</param>
        /// <param name="isField">true if the project is a field project.</param>
        /// <param name="isQR">true if the project is a QR project.</param>
        /// <param name="isCollaborate">true if the project is a collaborate project.</param>
        /// <param name="progressLock">true if the status lock is enabled.</param>
        /// <returns></returns>
        public static string ProjectStatusString(ProjectStatus sts, bool isAsgn, bool isField, bool isQR, bool isCollaborate, bool progressLock)
        {
            // A progress lock overrides the status entirely: only the assignment kind is shown, QR
            // takes precedence over collaborate, and a field assignment falls to "A/Locked".
            if (progressLock)
            {
                if (isAsgn)
                {
                    if (isQR)
                        return "QR/Locked";
                    else if (isCollaborate)
                        return "C/Locked";
                    else
                        return "A/Locked";
                }
                else
                    return "Locked";
            }

            // Inside the assignment branches, the field flag wins over QR and QR wins over
            // collaborate; for example Completed with isAsgn, isField and isQR all true gives
            // RS.PR_ST_F_COMP.
            switch (sts)
            {
                // InProgress, ADMDL and ReassignedInProgress share one text per assignment kind,
                // so ProjectStatusFromString maps all three back to InProgress.
                case ProjectStatus.InProgress:
                case ProjectStatus.ADMDL:
                case ProjectStatus.ReassignedInProgress:
                    if (isAsgn)
                        if (isField)
                            return RS.PR_ST_F_PROG;
                        else if (isQR)
                            return RS.PR_ST_QR_PROG;
                        else if (isCollaborate)
                            return RS.PR_ST_C_PROG;
                        else
                            return RS.PR_ST_A_PROG;
                    else
                        return RS.PR_ST_PROG;
                case ProjectStatus.XScopeInProgress:
                    return RS.PR_ST_X_PROG;
                case ProjectStatus.Pended:
                    return isAsgn ? RS.PR_ST_A_PEND : RS.PR_ST_PEND;
                // Assigned reuses the in-progress texts and ignores isAsgn, so the reverse lookup
                // yields InProgress with isAsgn set, never Assigned.
                case ProjectStatus.Assigned:
                    return isQR ? RS.PR_ST_QR_PROG : RS.PR_ST_A_PROG;
                case ProjectStatus.Reassigned:
                    return RS.PR_ST_REASGN;
                // Review always yields the QR review text, whatever the flags say.
                case ProjectStatus.Review:
                    return RS.PR_ST_QR_REVIEW;
                case ProjectStatus.Completed:
                    if (isAsgn)
                        if (isField)
                            return RS.PR_ST_F_COMP;
                        else if (isQR)
                            return RS.PR_ST_QR_COMP;
                        else if (isCollaborate)
                            return RS.PR_ST_C_COMP;
                        else
                            return RS.PR_ST_A_COMP;
                    else
                        return RS.PR_ST_COMP;
                case ProjectStatus.Downloaded:    // NOTE: There was no XDST_F_DOWN code defined
                    // With no field-specific download text, a field assignment that is neither QR
                    // nor collaborate shows the plain assignment download text.
                    if (isAsgn)
                        if (isQR)
                            return RS.PR_ST_QR_DOWN;
                        else if (isCollaborate)
                            return RS.PR_ST_C_DOWN;
                        else
                            return RS.PR_ST_A_DOWN;
                    else
                        return RS.PR_ST_DOWN;
                case ProjectStatus.Uploaded:
                    if (isAsgn)
                        if (isField)
                            return RS.PR_ST_F_UP;
                        else if (isQR)
                            return RS.PR_ST_QR_UP;
                        else if (isCollaborate)
                            return RS.PR_ST_C_UP;
                        else
                            return RS.PR_ST_A_UP;
                    else
                        return RS.PR_ST_UP;
                // A checkout outside an assignment returns RS.PR_ST_C_OUT, while a collaborate
                // assignment returns RS.PR_ST_CL_OUT; the reverse lookup depends on this same
                // pairing.
                case ProjectStatus.CheckedOut:
                    if (isAsgn)
                        if (isField)
                            return RS.PR_ST_F_OUT;
                        else if (isQR)
                            return RS.PR_ST_QR_OUT;
                        else if (isCollaborate)
                            return RS.PR_ST_CL_OUT;
                        else
                            return RS.PR_ST_A_OUT;
                    else
                        return RS.PR_ST_C_OUT;
                case ProjectStatus.NoStatus:
                    return RS.PR_ST_NO_STAT;
                case ProjectStatus.Closed:
                    return RS.PR_ST_CLOSED;
                case ProjectStatus.LockBroken:
                    return RS.PR_ST_LOCKBROKEN;
                case ProjectStatus.LockBrokenAndNotFound:
                    return RS.PR_ST_LOCKBROKEN_NOT_FOUND;
                // New, and any value without a case, such as the -1 the Status getter returns for
                // unrecognised text, falls to the new text.
                default:
                    return RS.PR_ST_NEW;
            }
        }

        /// <summary>
        /// Convenience overload that discards the assignment and lock flags and returns only the
        /// status.
        /// </summary>
        public static ProjectStatus ProjectStatusFromString(string text)
        {
            bool isAsgn, isField, isQR, isCollaborate, progressLock;
            return ProjectStatusFromString(text, out isAsgn, out isField, out isQR, out isCollaborate, out progressLock);
        }

        public static ProjectStatus ProjectStatusFromString(string text, out bool isAsgn, out bool isField, out bool isQR, out bool isCollaborate, out bool progressLock)
        {
            // Every flag starts false, so each return path, including the New fallback, leaves all
            // outputs defined.
            isAsgn = isField = isQR = isCollaborate = progressLock = false;

            // Lock texts carry no underlying status, so they come back as NoStatus with
            // progressLock set; the real status does not survive a round trip through
            // ProjectStatusString while locked.
            if (text == "QR/Locked")
            {
                progressLock = true;
                isAsgn = true;
                isQR = true;
                return ProjectStatus.NoStatus;
            }
            if (text == "C/Locked")
            {
                progressLock = true;
                isAsgn = true;
                isCollaborate = true;
                return ProjectStatus.NoStatus;
            }
            if (text == "A/Locked")
            {
                progressLock = true;
                isAsgn = true;
                return ProjectStatus.NoStatus;
            }
            if (text == "Locked")
            {
                progressLock = true;
                return ProjectStatus.NoStatus;
            }

            // The checks below run in order and the first equal text wins, so if two RS texts ever
            // held the same value, the earlier check would decide the result.
            if (text == RS.PR_ST_F_PROG)
            {
                isField = isAsgn = true;
                return ProjectStatus.InProgress;
            }
            if (text == RS.PR_ST_QR_PROG)
            {
                isQR = isAsgn = true;
                return ProjectStatus.InProgress;
            }
            if (text == RS.PR_ST_C_PROG)
            {
                isCollaborate = isAsgn = true;
                return ProjectStatus.InProgress;
            }
            if (text == RS.PR_ST_A_PROG)
            {
                isAsgn = true;
                return ProjectStatus.InProgress;
            }
            if (text == RS.PR_ST_PROG)
            {
                return ProjectStatus.InProgress;
            }
            if (text == RS.PR_ST_X_PROG)
            {
                return ProjectStatus.XScopeInProgress;
            }
            if (text == RS.PR_ST_A_PEND)
            {
                isAsgn = true;
                return ProjectStatus.Pended;
            }
            if (text == RS.PR_ST_PEND)
            {
                return ProjectStatus.Pended;
            }
            if (text == RS.PR_ST_REASGN)
            {
                return ProjectStatus.Reassigned;
            }
            if (text == RS.PR_ST_QR_REVIEW)
            {
                return ProjectStatus.Review;
            }
            // The field completion text sets both isField and isAsgn, mirroring the field branch
            // that ProjectStatusString takes first.
            if (text == RS.PR_ST_F_COMP)
            {
                isField = true;
                isAsgn = true;
                return ProjectStatus.Completed;
            }
            if (text == RS.PR_ST_QR_COMP)
            {
                isQR = isAsgn = true;
                return ProjectStatus.Completed;
            }
			if (text == RS.PR_ST_C_COMP)
			{
				isCollaborate = isAsgn = true;
				return ProjectStatus.Completed;
			}
			if (text == RS.PR_ST_A_COMP)
            {
                isAsgn = true;
                return ProjectStatus.Completed;
            }
            if (text == RS.PR_ST_COMP)
            {
                return ProjectStatus.Completed;
            }
            if (text == RS.PR_ST_QR_DOWN)
            {
                isQR = isAsgn = true;
                return ProjectStatus.Downloaded;
            }
            if (text == RS.PR_ST_C_DOWN)
            {
                isCollaborate = isAsgn = true;
                return ProjectStatus.Downloaded;
            }
            if (text == RS.PR_ST_A_DOWN)
            {
                isAsgn = true;
                return ProjectStatus.Downloaded;
            }
            if (text == RS.PR_ST_DOWN)
            {
                return ProjectStatus.Downloaded;
            }
            if (text == RS.PR_ST_F_UP)
            {
                isField = isAsgn = true;
                return ProjectStatus.Uploaded;
            }
            if (text == RS.PR_ST_QR_UP)
            {
                isQR = isAsgn = true;
                return ProjectStatus.Uploaded;
            }
            if (text == RS.PR_ST_C_UP)
            {
                isCollaborate = isAsgn = true;
                return ProjectStatus.Uploaded;
            }
            if (text == RS.PR_ST_A_UP)
            {
                isAsgn = true;
                return ProjectStatus.Uploaded;
            }
            if (text == RS.PR_ST_UP)
            {
                return ProjectStatus.Uploaded;
            }
            // Plain checkout text with no assignment flags, the counterpart of the non-assignment
            // CheckedOut branch above.
            if (text == RS.PR_ST_C_OUT)
            {
                return ProjectStatus.CheckedOut;
            }
            if (text == RS.PR_ST_A_OUT)
            {
                isAsgn = true;
                return ProjectStatus.CheckedOut;
            }
            if (text == RS.PR_ST_CL_OUT)
            {
                isCollaborate = isAsgn = true;
                return ProjectStatus.CheckedOut;
            }
            if (text == RS.PR_ST_F_OUT)
            {
                isField = isAsgn = true;
                return ProjectStatus.CheckedOut;
            }
            if (text == RS.PR_ST_QR_OUT)
            {
                isQR = isAsgn = true;
                return ProjectStatus.CheckedOut;
            }
            if (text == RS.PR_ST_NO_STAT)
            {
                return ProjectStatus.NoStatus;
            }
            if (text == RS.PR_ST_CLOSED)
            {
                return ProjectStatus.Closed;
            }
            if (text.Equals(RS.PR_ST_LOCKBROKEN))
            {
                return ProjectStatus.LockBroken;
            }
            if (text.Equals(RS.PR_ST_LOCKBROKEN_NOT_FOUND))
            {
                return ProjectStatus.LockBrokenAndNotFound;
            }

            // Text matching none of the checks maps to New, with all flags false.
            return ProjectStatus.New;
        }
        #endregion

        #region Instance methods

        /// <summary>
        /// This function will take a ProjectType enum and return a string that can be displayed to the user.
        /// This should ONLY be used to display project type to the user.
        /// </summary>
        /// <param name="projectType">A ProjectType enum</param>
        public static string ProjectTypeStringFromProjectTypeCode(ProjectType projectType)
        {
            // Unknown, and any unlisted value, returns an empty string rather than throwing, so
            // callers get blank display text.
            switch (projectType)
            {
                case ProjectType.Standard:
                    return RS.GLOBAL_ESTIMATE;
                case ProjectType.Valuation:
                    return RS.GLOBAL_VALUATION;
                case ProjectType.Valuation360:
                    return RS.GLOBAL_VALUATION360;
                case ProjectType.WorkOrder:
                    return RS.GLOBAL_WORKORDER;
                case ProjectType.XactInfo:
                    return RS.GLOBAL_XACTINFO;
                case ProjectType.PricingTask:
                    return RS.PRICING_TASK;
                case ProjectType.FemaFlood:
                    return RS.GLOBAL_FEMA_FLOOD;
                default:
                    return string.Empty;
            }
        }

        public static bool IsStatusCompleted(ProjectStatus estStatus)
        {
            // Seven statuses count as finished here: Completed, Pended, Reassigned, Uploaded,
            // Downloaded, Closed and Review; InProgress, CheckedOut, Assigned, New and the lock
            // statuses do not.
            return estStatus == ProjectStatus.Completed ||
                    estStatus == ProjectStatus.Pended ||
                    estStatus == ProjectStatus.Reassigned ||
                    estStatus == ProjectStatus.Uploaded ||
                    estStatus == ProjectStatus.Downloaded ||
                    estStatus == ProjectStatus.Closed ||
                    estStatus == ProjectStatus.Review;
        }

        public void RemoveOrigProjDoc()
        {
            // Writes an empty array, which OrigDoc stores as empty base64 text; GetOrigProjDoc
            // then sees length zero and returns null.
            OrigDoc = new byte[0];
        }
        public ProjectDoc GetOrigProjDoc()
        {
            // Decodes the stored bytes and builds a new ProjectDoc on every call, so each call
            // returns a separate instance; with no stored bytes it returns null.
            byte[] origDocBytes = OrigDoc;
            if (origDocBytes.Length > 0)
            {
                ProjectDoc groundTruthProjectDoc = new ProjectDoc();
                groundTruthProjectDoc.Load(origDocBytes, false);
                return groundTruthProjectDoc;
            }
            return null;
        }
        /// <summary>
        /// Narrows the parameter to ProjInfoDoc and hands the peer straight to the base Assign,
        /// with no logic of its own.
        /// </summary>
        public new void Assign([NotNull] ProjInfoDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Drops the five cached child wrappers, so each getter builds a new wrapper bound to
            // this document on its next access. The valuation type list is kept, since it is built
            // only from constants.
            _xpertVars = null;
            _satelliteImage = null;
            _referralNotes = null;
            _lanneraTypes = null;
            _aerialImages = null;
        }

        public void RemoveSatelliteImage()
        {
            // Releases the image's external references first, then detaches it from this element.
            if (SatelliteImage != null)
            {
                SatelliteImage.RemoveAllExternalReferences();
                this.RemoveChild(SatelliteImage);
            }
        }

        // This function is called by TransportUtilities.DisableMerlinBillableAerialImagesIfSizeExceeds
        public void RemoveAerialBillableInfo()
        {
            AerialImageDoc image;
            // Walks the aerial images with GetFirst and GetNext and clears Billable on each one;
            // when GetFirst finds no image, nothing changes.
            if (AerialImages != null && AerialImages.GetFirst(out image))
            {
                do
                {
                    image.Billable = false;
                } while (AerialImages.GetNext(ref image));
            }
        }


        public void SetUnitPriceDecPlaces(int value)
        {
            // Writes any integer with no range check; GetUnitPriceDecPlaces later returns it
            // unchanged.
            Write(ATTR_UNIT_PRICE_DEC_PLACES, value);
        }

        public void SetVersionCreated()
        {
            // Stamps a fixed version text rather than one passed in; calling it again rewrites the
            // same value.
            Write(ATTR_VERSION_CREATED, "16");
        }

        public string GetVersionCreated()
        {
            return ReadString(ATTR_VERSION_CREATED);
        }

        [CanBeNull]
        string VersionCreated
        {
            // Private getter-only view of the attribute that GetVersionCreated reads; it exists to
            // carry schema metadata.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview=true)]
            get { return ReadString(ATTR_VERSION_CREATED); }
        }

        // Read unit price decimal places from project
        // SG populated ProjectDoc class XDEA.dec_precision using this function, then need
        // to apply global standard decimal place standards using SetCurrencyUnitValues().
        public int GetUnitPriceDecPlaces()
        {
            int dec;
            // ReadInt reports through its bool result whether a value was read. When none was, 2
            // is returned, so a project that never called SetUnitPriceDecPlaces gets 2 decimal
            // places.
            return (ReadInt(ATTR_UNIT_PRICE_DEC_PLACES, out dec)) ? dec : 2;
        }

        public static Int32 SetFlag(ProjectFlagIndexes index, bool value, int flags)
        {
            // Converts the integer to bits, sets the bit at the flag index and converts back,
            // returning the new integer without touching any stored attribute; the flag properties
            // write that result to Flags. An index beyond the BitArray's length makes its indexer
            // throw ArgumentOutOfRangeException.
            BitArray bits = SysConvert.BitArrayFromInteger(flags);
            bits[(int)index] = value;
            return SysConvert.IntegerFromBitArray(bits);
        }

        public static bool GetFlag(ProjectFlagIndexes index, int flags)
        {
            // Tests one bit of the integer it is given. Like SetFlag, it does not read Flags
            // itself, so callers pass the value they want checked.
            BitArray bits = SysConvert.BitArrayFromInteger(flags);
            return bits[(int)index];
        }

        #endregion Instance methods

    }
}
