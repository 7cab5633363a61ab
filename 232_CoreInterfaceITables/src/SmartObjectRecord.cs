/*
 * Describes smart objects as they move between services and lists. SmartObjectSelectionItem is the
 * serialisable summary of one object, with its mailbox code, type and a packed Properties string
 * that the convenience getters parse on demand; SmartObjectRecord extends it with mailbox options,
 * folder and checksum fields and builds file paths for stored objects. SmartObjectInfo sorts each
 * SmartObjectTypeEnum into a project, price list, message or other set,
 * SmartObjectPagedQueryParams carries the sort column for paged queries, and SmartObjectFileRecord
 * is a plain holder for one stored file and its attributes.
 */
namespace Core.Interface.ITables
{
    using Core.Data;
    using Core.Sys;
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// KnownType lets the data contract serializer handle the XWDateTime value carried in DateTime.
    /// </summary>
    [DataContract]
    [KnownType(typeof(XWDateTime))]
    public class SmartObjectSelectionItem
    {
        #region Fields

        /// <summary>
        /// Single-letter codes for the Box property, one per mailbox.
        /// </summary>
        public const string BOX_INBOX = "I";
        public const string BOX_OUTBOX = "O";
        public const string BOX_PENDING = "P";
        public const string BOX_SENT = "S";
        public const string BOX_TEMPORARY = "T";
        public const string BOX_ALTABEX = "M";

        #endregion

        #region Properties

        /// <summary>
        /// Smart object unique identifier.
        /// </summary>
        [DataMember]
        public string Stamp { get; set; }

        /// <summary>
        /// User that owns the smartobject.
        /// </summary>
        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// Destination software
        /// </summary>
        /// <remarks>
        /// This is the software that will process the smartobject.
        /// example: Estimate
        /// </remarks>
        [DataMember]
        public string To { get; set; }

        /// <summary>
        /// Smart object source software.
        /// </summary>
        /// <remarks>
        /// example: XactCommander
        /// </remarks>
        [DataMember]
        public string From { get; set; }

        /// <summary>
        /// Smart object type.
        /// </summary>
        [DataMember]
        public SmartObjectTypeEnum Type { get; set; }

        /// <summary>
        /// Mailbox containing the given smartobject.
        /// </summary>
        [DataMember]
        public string Box { get; set; }

        [DataMember]
        public bool Send { get; set; }

        /// <summary>
        /// Smart object basic properties.
        /// </summary>
        /// <remarks>
        /// This is a string in the XTPD format that contains
        /// a set of properties describing the list contents.
        /// </remarks>
        [DataMember]
        public string Properties { get; set; }

        [DataMember]
        public XWDateTime DateTime { get; set; }

        /// <summary>
        /// Smart object size (bytes)
        /// </summary>
        [DataMember]
        public int Size { get; set; }

        [DataMember]
        public int Instance { get; set; }

        /// <summary>
        /// Used only in cases where the given smartlist doc object is being filtered to/from remote servers.
        ///     In these cases, the doc object is being sent down by XCO (or the api service) to provide extra info
        ///     to the selection item.
        /// </summary>
        [DataMember]
        public byte[] DocBytes { get; set; }

        #endregion

        #region Commonly Used Properties

        /// <summary>
        /// Each of these getters parses Properties afresh, so reading several of them costs one
        /// parse each; callers needing many values can build a single PropertyList instead.
        /// </summary>
        public string InsuredName => GetPropertyValue(PropertyID.InsuredName);

        public string ClaimNumber => GetPropertyValue(PropertyID.ClaimNum);

        public string DisplayName => GetDisplayName();

        public string FileNumber => GetPropertyValue(PropertyID.FileNum);

        #endregion

        #region Methods

        /// <summary>
        /// No parsed list is cached, so a change to Properties is seen by the very next call.
        /// </summary>
        private string GetPropertyValue(PropertyID propertyID)
        {
            var propertyList = new PropertyList(Properties);
            return propertyList.GetValue(propertyID);
        }

        /// <summary>
        /// Uses the item's own Type and parsed Properties; the static overload holds the selection
        /// rule so callers that already have a PropertyList can reuse it.
        /// </summary>
        public string GetDisplayName()
        {
            return GetDisplayName(Type, new PropertyList(Properties));
        }

        public static string GetDisplayName(SmartObjectTypeEnum type, [NotNull] PropertyList properties)
        {
            // Message objects are named by their subject; every other type, not only estimates,
            // takes the default branch.
            switch (type)
            {
                case SmartObjectTypeEnum.Message: //  message
                    return properties.GetValue(PropertyID.Subject);

                default: // estimate
                    // 3.0 estimating may return an empty filename.
                    //  in that case, fall back on the workorder number.
                    var displayName = properties.GetValue(PropertyID.File);
                    // For example an estimate whose File value is empty but whose work order
                    // number is 17 is shown as 17; if both are empty the result is whatever
                    // GetValue returned for the work order.
                    if (string.IsNullOrEmpty(displayName)) displayName = properties.GetValue(PropertyID.WorkOrderNumber);
                    return displayName;
            }
        }
        #endregion
    }

    public class SmartObjectInfo
    {
        #region Fields

        /// <summary>
        /// Three disjoint type sets, filled once by the static constructor and read by TypeToSet.
        /// </summary>
        public static readonly SysDictionary<SmartObjectTypeEnum> MessageTypes;
        public static readonly SysDictionary<SmartObjectTypeEnum> PriceListTypes;
        public static readonly SysDictionary<SmartObjectTypeEnum> ProjectTypes;

        #endregion

        #region Static Methods

        /// <summary>
        /// Checks the project set first, then price lists, then messages; a type in none of them,
        /// such as one added to the enum but not to a set, maps to Other. While the sets stay
        /// disjoint the order only matters if a type is later placed in two of them.
        /// </summary>
        public static SmartObjectSetEnum TypeToSet(SmartObjectTypeEnum type)
        {
            if (ProjectTypes.Contains(type)) return SmartObjectSetEnum.Project;
            if (PriceListTypes.Contains(type)) return SmartObjectSetEnum.PriceList;
            if (MessageTypes.Contains(type)) return SmartObjectSetEnum.Message;
            return SmartObjectSetEnum.Other;
        }

        #endregion

        #region Constructor-Destructor

        /// <summary>
        /// Runs before the first static access, so the readonly sets are always populated when
        /// TypeToSet reads them; a new type has to be added here to be classified.
        /// </summary>
        static SmartObjectInfo()
        {
            MessageTypes = new SysDictionary<SmartObjectTypeEnum>
            {
                SmartObjectTypeEnum.Message
            };
            PriceListTypes = new SysDictionary<SmartObjectTypeEnum>
            {
                SmartObjectTypeEnum.PriceList,
                SmartObjectTypeEnum.ReadOnlyPriceList,
                SmartObjectTypeEnum.ReadOnlyPriceListRequest,
                SmartObjectTypeEnum.PriceListRequest,
                SmartObjectTypeEnum.ZipPostalCodeTable,
                SmartObjectTypeEnum.ZipPostalCodeTableRequest,
                SmartObjectTypeEnum.MasterListHistory,
            };
            ProjectTypes = new SysDictionary<SmartObjectTypeEnum>
            {
                SmartObjectTypeEnum.Assignment,
                SmartObjectTypeEnum.CompletedEstimate,
                SmartObjectTypeEnum.CorrectedEstimate,
                SmartObjectTypeEnum.Estimate,
                SmartObjectTypeEnum.FieldEstimate,
                SmartObjectTypeEnum.ReroutedEstimate,
                SmartObjectTypeEnum.FeedbackEstimate,
                SmartObjectTypeEnum.EstimateDataUpdate,
                SmartObjectTypeEnum.AssignmentCancellation,
                SmartObjectTypeEnum.CompletedEstimateRequest,
                SmartObjectTypeEnum.ValuationAssignment,
                SmartObjectTypeEnum.CompletedValuation,
                SmartObjectTypeEnum.CorrectedValuation,
                SmartObjectTypeEnum.Valuation,
                SmartObjectTypeEnum.SmartHomesiteEstimate,
                SmartObjectTypeEnum.CustomFile,
                SmartObjectTypeEnum.FieldValuation,
                SmartObjectTypeEnum.ValCustomFile,
                SmartObjectTypeEnum.XInfoUpdate,
                SmartObjectTypeEnum.ClaimSearchFile,
                SmartObjectTypeEnum.Xm8PrevLossFile,
                SmartObjectTypeEnum.XCCInventory,
                SmartObjectTypeEnum.XCCAdditionalInfo,
                SmartObjectTypeEnum.XCCReceipts,
                SmartObjectTypeEnum.RoofMeasurementUpdate,
                SmartObjectTypeEnum.ContentsScopeInventory,
                SmartObjectTypeEnum.SatelliteImageUpdate,
                SmartObjectTypeEnum.XCCCreate,
                SmartObjectTypeEnum.PropertyMeasurementUpdate,
            };
        }

        #endregion
    }

    /// <summary>
    /// Adds mailbox-level data to the selection item; CRC here is a stored value, not computed from
    /// the other fields.
    /// </summary>
    [DataContract]
    public class SmartObjectRecord : SmartObjectSelectionItem
    {
        #region Properties

        /// <summary>
        /// Mailbox smartobject options.
        /// </summary>
        [DataMember]
        public int Options { get; set; }

        /// <summary>
        /// StoreAndForward service folder that contains the given smartlist
        /// </summary>
        [DataMember]
        public string Directory { get; set; }

        /// <summary>
        /// Smart object is generated\sent automatically (1) or manually (0)
        /// </summary>
        [DataMember]
        public bool Auto { get; set; }

        [DataMember]
        public int CRC { get; set; }

        [DataMember]
        public string SourceApp { get; set; }

        [DataMember]
        public string DestinationApp { get; set; }

        /// <summary>
        /// Hides the base User so reads through a SmartObjectRecord reference give an empty string
        /// instead of null; reads through a SmartObjectSelectionItem reference still see null.
        /// </summary>
        [DataMember]
        public new string User { get { return base.User ?? string.Empty; } set { base.User = value; } }

        [DataMember]
        public string DeviceID { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the path of a stored smart object as instance.stamp.ext inside the smart objects
        /// data folder. With stamp A1, extension xml and instance 3 the name is 3.A1.xml; an empty
        /// extension becomes *, giving the pattern 3.A1.* that matches any extension, and an empty
        /// stamp returns the folder itself.
        /// </summary>
        public static String GetMILFileName(String stamp, String ext, Int32 instance)
        {
            if (string.IsNullOrEmpty(stamp))
                return Paths.DataXm8SmartObjectsPath;

            if (String.IsNullOrEmpty(ext))
                ext = "*";
            return Path.Combine(Paths.DataXm8SmartObjectsPath, string.Format("{0}.{1}.{2}", instance, stamp, ext));
        }

        #endregion
    }

    public class SmartObjectPagedQueryParams : PagedQueryParams
    {
        #region Constructor-Destructor

        public SmartObjectPagedQueryParams()
        { }

        /// <summary>
        /// Copies OrderBy and OrderByProperty.
        /// </summary>
        public SmartObjectPagedQueryParams(SmartObjectPagedQueryParams toCopy)
            : base(toCopy)
        {
            // toCopy is dereferenced here, so it must not be null.
            OrderBy = toCopy.OrderBy;
            OrderByProperty = toCopy.OrderByProperty;
        }

        #endregion

        #region Properties

        public SmartObjectColumnEnum OrderBy { get; set; }
        public PropertyID OrderByProperty { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Orders parameter sets by OrderBy alone, so two sets differing only in OrderByProperty
        /// compare as equal; against any other PagedQueryParams type it returns -1, placing this
        /// one first.
        /// </summary>
        protected override int OnCompareTo(PagedQueryParams other)
        {
            var sobjParams = other as SmartObjectPagedQueryParams;
            if (sobjParams != null)
                return OrderBy.CompareTo(sobjParams.OrderBy);

            return -1;
        }

        #endregion
    }

    /// <summary>
    /// A plain holder for one stored smart object file: its bytes, name, stamp, size, timestamps
    /// and the compression, zip and encryption flags, with no behaviour of its own.
    /// </summary>
    public class SmartObjectFileRecord
    {
        public XWDateTime Accessed { get; set; }
        public bool Compressed { get; set; }
        public XWDateTime Created { get; set; }
        public EncryptionType Encryption { get; set; }
        public string Extension { get; set; }
        public byte[] File { get; set; }
        public string Filename { get; set; }
        public string Format { get; set; }
        public XWDateTime Modified { get; set; }
        public int Size { get; set; }
        public string Stamp { get; set; }
        public bool Zipped { get; set; }
    }
}
