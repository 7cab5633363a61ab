using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
  /// <summary>The Prelim Dmg Assessment heading module, holding repair costs and values from earlier claims.</summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class PrelimDmgAssessmentDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPrelimDmgAssessmentDoc
  {
    /// <summary>
    /// Element name under which this module is stored; EleTag returns it.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRELIM_DMG_ASSESSMENT");
    internal static readonly XMLTag ATTR_FICO = XMLTagStrings.GetTag("fico");
    /// <summary>
    /// The first claim keeps only a repair cost; the second and third claims also carry insured,
    /// street, city-state-zip, policy number, replacement cost value and ACV.
    /// </summary>
    internal static readonly XMLTag ATTR_1ST_REPAIR_COST = XMLTagStrings.GetTag("repairCost1");
    internal static readonly XMLTag ATTR_2ND_INSURED = XMLTagStrings.GetTag("insured2");
    internal static readonly XMLTag ATTR_2ND_STREET = XMLTagStrings.GetTag("street2");
    internal static readonly XMLTag ATTR_2ND_CITY_ST_ZIP = XMLTagStrings.GetTag("cityStZip2");
    internal static readonly XMLTag ATTR_2ND_POLICY_NO = XMLTagStrings.GetTag("policyNo2");
    internal static readonly XMLTag ATTR_2ND_REPAIR_COST = XMLTagStrings.GetTag("repairCost2");
    internal static readonly XMLTag ATTR_2ND_RCV = XMLTagStrings.GetTag("rcv2");
    internal static readonly XMLTag ATTR_2ND_ACV = XMLTagStrings.GetTag("acv2");
    internal static readonly XMLTag ATTR_3RD_INSURED = XMLTagStrings.GetTag("insured3");
    internal static readonly XMLTag ATTR_3RD_STREET = XMLTagStrings.GetTag("street3");
    internal static readonly XMLTag ATTR_3RD_CITY_ST_ZIP = XMLTagStrings.GetTag("cityStZip3");
    internal static readonly XMLTag ATTR_3RD_POLICY_NO = XMLTagStrings.GetTag("policyNo3");
    internal static readonly XMLTag ATTR_3RD_REPAIR_COST = XMLTagStrings.GetTag("repairCost3");
    internal static readonly XMLTag ATTR_3RD_RCV = XMLTagStrings.GetTag("rcv3");
    internal static readonly XMLTag ATTR_3RD_ACV = XMLTagStrings.GetTag("acv3");

    /// <summary>Initializes a new instance of the <see cref="PrelimDmgAssessmentDoc"/> class.</summary>
    public PrelimDmgAssessmentDoc()
      : base(TAG_NAME)
    {
    }

    /// <summary>Initializes a new instance of the <see cref="PrelimDmgAssessmentDoc"/> class.</summary>
    /// <param name="peer">The peer document.</param>
    public PrelimDmgAssessmentDoc(PrelimDmgAssessmentDoc peer)
      : base(peer)
    {
    }

    /// <summary>Initializes a new instance of the <see cref="PrelimDmgAssessmentDoc"/> class.</summary>
    /// <param name="parent">The parent document.</param>
    public PrelimDmgAssessmentDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    /// <summary>Gets or sets the FICO number</summary>
    public string FICONumber
    {
      // Kept as a string attribute rather than a number, so the value is stored as text exactly as
      // written.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_FICO); }
      set { Write(ATTR_FICO, value); }
    }

    /// <summary>Gets or sets the repair cost from the first claim</summary>
    public double RepairCost1st
    {
      // Currency amount read through ReadDouble and written as an optional attribute, like every
      // other amount in this module.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_1ST_REPAIR_COST); }
      set { Write(ATTR_1ST_REPAIR_COST, value); }
    }

    /// <summary>Gets or sets the insured on the second claim</summary>
    public string Insured2nd
    {
      // The second-claim fields are separate attributes with a trailing 2 in their names; nothing
      // here ties them together or checks that they are filled in as a set.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_2ND_INSURED); }
      set { Write(ATTR_2ND_INSURED, value); }
    }

    /// <summary>Gets or sets the street on the second claim</summary>
    public string Street2nd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_2ND_STREET); }
      set { Write(ATTR_2ND_STREET, value); }
    }

    /// <summary>Gets or sets the city, state, and zip on the second claim</summary>
    public string CityStZip2nd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_2ND_CITY_ST_ZIP); }
      set { Write(ATTR_2ND_CITY_ST_ZIP, value); }
    }

    /// <summary>Gets or sets the policy no on the second claim</summary>
    public string PolicyNo2nd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_2ND_POLICY_NO); }
      set { Write(ATTR_2ND_POLICY_NO, value); }
    }

    /// <summary>Gets or sets the repair cost on the second claim</summary>
    public double RepairCost2nd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_2ND_REPAIR_COST); }
      set { Write(ATTR_2ND_REPAIR_COST, value); }
    }

    /// <summary>Gets or sets the replacement cost value on the second claim</summary>
    public double RCV2nd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_2ND_RCV); }
      set { Write(ATTR_2ND_RCV, value); }
    }

    /// <summary>Gets or sets the ACV on the second claim</summary>
    public double ACV2nd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_2ND_ACV); }
      set { Write(ATTR_2ND_ACV, value); }
    }

    /// <summary>Gets or sets the insured on the third claim</summary>
    public string Insured3rd
    {
      // The third-claim fields repeat the second-claim layout with a trailing 3 in their names, so
      // a field added to one claim needs a matching tag and property for the other.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_3RD_INSURED); }
      set { Write(ATTR_3RD_INSURED, value); }
    }

    /// <summary>Gets or sets the street on the third claim</summary>
    public string Street3rd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_3RD_STREET); }
      set { Write(ATTR_3RD_STREET, value); }
    }

    /// <summary>Gets or sets the city, state, and zip on the third claim</summary>
    public string CityStZip3rd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_3RD_CITY_ST_ZIP); }
      set { Write(ATTR_3RD_CITY_ST_ZIP, value); }
    }

    /// <summary>Gets or sets the policy no on the third claim</summary>
    public string PolicyNo3rd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_3RD_POLICY_NO); }
      set { Write(ATTR_3RD_POLICY_NO, value); }
    }

    /// <summary>Gets or sets the repair cost on the third claim</summary>
    public double RepairCost3rd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_3RD_REPAIR_COST); }
      set { Write(ATTR_3RD_REPAIR_COST, value); }
    }

    /// <summary>Gets or sets the replacement cost value on the third claim</summary>
    public double RCV3rd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_3RD_RCV); }
      set { Write(ATTR_3RD_RCV, value); }
    }

    /// <summary>Gets or sets the ACV on the third claim</summary>
    public double ACV3rd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_3RD_ACV); }
      set { Write(ATTR_3RD_ACV, value); }
    }

    /// <summary>
    /// Fixed to TAG_NAME for every instance of this class.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }
  }
}
