using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
/// <summary>
/// Class represents a chunk of xml data for the ADMIN_INFO tag.
/// </summary>
[ClassCertified(NoMonetaryCalculations = true)]
public class AdminInfoDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAdminInfoDoc
{
	Jalterel.Core.Project.ClaimDoc.IAgencyDoc Jalterel.Core.Project.ClaimDoc.IAdminInfoDoc.AgencyDoc { get { return AgencyDoc; } }
	Jalterel.Core.Project.ClaimDoc.IClientInfoDoc Jalterel.Core.Project.ClaimDoc.IAdminInfoDoc.ClientDoc { get { return ClientDoc; } }
	System.DateTime Jalterel.Core.Project.ClaimDoc.IAdminInfoDoc.ReferralDate { get { return ReferralDate.DateTime; } set { ReferralDate = new XWDateTime(value, SaveFormat.Date); } }
	System.DateTime Jalterel.Core.Project.ClaimDoc.IAdminInfoDoc.TimeOfLoss { get { return TimeOfLoss.DateTime; } set { TimeOfLoss = new XWDateTime(value, SaveFormat.DateTime); } }

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminInfoDoc" /> class.
    /// <see cref="F:ADMIN_INFO" />
    /// </summary>
    public AdminInfoDoc()
        : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminInfoDoc" /> class with a peer element.  The passed element must be
    /// of same type as this class.
    /// </summary>
    public AdminInfoDoc([NotNull] AdminInfoDoc peer)
        : base(peer)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminInfoDoc" /> class with a parent element.
    /// </summary>
    /// <param name="parent">The parent XactDoc.</param>
    public AdminInfoDoc([NotNull] XactDoc parent)
        : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Clears both cached child wrappers so that they are rebuilt against the current element on
    /// the next access. Add any new child wrapper field here as well.
    /// </summary>
    protected override void DestroySubElements()
    {
        _agencyDoc = null;
        _clientDoc = null;
    }

    /// <summary>
    /// This is created on first use by the AgencyDoc property, so the getter never returns null.
    /// </summary>
    private AgencyDoc _agencyDoc = null;

	/// <summary>
	/// Instantiate wrapper for data in the AGENCY tag.
	/// <see cref="AgencyDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
	/// </summary>
	[NotNull]
    public AgencyDoc AgencyDoc
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_agencyDoc == null)
                _agencyDoc = new AgencyDoc(this);
            
            return _agencyDoc;
        }
        
        // Assign copies the incoming values into this element's own AGENCY child and keeps the
        // cached wrapper.
        set { this.AgencyDoc.Assign(value); }
    }
    
    /// <summary>
    /// This is created on first use by ClientDoc. Its element tag is INSURANCE_CLIENT, which comes
    /// from ClientInfoDoc.
    /// </summary>
    private ClientInfoDoc _clientDoc = null;

	/// <summary>
	/// Instantiate wrapper for data in the INSURANCE_CLIENT tag.
	/// <see cref="ClientInfoDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
	/// </summary>
	[NotNull]
    public ClientInfoDoc ClientDoc
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_clientDoc == null)
                _clientDoc = new ClientInfoDoc(this);
            
            return _clientDoc;
        }
        
        // The same copy-in rule as AgencyDoc applies: the cached wrapper stays, and only its data
        // changes.
        set { ClientDoc.Assign(value); }
    }

    /// <summary>
    /// Gets or sets Coverage.
    /// </summary>
    public string Coverage
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_COVERAGE); }
        set { Write(ATTR_COVERAGE, value); }
    }

    /// <summary>
    /// Gets or sets Branch.
    /// </summary>
    public string Branch
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_BRANCH); }
        set { Write(ATTR_BRANCH, value); }
    }

    /// <summary>
    /// Gets or sets AdjusterNumber.
    /// </summary>
    public string AdjusterNumber
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ADJUSTER_NUMBER); }
        set { Write(ATTR_ADJUSTER_NUMBER, value); }
    }

    /// <summary>
    /// Gets or sets ThirdPartyClaimant.
    /// </summary>
    public string ThirdPartyClaimant
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_THIRD_PARTY_CLAIMANT); }
        set { Write(ATTR_THIRD_PARTY_CLAIMANT, value); }
    }

    /// <summary>
    /// Gets or sets ThirdPartyPhone.
    /// </summary>
    [NotNull]
    public string ThirdPartyPhone
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_THIRD_PARTY_PHONE); }
        set { Write(ATTR_THIRD_PARTY_PHONE, value); }
    }

    /// <summary>
    /// Gets or sets ThirdPartyExt.
    /// </summary>
    [NotNull]
    public string ThirdPartyExt
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_THIRD_PARTY_EXT); }
        set { Write(ATTR_THIRD_PARTY_EXT, value); }
    }

    /// <summary>
    /// Gets or sets Name.
    /// </summary>
    [NotNull]
    public string Name
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_NAME); }
        set { Write(ATTR_NAME, value); }
    }

    /// <summary>
    /// Gets or sets Reason.
    /// </summary>
    [NotNull]
    public string Reason
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_REASON); }
        set { Write(ATTR_REASON, value); }
    }

    /// <summary>
    /// Gets or sets Origin.
    /// </summary>
    [NotNull]
    public string Origin
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ORIGIN); }
        set { Write(ATTR_ORIGIN, value); }
    }

    /// <summary>
    /// Gets or sets Type.
    /// </summary>
    [NotNull]
    public string Type
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_TYPE); }
        set { Write(ATTR_TYPE, value); }
    }

    /// <summary>
    /// Gets or sets OrigBranch.
    /// </summary>
    [NotNull]
    public string OrigBranch
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ORIG_BRANCH); }
        set { Write(ATTR_ORIG_BRANCH, value); }
    }

    /// <summary>
    /// Gets or sets OrigFileNumber.
    /// </summary>
    [NotNull]
    public string OrigFileNumber
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ORIG_FILE_NUMBER); }
        set { Write(ATTR_ORIG_FILE_NUMBER, value); }
    }

    /// <summary>
    /// Gets or sets AccessName.
    /// </summary>
    [NotNull]
    public string AccessName
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ACCESS_NAME); }
        set { Write(ATTR_ACCESS_NAME, value); }
    }

    /// <summary>
    /// Gets or sets AccessPhone.
    /// </summary>
    [NotNull]
    public string AccessPhone
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ACCESS_PHONE); }
        set { Write(ATTR_ACCESS_PHONE, value); }
    }

    /// <summary>
    /// Gets or sets AccessPhoneExt.
    /// </summary>
    [NotNull]
    public string AccessPhoneExt
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_ACCESS_PHONE_EXT); }
        set { Write(ATTR_ACCESS_PHONE_EXT, value); }
    }

    /// <summary>
    /// Gets or sets BillingArrang.
    /// </summary>
    [NotNull]
    public string BillingArrang
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_BILLING_ARRANG); }
        set { Write(ATTR_BILLING_ARRANG, value); }
    }

    /// <summary>
    /// Gets or sets TelephoneCharge.
    /// </summary>
    public bool TelephoneCharge
    {
        // The value is stored as a true/false attribute and is read back with ReadBool.
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadBool(ATTR_TELEPHONE_CHARGE); }
        set { Write(ATTR_TELEPHONE_CHARGE, value); }
    }

    /// <summary>
    /// Gets or sets CaseCreationHour.
    /// </summary>
    public bool CaseCreationHour
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadBool(ATTR_CASE_CREATION_HOUR); }
        set { Write(ATTR_CASE_CREATION_HOUR, value); }
    }

    /// <summary>
    /// Gets or sets ReferralDate.
    /// </summary>
    [NotNull]
    public XWDateTime ReferralDate
    {
        // The referral value goes through the date reader and writer, while TimeOfLoss goes
        // through the time pair. Mixing them up would store the value in a different format.
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadDate(ATTR_REFERRAL_DATE); }
        set { WriteDate(ATTR_REFERRAL_DATE, value); }
    }

    /// <summary>
    /// Gets or sets TimeOfLoss.
    /// </summary>
    [NotNull]
    public XWDateTime TimeOfLoss
    {
        // The schema marks this attribute as a Date, but the value is read and written as a time
        // with ReadTime and WriteTime, matching how TimeOfLoss is stored.
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadTime(ATTR_TIME_OF_LOSS); }
        set { WriteTime(ATTR_TIME_OF_LOSS, value); }
    }

    /// <summary>
    /// Gets or sets HourlyRate.
    /// </summary>
    public double HourlyRate
    {
        // The schema marks this as Money, but it is stored and returned as a double.
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadDouble(ATTR_HOURLY_RATE); }
        set { Write(ATTR_HOURLY_RATE, value); }
    }

	/// <summary>
	/// Tag name for object.
	/// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADMIN_INFO");

	internal static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
	
	internal static readonly XMLTag ATTR_BRANCH = XMLTagStrings.GetTag("branch");
	
	internal static readonly XMLTag ATTR_ADJUSTER_NUMBER = XMLTagStrings.GetTag("adjusterNumber");
	
	internal static readonly XMLTag ATTR_THIRD_PARTY_CLAIMANT = XMLTagStrings.GetTag("thirdPartyClaimant");
	
	internal static readonly XMLTag ATTR_THIRD_PARTY_PHONE = XMLTagStrings.GetTag("thirdPartyPhone");
	
	/// <summary>
	/// The property is named ThirdPartyExt, but the attribute name is thirdPartyPhoneExt. Keep that
	/// spelling so existing documents still match.
	/// </summary>
	internal static readonly XMLTag ATTR_THIRD_PARTY_EXT = XMLTagStrings.GetTag("thirdPartyPhoneExt");
	
	/// <summary>
	/// This is the same attribute name as AgencyDoc.ATTR_NAME, but it applies to the ADMIN_INFO
	/// element, not to AGENCY.
	/// </summary>
	internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
	
	internal static readonly XMLTag ATTR_REASON = XMLTagStrings.GetTag("reason");
	
	internal static readonly XMLTag ATTR_ORIGIN = XMLTagStrings.GetTag("origin");
	
	internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
	
	internal static readonly XMLTag ATTR_ORIG_BRANCH = XMLTagStrings.GetTag("origBranch");
	
	internal static readonly XMLTag ATTR_ORIG_FILE_NUMBER = XMLTagStrings.GetTag("origFileNumber");
	
	internal static readonly XMLTag ATTR_ACCESS_NAME = XMLTagStrings.GetTag("accessName");
	
	internal static readonly XMLTag ATTR_ACCESS_PHONE = XMLTagStrings.GetTag("accessPhone");
	
	internal static readonly XMLTag ATTR_ACCESS_PHONE_EXT = XMLTagStrings.GetTag("accessPhoneExt");
	
	internal static readonly XMLTag ATTR_BILLING_ARRANG = XMLTagStrings.GetTag("billingArrang");
	
	internal static readonly XMLTag ATTR_TELEPHONE_CHARGE = XMLTagStrings.GetTag("telephoneCharge");
	
	internal static readonly XMLTag ATTR_CASE_CREATION_HOUR = XMLTagStrings.GetTag("caseCreationHour");
	
	internal static readonly XMLTag ATTR_REFERRAL_DATE = XMLTagStrings.GetTag("referralDate");
	
	internal static readonly XMLTag ATTR_TIME_OF_LOSS = XMLTagStrings.GetTag("timeOfLoss");
	
	internal static readonly XMLTag ATTR_HOURLY_RATE = XMLTagStrings.GetTag("hourlyRate");
	
	
}

}
