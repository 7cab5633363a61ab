/*
 * Exposes the fields of a preliminaryReport element as typed properties, each mapped to its own
 * static tag. Getters read through ReadString or ReadDouble according to the property type. Every
 * setter passes its value to WriteEmptyIsSig under the same tag, so each property reads back the
 * slot it writes. Every getter carries a SchemaMethod attribute marking it a required element that
 * needs review, and its TypeOfData matches the property's C# type. No setter touches another
 * field, so properties can be set in any order.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  public class PreliminaryReportDoc : XactDoc
  {
    /// <summary>
    /// TagName is passed to the base constructors and also returned by EleTag, so the two must stay
    /// the same tag.
    /// </summary>
    private static readonly XMLTag TagName = XMLTagStrings.GetTag("preliminaryReport");
    /// <summary>
    /// Each Attr tag below is the key for exactly one property, and a tag shared by two properties
    /// would make them overwrite each other.
    /// </summary>
    private static readonly XMLTag AttrPreliminaryreportdate = XMLTagStrings.GetTag("preliminaryReportDate");
    private static readonly XMLTag AttrAdjustingfilenumber = XMLTagStrings.GetTag("adjustingFileNumber");
    /// <summary>
    /// AdvanceRequested is kept as a string while the two advance amounts that follow are doubles,
    /// and nothing here ties or checks one against the others.
    /// </summary>
    private static readonly XMLTag AttrAdvancerequested = XMLTagStrings.GetTag("advanceRequested");
    private static readonly XMLTag AttrBuildingadvance = XMLTagStrings.GetTag("buildingAdvance");
    private static readonly XMLTag AttrContentsadvance = XMLTagStrings.GetTag("contentsAdvance");
    /// <summary>
    /// Building and contents each get their own reserve, coverage and deductible tags; they are
    /// stored separately and no total or difference is computed here.
    /// </summary>
    private static readonly XMLTag AttrBuildingreserve = XMLTagStrings.GetTag("buildingReserve");
    private static readonly XMLTag AttrBuildingcoverage = XMLTagStrings.GetTag("buildingCoverage");
    private static readonly XMLTag AttrBuildingdeductible = XMLTagStrings.GetTag("buildingDeductible");
    private static readonly XMLTag AttrContentsreserve = XMLTagStrings.GetTag("contentsReserve");
    private static readonly XMLTag AttrContentscoverage = XMLTagStrings.GetTag("contentsCoverage");
    private static readonly XMLTag AttrContentsdeductible = XMLTagStrings.GetTag("contentsDeductible");
    /// <summary>
    /// From firmDate through lossDate the dates are kept as strings, so this class does no parsing,
    /// format check or range check on them.
    /// </summary>
    private static readonly XMLTag AttrFirmdate = XMLTagStrings.GetTag("firmDate");
    private static readonly XMLTag AttrInsuredname = XMLTagStrings.GetTag("insuredName");
    private static readonly XMLTag AttrOccupancy = XMLTagStrings.GetTag("occupancy");
    private static readonly XMLTag AttrPolicystartdate = XMLTagStrings.GetTag("policyStartDate");
    private static readonly XMLTag AttrPolicyexpiredate = XMLTagStrings.GetTag("policyExpireDate");
    private static readonly XMLTag AttrLossdate = XMLTagStrings.GetTag("lossDate");
    /// <summary>
    /// The four property address parts are separate tags, and nothing joins them into one address.
    /// </summary>
    private static readonly XMLTag AttrPropertyaddress = XMLTagStrings.GetTag("propertyAddress");
    private static readonly XMLTag AttrPropertycity = XMLTagStrings.GetTag("propertyCity");
    private static readonly XMLTag AttrPropertystate = XMLTagStrings.GetTag("propertyState");
    private static readonly XMLTag AttrPropertypostalcode = XMLTagStrings.GetTag("propertyPostalCode");

    /// <summary>
    /// Builds the element standalone under TagName.
    /// </summary>
    public PreliminaryReportDoc()
      : base(TagName)
    { }
    
    public PreliminaryReportDoc(FinalReportDoc peer)
      : base(peer)
    { }

    /// <summary>
    /// Builds the element under the given parent with the same TagName that EleTag reports.
    /// </summary>
    public PreliminaryReportDoc(XactDoc parent)
      : base(parent, TagName)
    { }

    protected override XMLTag EleTag { get { return TagName; } }

    /// <summary>
    /// Typed overload that only hands the peer to base.Assign, which does the copying.
    /// </summary>
    public void Assign(PreliminaryReportDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// The getter returns ReadString of its own tag. The setter passes the value unchanged to
    /// WriteEmptyIsSig, so an empty string reaches the writer rather than being dropped here.
    /// </summary>
    public string PreliminaryReportDate
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPreliminaryreportdate); }
      set { WriteEmptyIsSig(AttrPreliminaryreportdate, value); }
    }

    /// <summary>
    /// Stored and returned as a plain string, so any format or leading zeros in the file number are
    /// kept as given.
    /// </summary>
    public string AdjustingFileNumber
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrAdjustingfilenumber); }
      set { WriteEmptyIsSig(AttrAdjustingfilenumber, value); }
    }

    public string AdvanceRequested
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrAdvancerequested); }
      set { WriteEmptyIsSig(AttrAdvancerequested, value); }
    }

    /// <summary>
    /// The getter reads through ReadDouble, and the setter hands the double to the same
    /// WriteEmptyIsSig used for strings. For example, 2500.0 written here is read back from the
    /// buildingAdvance tag.
    /// </summary>
    public double BuildingAdvance
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrBuildingadvance); }
      set { WriteEmptyIsSig(AttrBuildingadvance, value); }
    }

    public double ContentsAdvance
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrContentsadvance); }
      set { WriteEmptyIsSig(AttrContentsadvance, value); }
    }

    /// <summary>
    /// Reserve, coverage and deductible are never compared, so a deductible larger than its
    /// coverage is accepted as set.
    /// </summary>
    public double BuildingReserve
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrBuildingreserve); }
      set { WriteEmptyIsSig(AttrBuildingreserve, value); }
    }

    public double BuildingCoverage
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrBuildingcoverage); }
      set { WriteEmptyIsSig(AttrBuildingcoverage, value); }
    }

    public double BuildingDeductible
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrBuildingdeductible); }
      set { WriteEmptyIsSig(AttrBuildingdeductible, value); }
    }

    public double ContentsReserve
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrContentsreserve); }
      set { WriteEmptyIsSig(AttrContentsreserve, value); }
    }

    /// <summary>
    /// The contents amounts use their own tags, so changing a building amount never alters a
    /// contents amount.
    /// </summary>
    public double ContentsCoverage
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrContentscoverage); }
      set { WriteEmptyIsSig(AttrContentscoverage, value); }
    }

    public double ContentsDeductible
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(AttrContentsdeductible); }
      set { WriteEmptyIsSig(AttrContentsdeductible, value); }
    }

    /// <summary>
    /// FirmDate is a string like the other dates, with no check against PreliminaryReportDate.
    /// </summary>
    public string FirmDate
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrFirmdate); }
      set { WriteEmptyIsSig(AttrFirmdate, value); }
    }

    /// <summary>
    /// InsuredName and Occupancy are passed through unchanged, with no trimming or case change.
    /// </summary>
    public string InsuredName
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrInsuredname); }
      set { WriteEmptyIsSig(AttrInsuredname, value); }
    }

    public string Occupancy
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrOccupancy); }
      set { WriteEmptyIsSig(AttrOccupancy, value); }
    }

    /// <summary>
    /// PolicyStartDate is not compared with PolicyExpireDate, so an end date before the start date
    /// is stored as given.
    /// </summary>
    public string PolicyStartDate
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPolicystartdate); }
      set { WriteEmptyIsSig(AttrPolicystartdate, value); }
    }

    /// <summary>
    /// Like the other dates, the getter reads the stored string,
    /// and the setter stores the string as given.
    /// </summary>
    public string PolicyExpireDate
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPolicyexpiredate); }
      set { WriteEmptyIsSig(AttrPolicyexpiredate, value); }
    }

    /// <summary>
    /// LossDate is not checked against the policy dates, so a loss outside the policy period is
    /// kept as set.
    /// </summary>
    public string LossDate
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrLossdate); }
      set { WriteEmptyIsSig(AttrLossdate, value); }
    }

    /// <summary>
    /// Each address part reads and writes only its own tag, so partial addresses are possible.
    /// </summary>
    public string PropertyAddress
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPropertyaddress); }
      set { WriteEmptyIsSig(AttrPropertyaddress, value); }
    }

    public string PropertyCity
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPropertycity); }
      set { WriteEmptyIsSig(AttrPropertycity, value); }
    }

    public string PropertyState
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPropertystate); }
      set { WriteEmptyIsSig(AttrPropertystate, value); }
    }

    /// <summary>
    /// As a string, a postal code such as "01234" keeps its leading zero, which a numeric type
    /// would drop.
    /// </summary>
    public string PropertyPostalCode
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrPropertypostalcode); }
      set { WriteEmptyIsSig(AttrPropertypostalcode, value); }
    }
  }
}
