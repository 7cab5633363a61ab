/*
 * Gives typed access to the attributes of one XML element, mostly claim dates, codes and yes/no
 * answers, with a lazily built coverage-loss child element. Most properties read or write one
 * attribute through the XactDoc helpers. Dates that save a time zone are stored as GMT and shifted
 * to the site's local time on the way out and back on the way in. The shift uses the in-memory
 * ZipUTCDiff and InDaylightSavings values, so callers set those before touching any date property.
 * On the online server, daylight saving is checked per date through TimeZonesInfo instead of the
 * flag.
 */
using System;
using Core.Data;
using Core.Sys;
namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Besides the attribute properties, holds a cached child element and two zone settings that
    /// live only in memory and never reach the XML.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdmDoc : XactDoc
    {
        /// <summary>
        /// Element name the default and parent constructors and EleTag hand to the base, so every
        /// instance is read and written under this tag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADM");
        /// <summary>
        /// Each ATTR_ string is the attribute name as stored in the XML. Changing a string stops
        /// existing documents from reading back that value, while the field name itself can change
        /// freely.
        /// </summary>
        internal static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
        internal static readonly XMLTag ATTR_INSPECTION_NOT_PERFORMED = XMLTagStrings.GetTag("inspectionNotPerformed");
        internal static readonly XMLTag ATTR_DATE_INSPECTED = XMLTagStrings.GetTag("dateInspected");
        internal static readonly XMLTag ATTR_DATE_RECEIVED = XMLTagStrings.GetTag("dateReceived");
        internal static readonly XMLTag ATTR_DATE_ENTERED = XMLTagStrings.GetTag("dateEntered");
        internal static readonly XMLTag ATTR_DATE_ASSIGNED = XMLTagStrings.GetTag("dateAssigned");
        internal static readonly XMLTag ATTR_DATE_PROJ_COMPLETED = XMLTagStrings.GetTag("dateProjCompleted");
        internal static readonly XMLTag ATTR_DATE_JOB_COMPLETED = XMLTagStrings.GetTag("dateJobCompleted");
        internal static readonly XMLTag ATTR_DATE_CONTACTED = XMLTagStrings.GetTag("dateContacted");
        /// <summary>
        /// The stored name has no date prefix, unlike the other date attributes, so this date lives
        /// under contentsCompleted in the XML.
        /// </summary>
        internal static readonly XMLTag ATTR_DATE_CONTENTS_COMPLETED = XMLTagStrings.GetTag("contentsCompleted");
        internal static readonly XMLTag ATTR_DATE_PROJECTED_COMPLETE = XMLTagStrings.GetTag("dateProjectedComplete");
        internal static readonly XMLTag ATTR_DATE_PROJECTED_START = XMLTagStrings.GetTag("dateProjectedStart");
        internal static readonly XMLTag ATTR_AGENT_CODE = XMLTagStrings.GetTag("agentCode");
        internal static readonly XMLTag ATTR_FILE_NUMBER = XMLTagStrings.GetTag("fileNumber");
        /// <summary>
        /// ClientCode reads and writes the attribute stored as clientNumber, not under a code name.
        /// </summary>
        internal static readonly XMLTag ATTR_CLIENT_CODE = XMLTagStrings.GetTag("clientNumber");
        internal static readonly XMLTag ATTR_BRANCH_NUMBER = XMLTagStrings.GetTag("branchNumber");
        internal static readonly XMLTag ATTR_CLIENT_NAME = XMLTagStrings.GetTag("clientName");
        internal static readonly XMLTag ATTR_UPDATED_FROM_XC = XMLTagStrings.GetTag("updatedFromXC");
        internal static readonly XMLTag ATTR_EDIT_ON_CLAIM = XMLTagStrings.GetTag("editOnClaim");
        internal static readonly XMLTag ATTR_TOL_SELECT_ONLY = XMLTagStrings.GetTag("asgnTolSelectOnly");
        internal static readonly XMLTag ATTR_ONSITE = XMLTagStrings.GetTag("onsite");
        internal static readonly XMLTag ATTR_PRINTED_ONSITE = XMLTagStrings.GetTag("printOnsite");
        internal static readonly XMLTag ATTR_ONSITE_PAYMENT = XMLTagStrings.GetTag("onsitePayment");
        internal static readonly XMLTag ATTR_ESTIMATED_ONSITE = XMLTagStrings.GetTag("estimatedOnsite");
        internal static readonly XMLTag ATTR_DENIAL = XMLTagStrings.GetTag("denial");
        /// <summary>
        /// These four strings are the exact text stored in the denial attribute. Denial's getter
        /// matches them with an ordinal switch, so different casing or spacing in a document reads
        /// as Unknown.
        /// </summary>
        internal const string VALUE_DENIAL_COVERED_LOSS = "Covered Loss";
        internal const string VALUE_DENIAL_PARTIAL_DENIAL = "Partial Denial";
        internal const string VALUE_DENIAL_DENIAL = "Denial";
        internal const string VALUE_DENIAL_LETTER_NEEDED = "Letter Needed";
        internal static readonly XMLTag ATTR_DENIAL_EXPLANATION = XMLTagStrings.GetTag("denialExplanation");
        internal static readonly XMLTag ATTR_NUM_ROOMS_AFFECTED = XMLTagStrings.GetTag("numRmsAffected");
        internal static readonly XMLTag ATTR_30_WORKING_DAYS = XMLTagStrings.GetTag("gt30WorkingDays");
        internal static readonly XMLTag ATTR_500_PERSON_DAYS = XMLTagStrings.GetTag("gt500PersonDays");
        /// <summary>
        /// Built on first use of CoverageLossInfo and dropped by DestroySubElements. The peer
        /// constructor and Assign in this class do not set it.
        /// </summary>
        private CovLossInfoDoc _covLossInfoDoc;
        /// <summary>
        /// Consulted only off the online server: when true, zone-aware dates gain one hour on read
        /// and lose one hour on write.
        /// </summary>
        private bool _inDaylightSavings;
        /// <summary>
        /// Added to stored GMT times on read and subtracted on write. It starts at zero, so until a
        /// caller sets it, only the daylight hour can move a date.
        /// </summary>
        private TimeSpan _zipUTCDiff = new TimeSpan(0, 0, 0);
        public AdmDoc()
            : base(TAG_NAME)
		{
		}
        /// <summary>
        /// Passes the peer to the base constructor; the offset and daylight fields start at their
        /// defaults here rather than taking the peer's values.
        /// </summary>
        public AdmDoc([NotNull]AdmDoc peer)
            : base(peer)
        {
        }
        /// <summary>
        /// Creates the element as a child of parent, under the same tag as the default constructor.
        /// </summary>
        public AdmDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
        /// <summary>
        /// Read at call time by both conversion methods, so it must be set before any zone-aware
        /// date is read or written. It is left out of the schema and is not written to the XML by
        /// this class.
        /// </summary>
        public TimeSpan ZipUTCDiff
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return _zipUTCDiff;
            }
            set
            {
                _zipUTCDiff = value;
            }
        }
        /// <summary>
        /// Held in memory only, like ZipUTCDiff. Online server builds ignore it and ask
        /// TimeZonesInfo for each date instead.
        /// </summary>
        public bool InDaylightSavings
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return _inDaylightSavings;
            }
            set
            {
                _inDaylightSavings = value;
            }
        }
        /// <summary>
        /// Delegates entirely to the base Assign; this object's cached coverage child, offset and
        /// daylight flag are left as they were.
        /// </summary>
        public void Assign([NotNull]AdmDoc peer)
        {
            base.Assign(peer);
        }
        /// <summary>
        /// Drops the cached coverage-loss child so that the next CoverageLossInfo get builds a new
        /// one tied to this element.
        /// </summary>
        protected override void DestroySubElements()
        {
            _covLossInfoDoc = null;
        }
        public void SetOnsiteEmpty()
        {
            // Removing the attribute, rather than writing false, makes OnsiteAnswered return false
            // again.
            this.RemoveAttribute(ATTR_ONSITE);
        }
        public void SetPrintOnsiteEmpty()
        {
            // Same as SetOnsiteEmpty, for the printed-onsite answer checked by
            // PrintOnsiteAnswered.
            this.RemoveAttribute(ATTR_PRINTED_ONSITE);
        }
        public void SetOnsitePaymentEmpty()
        {
            // Same as SetOnsiteEmpty, for the payment answer checked by OnsitePaymentAnswered.
            this.RemoveAttribute(ATTR_ONSITE_PAYMENT);
        }
        public void SetEstimatedOnsiteEmpty()
        {
            // Same as SetOnsiteEmpty, for the answer checked by EstimatedOnsiteAnswered.
            this.RemoveAttribute(ATTR_ESTIMATED_ONSITE);
        }
        protected override XMLTag EleTag
        {
            get
            {
                // Must match the tag passed by the constructors, since the base uses it to name
                // this element.
                return TAG_NAME;
            }
        }
        [NotNull]
        public CovLossInfoDoc CoverageLossInfo
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, Recurrance = Core.Sys.Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // Lazy creation keeps the getter from returning null, so callers such as
                // Deductible can chain into it directly.
                if (_covLossInfoDoc == null)
                {
                    _covLossInfoDoc = new CovLossInfoDoc(this);
                }
                return _covLossInfoDoc;
            }
            set
            {
                // Makes sure a target exists before Assign, since a set may come before any get.
                if (_covLossInfoDoc == null)
                {
                    _covLossInfoDoc = new CovLossInfoDoc(this);
                }

                // Copies value into the held child through Assign instead of replacing the field,
                // so the child built with this element as parent stays the one in use.
                CoverageLossInfo.Assign(value);
            }
        }
        [NotNull]
        public XWDateTime ReadZipCodeUTCDateTime(XMLTag dateStr)
        {
            // ReadGMTDateTime returns the stored value, and the conversion adds the offset and any
            // daylight hour.
            return ConvertDateTimePerZipCode(this.ReadGMTDateTime(dateStr));
        }

        /// <summary>
        /// Shifts a GMT date and time into the site's zone as ReadZipCodeUTCDateTime reads the stored dates.
        /// </summary>
        [NotNull]
        public XWDateTime ConvertDateTimePerZipCode([NotNull]XWDateTime xDt)
        {
            // Empty dates come back untouched, so a missing date never gains an offset.
            if (xDt.IsEmpty)
            {
                return xDt;
            }
            // Dates that do not save a time zone are returned exactly as read, with no shift.
            if (xDt.SavesTimeZone)
            {
                // Example: a stored 14:00 with an offset of minus five hours becomes 09:00.
                xDt = xDt.Add(_zipUTCDiff);
                // Online server builds decide daylight saving for each date; other builds use the
                // InDaylightSavings flag set by the caller.
                if (BuildType.Online == BuildOnlineEnum.OnlineServer)
                {
                    // The candidate one hour later is what gets tested. If TimeZonesInfo puts
                    // 10:00, from 09:00, in daylight saving, the result is 10:00; otherwise it
                    // stays 09:00.
                    XWDateTime xDtOnline = xDt.Add(new TimeSpan(1, 0, 0));
                    if (TimeZonesInfo.IsDayLightSaving(xDtOnline.DateTime))
                    {
                        xDt = xDtOnline;
                    }
                }
                else
                {
                    // Off the online server the hour is added whenever the flag is set, whatever
                    // the date.
                    if (_inDaylightSavings)
                    {
                        xDt = xDt.Add(new TimeSpan(1, 0, 0));
                    }
                }
            }
            return xDt;
        }
        /// <summary>
        /// Reverses the read path: it takes a local time, removes the offset and any daylight hour,
        /// and stores GMT.
        /// </summary>
        public void WriteZipCodeUTCDateTime(XMLTag dateStr, [NotNull]XWDateTime xDt)
        {
            // Only dates that save a time zone are shifted; all others fall through to the
            // ordinary Write at the end.
            if (xDt.SavesTimeZone)
            {
                // Example: a local 10:00 with an offset of minus five hours becomes 15:00.
                XWDateTime xDtConverted = xDt.Subtract(_zipUTCDiff);
                if (BuildType.Online == BuildOnlineEnum.OnlineServer)
                {
                    // Here the daylight test uses the local time passed in, not the shifted value.
                    // With 10:00 in daylight saving, 15:00 becomes 14:00, which the read path
                    // turns back into 10:00.
                    if (TimeZonesInfo.IsDayLightSaving(xDt.DateTime))
                    {
                        xDtConverted = xDtConverted.Subtract(new TimeSpan(1, 0, 0));
                    }
                }
                else
                {
                    if (_inDaylightSavings)
                    {
                        xDtConverted = xDtConverted.Subtract(new TimeSpan(1, 0, 0));
                    }

                }
                // WriteDirect stores the shifted value, and the return keeps the plain Write below
                // from running too.
                WriteDirect(dateStr, xDtConverted);
                return;
            }
            Write(dateStr, xDt);
        }
        /// <summary>
        /// Each zone-aware date has a getter and setter that go through the zip-code conversion. It
        /// also has a write-only Converted property that stores its value through WriteDirect with
        /// no shift.
        /// </summary>
        [NotNull]
        public XWDateTime DateOfLoss
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_OF_LOSS);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_OF_LOSS, value);
            }
        }
        /// <summary>
        /// Has no getter. Reading through DateOfLoss applies the offset and daylight hour once to
        /// whatever was written here.
        /// </summary>
        public XWDateTime DateOfLossConverted
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            set
            {
                WriteDirect(ATTR_DATE_OF_LOSS, value);
            }
        }
        /// <summary>
        /// Uses the plain Write and has no Answered companion, unlike the onsite flags.
        /// </summary>
        public bool InspectionNotPerformed
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_INSPECTION_NOT_PERFORMED);
            }
            set
            {
                Write(ATTR_INSPECTION_NOT_PERFORMED, value);
            }
        }
        [NotNull]
        public XWDateTime DateInspected
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_INSPECTED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_INSPECTED, value);
            }
        }
        public XWDateTime DateInspectedConverted
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            set
            {
                WriteDirect(ATTR_DATE_INSPECTED, value);
            }
        }
        [NotNull]
        public XWDateTime DateReceived
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_RECEIVED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_RECEIVED, value);
            }
        }
        [NotNull]
        public XWDateTime DateReceivedConverted
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            set
            {
                WriteDirect(ATTR_DATE_RECEIVED, value);
            }
        }
        [NotNull]
        public XWDateTime DateEntered
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_ENTERED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_ENTERED, value);
            }
        }
        /// <summary>
        /// Unlike the Converted setters for DateOfLoss, DateInspected and DateReceived, this one
        /// and those after it carry no SchemaMethod attribute.
        /// </summary>
        public XWDateTime DateEnteredConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_ENTERED, value);
            }
        }
        [NotNull]
        public XWDateTime DateContentsCompleted
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_CONTENTS_COMPLETED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_CONTENTS_COMPLETED, value);
            }
        }
        public XWDateTime DateContentsCompletedConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_CONTENTS_COMPLETED, value);
            }
        }
        [NotNull]
        public XWDateTime DateAssigned
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_ASSIGNED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_ASSIGNED, value);
            }
        }
        public XWDateTime DateAssignedConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_ASSIGNED, value);
            }
        }
        [NotNull]
        public XWDateTime DateProjectCompleted
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_PROJ_COMPLETED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_PROJ_COMPLETED, value);
            }
        }
        public XWDateTime DateProjectCompletedConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_PROJ_COMPLETED, value);
            }
        }
        [NotNull]
        public XWDateTime DateJobCompleted
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get            
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_JOB_COMPLETED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_JOB_COMPLETED, value);
            }
        }
        public XWDateTime DateJobCompletedConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_JOB_COMPLETED, value);
            }
        }
        [NotNull]
        public XWDateTime DateContacted
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get            
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_CONTACTED);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_CONTACTED, value);
            }
        }
        public XWDateTime DateContactedConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_CONTACTED, value);
            }
        }
        [NotNull]
        public XWDateTime DateProjectedComplete
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get            
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_PROJECTED_COMPLETE);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_PROJECTED_COMPLETE, value);
            }
        }
        public XWDateTime DateProjectedCompleteConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_PROJECTED_COMPLETE, value);
            }
        }
        [NotNull]
        public XWDateTime DateProjectedStart
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get            
            {
                return ReadZipCodeUTCDateTime(ATTR_DATE_PROJECTED_START);
            }
            set
            {
                WriteZipCodeUTCDateTime(ATTR_DATE_PROJECTED_START, value);
            }
        }
        public XWDateTime DateProjectedStartConverted
        {
            set
            {
                WriteDirect(ATTR_DATE_PROJECTED_START, value);
            }
        }
        [NotNull]
        public string AgentCode
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_AGENT_CODE);
            }            
            set
            {
                Write(ATTR_AGENT_CODE, value);
            }
        }
        [NotNull]
        public string FileNumber
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_FILE_NUMBER);
            }            
            set
            {
                Write(ATTR_FILE_NUMBER, value);
            }
        }
        /// <summary>
        /// Not an attribute of this element. It is excluded from the schema and passes through to
        /// the first coverage under CoverageLossInfo.
        /// </summary>
        public double Deductible
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                CoverageDoc coverageDoc;
                // With no coverage, the getter returns 0 and adds nothing, although touching
                // CoverageLossInfo still builds the child element.
                if (CoverageLossInfo.Coverages.GetFirst(false, out coverageDoc))
                {
                    return coverageDoc.Deductible;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                CoverageDoc coverageDoc;
                if (CoverageLossInfo.Coverages.GetFirst(false, out coverageDoc))
                {
                    coverageDoc.Deductible = value;
                }
                else
                {
                    // With no coverage, the setter creates one that holds the value and adds it
                    // with a null first argument, so a set on an empty list leaves one coverage
                    // behind.
                    coverageDoc = new CoverageDoc();
                    coverageDoc.Deductible = value;
                    CoverageLossInfo.Coverages.AddCoverage(null, coverageDoc);
                }
            }
        }
        [NotNull]
        public string ClientCode
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_CLIENT_CODE);
            }
            set
            {
                Write(ATTR_CLIENT_CODE, value);
            }
        }
        [NotNull]
        public string BranchNumber
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_BRANCH_NUMBER);
            }

            set
            {
                Write(ATTR_BRANCH_NUMBER, value);
            }
        }
        [NotNull]
        public string AssignmentReferralClientName
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_CLIENT_NAME);
            }
            
            set
            {
                Write(ATTR_CLIENT_NAME, value);
            }
        }
        public bool HasBeenUpdatedFromXC
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_UPDATED_FROM_XC);
            }
            
            set
            {
                Write(ATTR_UPDATED_FROM_XC, value);
            }
        }
        public bool EditOnClaim
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_EDIT_ON_CLAIM);
            }
            
            set
            {
                Write(ATTR_EDIT_ON_CLAIM, value);
            }
        }
        public bool TOLSelectOnly
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_TOL_SELECT_ONLY);
            }
            
            set
            {
                Write(ATTR_TOL_SELECT_ONLY, value);
            }
        }
        /// <summary>
        /// Each onsite flag is written with WriteEmptyIsSig and pairs with an Answered property
        /// that tests whether the attribute exists, not its value. The Set…Empty methods and
        /// ResetOnsiteAnsweredFlags remove the attribute.
        /// </summary>
        public bool IsOnsite
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_ONSITE);
            }
            set
            {
                WriteEmptyIsSig(ATTR_ONSITE, value);
            }
        }
        public bool IsPrintedOnsite
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_PRINTED_ONSITE);
            }            
            set
            {
                WriteEmptyIsSig(ATTR_PRINTED_ONSITE, value);
            }
        }
        public bool IsOnsitePayment
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_ONSITE_PAYMENT);
            }            
            set
            {
                WriteEmptyIsSig(ATTR_ONSITE_PAYMENT, value);
            }
        }
        public bool OnsiteAnswered
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // True whenever the attribute is present, whatever value it holds.
                return AttributeExists(ATTR_ONSITE);
            }
        }
        public bool PrintOnsiteAnswered
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return AttributeExists(ATTR_PRINTED_ONSITE);
            }
        }
        public bool OnsitePaymentAnswered
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return AttributeExists(ATTR_ONSITE_PAYMENT);
            }
        }
        public bool EstimatedOnsite
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_ESTIMATED_ONSITE);
            }            
            set
            {
                WriteEmptyIsSig(ATTR_ESTIMATED_ONSITE, value);
            }
        }
        public bool EstimatedOnsiteAnswered
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return AttributeExists(ATTR_ESTIMATED_ONSITE);
            }
        }
        /// <summary>
        /// Clears the four onsite answers in one call. The 30-working-day and 500-person-day flags
        /// are left in place.
        /// </summary>
        public void ResetOnsiteAnsweredFlags()
        {
            RemoveAttribute(ATTR_ONSITE);
            RemoveAttribute(ATTR_PRINTED_ONSITE);
            RemoveAttribute(ATTR_ONSITE_PAYMENT);
            RemoveAttribute(ATTR_ESTIMATED_ONSITE);
        }
        public DenialEnum Denial
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                // Unknown covers both a missing attribute and any text other than the four
                // constants.
                string denial = ReadString(ATTR_DENIAL);
                switch (denial)
                {
                    case VALUE_DENIAL_PARTIAL_DENIAL:
                        return DenialEnum.PartialDenial;
                    case VALUE_DENIAL_DENIAL:
                        return DenialEnum.Denial;
                    case VALUE_DENIAL_COVERED_LOSS:
                        return DenialEnum.CoveredLoss;
                    case VALUE_DENIAL_LETTER_NEEDED:
                        return DenialEnum.LetterNeeded;
                    default:
                        return DenialEnum.Unknown;
                }
            }
            
            set
            {
                // An enum value outside these five cases matches none of them and leaves the
                // stored attribute unchanged.
                switch (value)
                {
                    case DenialEnum.CoveredLoss:
                        Write(ATTR_DENIAL, VALUE_DENIAL_COVERED_LOSS);
                        break;
                    case DenialEnum.PartialDenial:
                        Write(ATTR_DENIAL, VALUE_DENIAL_PARTIAL_DENIAL);
                        break;
                    case DenialEnum.Denial:
                        Write(ATTR_DENIAL, VALUE_DENIAL_DENIAL);
                        break;
                    case DenialEnum.LetterNeeded:
                        Write(ATTR_DENIAL, VALUE_DENIAL_LETTER_NEEDED);
                        break;
                    case DenialEnum.Unknown:                    
                        // Writes an empty string rather than removing the attribute; the getter
                        // maps that text back to Unknown through its default branch.
                        Write(ATTR_DENIAL, "");
                        break;
                }
            }
        }
        [NotNull]
        public string DenialExplanation
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_DENIAL_EXPLANATION);
            }
            set
            {
                Write(ATTR_DENIAL_EXPLANATION, value);
            }
        }
        [NotNull]
        public string NumRoomsAffected
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                int val;
                // When ReadInt reports no value, the getter returns an empty string instead of a
                // number.
                if (ReadInt(ATTR_NUM_ROOMS_AFFECTED, out val))
                {
                    return val.ToString();
                }
                return "";
            }
            set
            {
                // Empty text removes the attribute. Text that SysConvert cannot parse leaves the
                // stored value unchanged, so setting abc after 3 still reads back 3, while setting
                // 12 stores and returns 12.
                if (value.Length > 0)
                {
                    int val;
                    if (SysConvert.StringToInt(value, out val))
                    {
                        WriteEmptyIsSig(ATTR_NUM_ROOMS_AFFECTED, val);
                    }
                }
                else
                {
                    RemoveAttribute(ATTR_NUM_ROOMS_AFFECTED);
                }
            }
        }
        /// <summary>
        /// Written with WriteEmptyIsSig and paired with an Answered check like the onsite flags,
        /// but ResetOnsiteAnsweredFlags does not clear it.
        /// </summary>
        public bool GreaterThan30WorkingDays
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get  
            {
                return ReadBool(ATTR_30_WORKING_DAYS);         
            }         
            set
            {
                WriteEmptyIsSig(ATTR_30_WORKING_DAYS, value);
            }
        }   
        /// <summary>
        /// Tests whether the attribute exists, so it separates an unanswered question from one that
        /// has a stored answer.
        /// </summary>
        public bool GreaterThan30WorkingDaysAnswered
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return AttributeExists(ATTR_30_WORKING_DAYS);
            }
        }
        public bool GreaterThan500PersonDays
        {
            [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get  
            {
                return ReadBool(ATTR_500_PERSON_DAYS);         
            }         
            set
            {
                WriteEmptyIsSig(ATTR_500_PERSON_DAYS, value);
            }
        }   
        public bool GreaterThan500PersonDaysAnswered
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return AttributeExists(ATTR_500_PERSON_DAYS);
            }
        }  

        // Named by Ixrerio.Busi's CollaborationPerformedParams and its inspection rule AdminDates (whether a
        // collaboration was performed, how many estimates, through which channel), which no version of
        // AdmDoc held.
        private static readonly XMLTag ATTR_COLLABORATION_PERFORMED = XMLTagStrings.GetTag("collaborationPerformed");
        /// <summary>
        /// Both are stored as unsigned integers through ReadUInt and Write.
        /// </summary>
        private static readonly XMLTag ATTR_COLLABORATED_ESTIMATES = XMLTagStrings.GetTag("collaboratedEstimates");
        private static readonly XMLTag ATTR_ESTIMATION_CHANNEL = XMLTagStrings.GetTag("estimationChannel");

        /// <summary>
        /// Uses the plain Write and has no Answered check, unlike the onsite flags.
        /// </summary>
        public bool CollaborationPerformed
        {
            get { return ReadBool(ATTR_COLLABORATION_PERFORMED); }
            set { Write(ATTR_COLLABORATION_PERFORMED, value); }
        }

        public uint CollaboratedEstimates
        {
            get { return ReadUInt(ATTR_COLLABORATED_ESTIMATES); }
            set { Write(ATTR_COLLABORATED_ESTIMATES, value); }
        }

        public uint EstimationChannel
        {
            get { return ReadUInt(ATTR_ESTIMATION_CHANNEL); }
            set { Write(ATTR_ESTIMATION_CHANNEL, value); }
        }

        // Named by 260's LossInformationModel (the loss page's policy index and loss date index, the fields
        // 172's RequiredField PolicyIndex and LossDateIndex rules name), which no version of AdmDoc held.
        private static readonly XMLTag ATTR_POLICY_INDEX = XMLTagStrings.GetTag("policyIndex");
        private static readonly XMLTag ATTR_LOSS_DATE_INDEX = XMLTagStrings.GetTag("lossDateIndex");

        /// <summary>
        /// Kept as raw strings with no parsing or validation, unlike NumRoomsAffected.
        /// </summary>
        public string PolicyIndex
        {
            get { return ReadString(ATTR_POLICY_INDEX); }
            set { Write(ATTR_POLICY_INDEX, value); }
        }

        public string LossDateIndex
        {
            get { return ReadString(ATTR_LOSS_DATE_INDEX); }
            set { Write(ATTR_LOSS_DATE_INDEX, value); }
        }

        /// <summary>
        /// Removes only the estimate count; CollaborationPerformed and EstimationChannel keep
        /// whatever was written.
        /// </summary>
        public void RemoveCollaboratedEstimates()
        {
            RemoveAttribute(ATTR_COLLABORATED_ESTIMATES);
        }
    }
}
