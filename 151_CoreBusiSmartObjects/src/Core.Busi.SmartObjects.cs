/*
 * Typed request, update and message wrappers over SmartObject, plus a serializable header type.
 * Each wrapper fixes its SmartObjectTypeEnum through the base constructor and keeps its fields as
 * keyed properties through AddProperty and GetPropertyValue, with no backing fields. Several
 * constructors also set DestinationApplication and seed an Operation property, and callers then
 * fill claim, profile and transaction values through the setters. PriceListRequest holds the
 * shared price-list state (the Automatic flag, the profile and an optional item date) for its two
 * subclasses. SmartObjectData is a data-contract header whose TypeInt setter derives a short
 * category code exposed as SmartObjectType.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.SmartObjects
{
    public class CompletedEstimateRequest : SmartObject
    {
        public CompletedEstimateRequest(ICoreState coreState, bool isCollaborate)
            : base(SmartObjectTypeEnum.CompletedEstimateRequest, coreState)
        {
            DestinationApplication = ApplicationEnum.FENSALIX.ToString();
            // The isCollaborate flag picks the operation text: true stores "REQ COLLABORATE" and
            // false stores "REQ RESULTS".
            AddProperty(PropertyID.Operation, isCollaborate ? "REQ COLLABORATE" : "REQ RESULTS");
        }

        /// <summary>
        /// Like every property in these wrappers, this holds no state of its own; it reads and
        /// writes the ClaimNum entry of the base property collection.
        /// </summary>
        public string ClaimNumber
        {
            get { return GetPropertyValue(PropertyID.ClaimNum); }
            set { AddProperty(PropertyID.ClaimNum, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set { AddProperty(PropertyID.Carrier, value); }
        }
    }

    /// <summary>
    /// Builds the same SmartObjectTypeEnum.CompletedEstimateRequest type as
    /// CompletedEstimateRequest. It differs by storing plain "REQ" for the non-collaborate case and
    /// by taking claim, profile and transaction IDs as constructor arguments instead of setters.
    /// </summary>
    public class MFNEstimateRequest : SmartObject
    {
        public MFNEstimateRequest(ICoreState coreState, string claimNumber, string profile, string xnid, string xnid2, bool isCollaborate)
            : base(SmartObjectTypeEnum.CompletedEstimateRequest, coreState)
        {
            DestinationApplication = ApplicationEnum.FENSALIX.ToString();
            AddProperty(PropertyID.Operation, isCollaborate ? "REQ COLLABORATE" : "REQ");
            AddProperty(PropertyID.ClaimNum, claimNumber);
            AddProperty(PropertyID.Carrier, profile);
            // Both transaction IDs are passed to AddProperty with false, the same as every
            // TransactionID and TransactionID2 setter in this file.
            AddProperty(PropertyID.TransactionID, xnid, false);
            AddProperty(PropertyID.TransactionID2, xnid2, false);
        }
    }

    public class CompletedValuationRequest : SmartObject
    {
        public CompletedValuationRequest(ICoreState coreState)
            : base(SmartObjectTypeEnum.CompletedValuationRequest, coreState)
        {
            DestinationApplication = ApplicationEnum.FENSALIX.ToString();
            AddProperty(PropertyID.Operation, "REQ");
        }

        public string PolicyNumber
        {
            get { return GetPropertyValue(PropertyID.PolicyNum); }
            set { AddProperty(PropertyID.PolicyNum, value); }
        }

        public string ClaimNumber
        {
            get { return GetPropertyValue(PropertyID.ClaimNum); }
            set { AddProperty(PropertyID.ClaimNum, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set { AddProperty(PropertyID.Carrier, value); }
        }
    }

    public class PreviousLossRequest : SmartObject
    {
        public PreviousLossRequest(ICoreState coreState)
            : base(SmartObjectTypeEnum.PreviousLossRequest, coreState)
        {
            DestinationApplication = ApplicationEnum.FENSALIX.ToString();
            AddProperty(PropertyID.Operation, "REQ");
        }

        public string ClaimNumber
        {
            get { return GetPropertyValue(PropertyID.ClaimNum); }
            set { AddProperty(PropertyID.ClaimNum, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set { AddProperty(PropertyID.Carrier, value); }
        }

        public string TransactionID
        {
            get { return GetPropertyValue(PropertyID.TransactionID); }
            set { AddProperty(PropertyID.TransactionID, value, false); }
        }

        public string TransactionID2
        {
            get { return GetPropertyValue(PropertyID.TransactionID2); }
            set { AddProperty(PropertyID.TransactionID2, value, false); }
        }
    }

    public class RoofMeasurementUpdate : SmartObject
    {
        /// <summary>
        /// The property flag picks the type: true gives PropertyMeasurementUpdate and false gives
        /// RoofMeasurementUpdate. The operation is stored as its enum member name. Unlike the
        /// request classes, no DestinationApplication is set here.
        /// </summary>
        public RoofMeasurementUpdate(bool property, ICoreState state, SmartObjectOperations opr)
            : base(property ? SmartObjectTypeEnum.PropertyMeasurementUpdate : SmartObjectTypeEnum.RoofMeasurementUpdate, state)
        {
            AddProperty(PropertyID.Operation, opr.ToString());
        }

        public string ClaimNumber
        {
            get { return GetPropertyValue(PropertyID.ClaimNum); }
            set { AddProperty(PropertyID.ClaimNum, value); }
        }

        public string EstimateName
        {
            get { return GetPropertyValue(PropertyID.ItemName); }
            set { AddProperty(PropertyID.ItemName, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set { AddProperty(PropertyID.Carrier, value); }
        }

        public string TransactionID
        {
            get { return GetPropertyValue(PropertyID.TransactionID); }
            set { AddProperty(PropertyID.TransactionID, value, false); }
        }

        public string TransactionID2
        {
            get { return GetPropertyValue(PropertyID.TransactionID2); }
            set { AddProperty(PropertyID.TransactionID2, value, false); }
        }

        public SmartObjectOperations Operation
        {
            // Turns the stored text back into the enum with Enum.Parse. This round-trips the name
            // written by the constructor, but it throws if the stored text is not a member name.
            get { return (SmartObjectOperations)Enum.Parse(typeof(SmartObjectOperations), GetPropertyValue(PropertyID.Operation)); }
        }
    }

    /// <summary>
    /// No Operation is seeded here. Unlike RoofMeasurementUpdate, Operation is a plain writable
    /// string, so callers must set it themselves.
    /// </summary>
    public class LanneraItemsUpdate : SmartObject
    {
        public LanneraItemsUpdate(ICoreState coreState)
            : base(SmartObjectTypeEnum.LanneraItemsUpdate, coreState)
        {}

        public string ClaimNumber
        {
            get { return GetPropertyValue(PropertyID.ClaimNum); }
            set { AddProperty(PropertyID.ClaimNum, value); }
        }

        public string ItemName
        {
            get { return GetPropertyValue(PropertyID.ItemName); }
            set { AddProperty(PropertyID.ItemName, value); }
        }

        public string Internal
        {
            get { return GetPropertyValue(PropertyID.Internal); }
            set { AddProperty(PropertyID.Internal, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set { AddProperty(PropertyID.Carrier, value); }
        }

        public string TransactionID
        {
            get { return GetPropertyValue(PropertyID.TransactionID); }
            set { AddProperty(PropertyID.TransactionID, value, false); }
        }

        public string TransactionID2
        {
            get { return GetPropertyValue(PropertyID.TransactionID2); }
            set { AddProperty(PropertyID.TransactionID2, value, false); }
        }

        public string Operation
        {
            get { return GetPropertyValue(PropertyID.Operation); }
            set { AddProperty(PropertyID.Operation, value); }
        }
    }

    public abstract class PriceListRequest : SmartObject
    {
        /// <summary>
        /// Every price-list request starts with the operation "REQ", whatever subclass type is
        /// passed in.
        /// </summary>
        protected PriceListRequest(SmartObjectTypeEnum type, ICoreState coreState)
            : base(type, coreState)
        {
            AddProperty(PropertyID.Operation, "REQ");
        }
                
        public bool Automatic
        {
            // Only the presence of the Automatic entry matters here, because the getter compares
            // it with null. The "Yes" text stored by the setter is never read.
            get { return Properties[PropertyID.Automatic] != null; }
            set
            {
                if (value)
                {
                    // Skips AddProperty when the flag is already present, so setting true twice
                    // still leaves a single Automatic entry. Setting false removes it.
                    if (!Automatic)
                        AddProperty(PropertyID.Automatic, "Yes");
                }
                else
                    RemoveProperty(PropertyID.Automatic);
            }
        }

        public string Name
        {
            get { return GetPropertyValue(PropertyID.ItemName); }
            set { AddProperty(PropertyID.ItemName, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set
            {
                // Wraps a single profile into a one-element array for SetProfiles, and passes null
                // to clear it. The getter reads only the Carrier property.
                if (value == null) SetProfiles(null);
                else SetProfiles(new []{ value });
            }
        }
        
        [CanBeNull]
        public string ItemDate
        {
            get { return GetPropertyValue(PropertyID.ItemDate); }
            set
            {
                // A null or empty date removes the entry directly from Properties instead of
                // storing an empty value. Any other text is written with SetProperty, not
                // AddProperty.
                if (string.IsNullOrEmpty(value))
                    Properties.Remove(PropertyID.ItemDate);
                else
                    SetProperty(PropertyID.ItemDate, value);
            }
        }

        [NotNull]
        public static string GetItemDateValue(DateTime dateTime)
        {
            // DateTime.MinValue counts as no date and yields an empty string, which the ItemDate
            // setter turns into removing the property. Any other value becomes a four-digit year,
            // two-digit month and two-digit day joined by hyphens.
            return dateTime == DateTime.MinValue ? string.Empty : dateTime.ToString("yyyy-MM-dd");
        }

        [NotNull]
        public static string GetItemDateValue([CanBeNull]XWDateTime dateTime)
        {
            // Null or empty XWDateTime values give an empty string. Otherwise it delegates to the
            // DateTime overload, so a non-empty value holding DateTime.MinValue also gives an
            // empty string.
            return dateTime == null || dateTime.IsEmpty ? string.Empty : GetItemDateValue(dateTime.DateTime);
        }
    }

    public class CustomPriceListRequest : PriceListRequest
    {
        public CustomPriceListRequest(ICoreState coreState)
            : base(SmartObjectTypeEnum.CustomPriceListRequest, coreState)
        {}
    }

    public class SharedPricelistPortionRequest : PriceListRequest
    {
        public SharedPricelistPortionRequest(ICoreState coreState)
            : base(SmartObjectTypeEnum.SharedPriceListPortionRequest, coreState)
        {
            // Runs after the base constructor has seeded "REQ", then turns the Automatic flag on
            // and fixes the profile to the literal "00" through the Profile setter, which goes
            // through SetProfiles.
            Automatic = true;
            Profile = "00";
        }
    }

    public class EstimateDataUpdate : SmartObject
    {
        /// <summary>
        /// No Operation or DestinationApplication is seeded, so callers supply every field through
        /// the setters below.
        /// </summary>
        public EstimateDataUpdate(ICoreState coreState)
            : base(SmartObjectTypeEnum.EstimateDataUpdate, coreState)
        {}

        public string BranchNumber
        {
            get { return GetPropertyValue(PropertyID.BranchNum); }
            set { AddProperty(PropertyID.BranchNum, value); }
        }

        public string ClaimNumber
        {
            get { return GetPropertyValue(PropertyID.ClaimNum); }
            set { AddProperty(PropertyID.ClaimNum, value); }
        }

        public string FileNumber
        {
            get { return GetPropertyValue(PropertyID.FileNum); }
            set { AddProperty(PropertyID.FileNum, value); }
        }

        public string ItemName
        {
            get { return GetPropertyValue(PropertyID.ItemName); }
            set { AddProperty(PropertyID.ItemName, value); }
        }

        public string Profile
        {
            get { return GetPropertyValue(PropertyID.Carrier); }
            set { AddProperty(PropertyID.Carrier, value); }
        }

        public string TransactionID
        {
            get { return GetPropertyValue(PropertyID.TransactionID); }
            set { AddProperty(PropertyID.TransactionID, value, false); }
        }

        public string TransactionID2
        {
            get { return GetPropertyValue(PropertyID.TransactionID2); }
            set { AddProperty(PropertyID.TransactionID2, value, false); }
        }

        public string XCFileNumber
        {
            get { return GetPropertyValue(PropertyID.XCFile); }
            set { AddProperty(PropertyID.XCFile, value); }
        }
    }

    public class Message : SmartObject
    {
        #region Constants
        /// <summary>
        /// Both constants are "MSG" and serve as the format and extension of the attached file that
        /// carries the message body.
        /// </summary>
        private const string MessageExtension = "MSG";
        private const string MessageFormat = "MSG";
        #endregion Constants

        #region Constructors
        public Message(ICoreState coreState)
            : base(SmartObjectTypeEnum.Message, coreState)
        {}
        
        #endregion Constructors

        #region Public Properties

        public string Recipient
        {
            // The getter returns the first recipient. The setter calls Recipients.Add, so each
            // assignment adds another recipient instead of replacing one, while the getter keeps
            // returning index 0.
            get { return Recipients[0]; }
            set { Recipients.Add(value); }
        }

        public string Subject
        {
            get { return GetPropertyValue(PropertyID.Subject); }
            set { AddProperty(PropertyID.Subject, value); }
        }

        public string Text
        {
            // Write-only. Each assignment UTF-8 encodes the text into a new AttachedFile, so
            // setting it twice attaches two body files. A null value makes Encoding.GetBytes throw
            // ArgumentNullException.
            set { Files.Add(new AttachedFile(Encoding.UTF8.GetBytes(value), MessageFormat, MessageExtension, true)); }
        }
        #endregion Public Properties
    }
    
    /// <summary>
    /// Header class with properties to project for SmartObject.
    /// </summary>
    [DataContract]
    public class SmartObjectData
    {
        /// <summary>
        /// These short codes are the only non-empty values SetSmartObjectType assigns to
        /// SmartObjectType.
        /// </summary>
        internal const string PROJECT_TYPE = "PJ";
        internal const string PRICELIST_TYPE = "PR";
        internal const string MESSAGE_TYPE = "M";

        /// <summary>
        /// _smartObjectType is derived from _typeInt and is recomputed every time TypeInt is set,
        /// never assigned separately.
        /// </summary>
        private int _typeInt;
        private string _smartObjectType;

        [DataMember]
        public string Box { get; set; }

        [DataMember]
        public string BranchNum { get; set; }

        [DataMember]
        public string ClaimNum { get; set; }

        [DataMember]
        public XWDateTime Date { get; set; }

        [DataMember]
        public string File { get; set; }

        [DataMember]
        public string From { get; set; }

        [DataMember]
        public string Insured { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Profile { get; set; }

        [DataMember]
        public string Properties { get; set; }

        [DataMember]
        public bool Send { get; set; }

        [DataMember]
        public string Size { get; set; }

        [DataMember]
        public byte[] DocBytes { get; set; }

        [DataMember]
        public string Stamp { get; set; }

        [DataMember]
        public string To { get; set; }

        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// The setter keeps SmartObjectType in step with TypeInt. SmartObjectType has no DataMember
        /// attribute, so it is not serialized; DataContractSerializer calls this setter during
        /// deserialization, which rebuilds the code.
        /// </summary>
        [DataMember]
        public int TypeInt { 
            get { return _typeInt; }
            set
            {
                _typeInt = value;
                SetSmartObjectType();
            }
        }

        public string SmartObjectType
        {
            get { return _smartObjectType; }
        }
        
        private void SetSmartObjectType()
        {
            // The int is cast to the enum without validation, so a value in none of the three
            // SmartObjectInfo sets yields an empty string. Project types are checked first, then
            // price-list types, then message types, so the first set that matches decides the
            // code.
            SmartObjectTypeEnum smoType = (SmartObjectTypeEnum)TypeInt;
            if (SmartObjectInfo.ProjectTypes.Contains(smoType))
                _smartObjectType = PROJECT_TYPE;
            else if (SmartObjectInfo.PriceListTypes.Contains(smoType))
                _smartObjectType = PRICELIST_TYPE;
            else if (SmartObjectInfo.MessageTypes.Contains(smoType))
                _smartObjectType = MESSAGE_TYPE;
            else
                _smartObjectType = string.Empty;
        }
    }
}
