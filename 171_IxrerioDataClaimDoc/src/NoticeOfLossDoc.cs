/*
 * Maps a notice-of-loss XML element onto typed properties. Scalar values are read and written as
 * attributes through the inherited Read and Write helpers, keyed by the static tags declared
 * below. The building, contents, other-insurance and property-address sections are wrapper objects
 * created lazily on first access and cached in private fields. The section setters never replace a
 * cached wrapper: they fetch it through the getter and call Assign on it. DestroySubElements drops
 * the caches so the next access builds new wrappers, and the explicit interface members return the
 * same cached children and convert the report date between System.DateTime and XWDateTime.
 */
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
  /// <summary>The Notice of Loss heading module.</summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class NoticeOfLossDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc
  {
    /// <summary>
    /// These explicit interface members return the same lazily created child as the matching public
    /// property, so interface callers and class callers share one instance until the caches are
    /// cleared.
    /// </summary>
    Jalterel.Core.Project.ClaimDoc.INOLBuildingDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.Building { get { return Building; } }
    Jalterel.Core.Project.ClaimDoc.INOLContentsDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.Contents { get { return Contents; } }
    Jalterel.Core.Project.ClaimDoc.INOLOtherInsDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.OtherInsurance { get { return OtherInsurance; } }
    /// <summary>
    /// The getter unwraps the stored XWDateTime. The setter wraps the incoming DateTime with
    /// SaveFormat.Date and assigns it through ReportDate, so a value set here is written with the
    /// date save format.
    /// </summary>
    System.DateTime Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }

    /// <summary>
    /// TAG_NAME names this element, and the other keys name its attributes. ATTR_REM is the
    /// exception: Remarks passes it to the editor-text helpers under an Element schema entry.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NOTICE_LOSS");
    /// <summary>
    /// Despite its short name, ATTR_ADDR backs MortgageeAddress; the structured property address is
    /// the separate AddressDoc child.
    /// </summary>
    internal static readonly XMLTag ATTR_ADDR = XMLTagStrings.GetTag("mortgageeAddr");
    internal static readonly XMLTag ATTR_COPY1 = XMLTagStrings.GetTag("copy1");
    internal static readonly XMLTag ATTR_COPY2 = XMLTagStrings.GetTag("copy2");
    internal static readonly XMLTag ATTR_COPY3 = XMLTagStrings.GetTag("copy3");
    internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
    /// <summary>
    /// ATTR_EC and ATTR_FWD hold the adjusters as plain strings through ECAdjuster and
    /// ForwardedAdjuster.
    /// </summary>
    internal static readonly XMLTag ATTR_EC = XMLTagStrings.GetTag("ecAdj");
    internal static readonly XMLTag ATTR_EST = XMLTagStrings.GetTag("estLoss");
    internal static readonly XMLTag ATTR_FLOOD = XMLTagStrings.GetTag("flood");
    internal static readonly XMLTag ATTR_FWD = XMLTagStrings.GetTag("fwdAdj");
    /// <summary>
    /// ATTR_LOC backs the free-text PropertyLocation attribute, which sits alongside the structured
    /// PropertyAddress child.
    /// </summary>
    internal static readonly XMLTag ATTR_LOC = XMLTagStrings.GetTag("propLoc");
    internal static readonly XMLTag ATTR_MUD = XMLTagStrings.GetTag("mudslide");
    internal static readonly XMLTag ATTR_PROB = XMLTagStrings.GetTag("probLoss");
    internal static readonly XMLTag ATTR_REM = XMLTagStrings.GetTag("remarks");
    internal static readonly XMLTag ATTR_SERIAL = XMLTagStrings.GetTag("catSerial");
    internal static readonly XMLTag ATTR_ZONE = XMLTagStrings.GetTag("catZone");
    internal static readonly XMLTag ATTR_EST_FLOOD = XMLTagStrings.GetTag("estFloodLoss");
    internal static readonly XMLTag ATTR_LOSS_PAYEE = XMLTagStrings.GetTag("lossPayeeAddr");
    /// <summary>
    /// Cached child wrappers. Each stays null until its property getter first runs, and
    /// DestroySubElements resets it to null.
    /// </summary>
    private NOLBuildingDoc _buildingDoc;
    private NOLContentsDoc _contentsDoc;
    private NOLOtherInsDoc _otherInsDoc;
    private AddressDoc _propertyAddress;

    /// <summary>Initializes a new instance of the <see cref="NoticeOfLossDoc"/> class.</summary>
    public NoticeOfLossDoc() : base(TAG_NAME)
    {
      // Does nothing.
    }

    /// <summary>Initializes a new instance of the <see cref="NoticeOfLossDoc"/> class.</summary>
    /// <param name="peer">The peer document.</param>
    public NoticeOfLossDoc([NotNull] NoticeOfLossDoc peer) : base(peer)
    {
      // Does nothing.
    }

    /// <summary>Initializes a new instance of the <see cref="NoticeOfLossDoc"/> class.</summary>
    /// <param name="parent">The parent document.</param>
    public NoticeOfLossDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
    {
      // Does nothing.
    }

    /// <summary>Clears all sub-elements.</summary>
    protected override void DestroySubElements()
    {
      // With the caches cleared, the next read of Building, Contents, OtherInsurance or
      // PropertyAddress builds a new wrapper through its getter instead of returning the previous
      // instance.
      _buildingDoc = null;
      _contentsDoc = null;
      _otherInsDoc = null;
      _propertyAddress = null;
    }

    /// <summary>Gets or sets the building info.</summary>
    [NotNull]
    public NOLBuildingDoc Building
    {
      // The schema metadata marks this section as exactly one child element, unlike
      // PropertyAddress, which is marked ZeroToOne.
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        // The first read creates the child with this document as parent and passes the building
        // tag explicitly; later reads return the cached instance.
        if (_buildingDoc == null)
          _buildingDoc = new NOLBuildingDoc(this, NOLBuildingDoc.TAG_NAME);
        return _buildingDoc;
      }
      set
      {
        // The setter goes through the getter so the child exists first, then calls Assign on it.
        // _buildingDoc itself is never reassigned here, so references fetched earlier still point
        // at the live child.
        Building.Assign(value);
      }
    }

    /// <summary>Gets or sets the CAT serial no.</summary>
    [NotNull]
    public string CatSerialNo
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_SERIAL); }
      set { Write(ATTR_SERIAL, value); }
    }

    /// <summary>Gets or sets the CAT zone.</summary>
    [NotNull]
    public string CatZone
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_ZONE); }
      set { Write(ATTR_ZONE, value); }
    }

    /// <summary>Gets or sets the contents info.</summary>
    [NotNull]
    public NOLContentsDoc Contents
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        // This follows the same lazy pattern as Building, except that only the parent is passed to
        // the constructor and no tag is given here.
        if (_contentsDoc == null)
          _contentsDoc = new NOLContentsDoc(this);
        return _contentsDoc;
      }
      set
      {
        // As with Building, the cached child is updated through Assign rather than swapped for the
        // passed-in object.
        Contents.Assign(value);
      }
    }

    /// <summary>Gets or sets the copy1.</summary>
    public string Copy1
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_COPY1); }
      set { Write(ATTR_COPY1, value); }
    }

    /// <summary>Gets or sets the copy2.</summary>
    public string Copy2
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_COPY2); }
      set { Write(ATTR_COPY2, value); }
    }

    /// <summary>Gets or sets the copy3.</summary>
    public string Copy3
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_COPY3); }
      set { Write(ATTR_COPY3, value); }
    }

    /// <summary>Gets or sets the EC adjuster.</summary>
    public string ECAdjuster
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_EC); }
      set { Write(ATTR_EC, value); }
    }

    /// <summary>Gets or sets the estimated loss.</summary>
    public double EstimatedLoss
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_EST); }
      set { Write(ATTR_EST, value); }
    }

    /// <summary>Gets or sets a value indicating whether this instance is flood.</summary>
    public bool Flood
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_FLOOD); }
      set { Write(ATTR_FLOOD, value); }
    }

    /// <summary>Gets or sets the forwarded adjuster.</summary>
    public string ForwardedAdjuster
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_FWD); }
      set { Write(ATTR_FWD, value); }
    }

    /// <summary>Gets or sets the estimated flood loss.</summary>
    public double EstimatedFloodLoss
    {
      // The estimated flood loss is stored under its own attribute. EstimatedLoss and
      // EstimatedFloodLoss are independent here, and neither is computed from the other.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_EST_FLOOD); }
      set { Write(ATTR_EST_FLOOD, value); }
    }

    /// <summary>Gets or sets the loss payee address.</summary>
    public string LossPayeeAddress
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_LOSS_PAYEE); }
      set { Write(ATTR_LOSS_PAYEE, value); }
    }

    /// <summary>Gets the property address (the ADDRESS child), which replaces PropertyLocation.</summary>
    [NotNull]
    public AddressDoc PropertyAddress
    {
      // This property has only a getter, and the ?? initializer creates the address on first read.
      // Callers therefore change the returned AddressDoc in place instead of replacing it.
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
      get { return _propertyAddress ?? (_propertyAddress = new AddressDoc(this)); }
    }

    /// <summary>
    /// The interface view returns the same AddressDoc typed as IAddressDoc, so reading it here also
    /// triggers the lazy creation.
    /// </summary>
    Jalterel.Core.Project.Contact.IAddressDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.PropertyAddress { get { return PropertyAddress; } }

    // The notice-of-loss contacts and adjusters (NOLContactsDoc, NOLAdjusterDoc) are written against
    // Core.Sys.XactDocs' XactDocMultiple and stay out of this build (see the project file).
    Jalterel.Core.Project.ClaimDoc.INOLContactsDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.Contacts { get { throw new System.NotSupportedException("NOLContactsDoc is not built"); } }
    Jalterel.Core.Project.ClaimDoc.INOLAdjusterDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.ECAdjusterDoc { get { throw new System.NotSupportedException("NOLAdjusterDoc is not built"); } }
    Jalterel.Core.Project.ClaimDoc.INOLAdjusterDoc Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc.ForwardedAdjusterDoc { get { throw new System.NotSupportedException("NOLAdjusterDoc is not built"); } }

    /// <summary>Gets or sets the mortgagee address.</summary>
    public string MortgageeAddress
    {
      // This value is stored under ATTR_ADDR, so changing that constant's tag moves where the
      // mortgagee address is read and written.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_ADDR); }
      set { Write(ATTR_ADDR, value); }
    }

    /// <summary>Gets or sets a value indicating whether this instance is mudslide.</summary>
    public bool Mudslide
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_MUD); }
      set { Write(ATTR_MUD, value); }
    }

    /// <summary>Gets or sets the other insurance info.</summary>
    [NotNull]
    public NOLOtherInsDoc OtherInsurance
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        // This uses the same lazy creation as Contents: only the parent is passed, and the
        // instance is cached until DestroySubElements clears it.
        if (_otherInsDoc == null)
          _otherInsDoc = new NOLOtherInsDoc(this);
        return _otherInsDoc;
      }
      set
      {
        // The existing cached child receives the value through Assign; the field is not replaced,
        // so the same instance stays attached to this document.
        OtherInsurance.Assign(value);
      }
    }

    /// <summary>Gets or sets the probable loss.</summary>
    public double ProbableLoss
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_PROB); }
      set { Write(ATTR_PROB, value); }
    }

    /// <summary>Gets or sets the property location.</summary>
    public string PropertyLocation
    {
      // This is a plain string attribute, kept separate from the structured PropertyAddress child;
      // setting one does not update the other.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_LOC); }
      set { Write(ATTR_LOC, value); }
    }

    /// <summary>Gets or sets the remarks.</summary>
    [NotNull]
    public string Remarks
    {
      // Remarks uses ReadEditorText and WriteEditorText and is declared as an Element in the
      // schema metadata. Every other string property here is an Attribute read with ReadString.
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
      get { return ReadEditorText(ATTR_REM); }
      set { WriteEditorText(ATTR_REM, value); }
    }

    /// <summary>Gets or sets the report date.</summary>
    [NotNull]
    public XWDateTime ReportDate
    {
      // The date is held as XWDateTime through ReadDate and WriteDate; the explicit interface
      // member above converts it to and from System.DateTime.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDate(ATTR_DATE); }
      set { WriteDate(ATTR_DATE, value); }
    }

    /// <summary>
    /// This always returns TAG_NAME, the same tag the default and parent constructors pass to the
    /// base class, so the element name cannot vary per instance.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }
  }
}
