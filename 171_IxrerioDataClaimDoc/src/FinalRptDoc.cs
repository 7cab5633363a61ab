/*
 * Models the FINAL_RPT element of a claim document: scalar report fields are attributes on that
 * element, while ten sub-sections are child documents built on first access and cached in private
 * fields. Child setters copy the incoming document into the cached child through Assign instead of
 * replacing it, and DestroySubElements drops the caches so later getters rebuild them. Two
 * enumerated attributes are stored as strings and mapped to enum values through lazily built
 * EnumDbUIList tables. The explicit interface members expose everything under the
 * Jalterel.Core.Project types, converting dates and casting enums on the way, and Convert24iTo25
 * is a static helper that turns French stored values into English ones.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class FinalRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IFinalRptDoc
  {
    /// <summary>
    /// Explicit interface implementations forward to the public members below, so a caller holding
    /// the interface reaches the same cached child documents and attributes as one holding the
    /// class.
    /// </summary>
    Jalterel.Core.Project.ClaimDoc.IAlterationsDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.Alterations { get { return Alterations; } }
    Jalterel.Core.Project.ClaimDoc.ICovValueDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.BldgMain { get { return BldgMain; } }
    Jalterel.Core.Project.ClaimDoc.ICovValueDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.BldgUnit { get { return BldgUnit; } }
    Jalterel.Core.Project.ClaimDoc.ICovValueDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.CntsMain { get { return CntsMain; } }
    Jalterel.Core.Project.ClaimDoc.ICovValueDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.CntsUnit { get { return CntsUnit; } }
    /// <summary>
    /// Interface dates are plain System.DateTime: reads unwrap XWDateTime.DateTime and writes wrap
    /// the value with SaveFormat.Date, the same pattern used for InsuredAtPremiseDate and
    /// ReportDate.
    /// </summary>
    System.DateTime Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.DateConstructed { get { return DateConstructed.DateTime; } set { DateConstructed = new XWDateTime(value, SaveFormat.Date); } }
    Jalterel.Core.Project.ClaimDoc.IDocumentsDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.Documents { get { return Documents; } }
    Jalterel.Core.Project.ClaimDoc.IExcludedDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.Excluded { get { return Excluded; } }
    System.DateTime Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.InsuredAtPremiseDate { get { return InsuredAtPremiseDate.DateTime; } set { InsuredAtPremiseDate = new XWDateTime(value, SaveFormat.Date); } }
    Jalterel.Core.Project.ClaimDoc.IOldCertificationDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.OldCertification { get { return OldCertification; } }
    Jalterel.Core.Project.ClaimDoc.IOtherInsuranceDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.OtherInsurance { get { return OtherInsurance; } }
    Jalterel.Core.Project.ClaimDoc.ILossesDoc Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.PriorLosses { get { return PriorLosses; } }
    /// <summary>
    /// Casts between the interface enum and the local YesNoNaEnum; C# enum casts go by underlying
    /// number, so the two enums must keep matching numeric values or a value will map to the wrong
    /// member without any error.
    /// </summary>
    Jalterel.Core.Project.YesNoNaEnum Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.QualifiesForRC { get { return (Jalterel.Core.Project.YesNoNaEnum)QualifiesForRC; } set { QualifiesForRC = (YesNoNaEnum)value; } }
    System.DateTime Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }
    /// <summary>
    /// The same numeric-cast rule applies between the interface DurationEnum and the local
    /// DurationEnum.
    /// </summary>
    Jalterel.Core.Project.DurationEnum Jalterel.Core.Project.ClaimDoc.IFinalRptDoc.Uninhabitable { get { return (Jalterel.Core.Project.DurationEnum)Uninhabitable; } set { Uninhabitable = (DurationEnum)value; } }

    /// <summary>
    /// Element name of this document; EleTag returns it for every instance, whichever constructor
    /// built it.
    /// </summary>
    internal static readonly XMLTag TAG_NAME        = XMLTagStrings.GetTag("FINAL_RPT");
    /// <summary>
    /// Element names for the four CovValueDoc children; each child is created with one of these,
    /// which is the only thing distinguishing the four otherwise identical coverage sections.
    /// </summary>
    internal static readonly XMLTag TAG_BLDG_MAIN   = XMLTagStrings.GetTag("BLDG_MAIN");
    internal static readonly XMLTag TAG_BLDG_UNIT   = XMLTagStrings.GetTag("BLDG_UNIT");
    internal static readonly XMLTag TAG_CNTS_MAIN   = XMLTagStrings.GetTag("CNTS_MAIN");
    internal static readonly XMLTag TAG_CNTS_UNIT     = XMLTagStrings.GetTag("CNTS_UNIT");

    /// <summary>
    /// Attribute names on the FINAL_RPT element itself; rcv here is a separate attribute from the
    /// rcv on each CovValueDoc child, though the tag string is the same.
    /// </summary>
    internal static readonly XMLTag ATTR_CAUSE      = XMLTagStrings.GetTag("cause");
    internal static readonly XMLTag ATTR_CLAIM      = XMLTagStrings.GetTag("claim");
    internal static readonly XMLTag ATTR_CONST      = XMLTagStrings.GetTag("dateConstructed");
    internal static readonly XMLTag ATTR_DATE       = XMLTagStrings.GetTag("date");
    internal static readonly XMLTag ATTR_HABIT      = XMLTagStrings.GetTag("uninhabitable");
    internal static readonly XMLTag ATTR_QUAL       = XMLTagStrings.GetTag("qualifies");
    internal static readonly XMLTag ATTR_RC         = XMLTagStrings.GetTag("rc");
    internal static readonly XMLTag ATTR_RCV        = XMLTagStrings.GetTag("rcv");
    internal static readonly XMLTag ATTR_DATE_INSURED_AT_PREMISE = XMLTagStrings.GetTag("dateInsuredAtPremise");

    /// <summary>
    /// Lookup tables for the two enum attributes, built on first use and not cleared by
    /// DestroySubElements, since they hold fixed entries rather than document data.
    /// </summary>
    private EnumDbUIList<DurationEnum> _durationList;
    private EnumDbUIList<YesNoNaEnum>  _yesNoNaList;
    /// <summary>
    /// Cached child wrappers, each null until its getter first runs; DestroySubElements resets all
    /// ten to null.
    /// </summary>
    private AlterationsDoc       _alterationsDoc;
    private CovValueDoc        _bldgMainDoc;
    private CovValueDoc        _bldgUnitDoc;
    private OldCertificationDoc  _oldCertificationDoc;
    private CovValueDoc        _cntsMainDoc;
    private CovValueDoc        _cntsUnitDoc;
    private DocumentsDoc       _documentsDoc;
    private ExcludedDoc        _excludedDoc;
    private LossesDoc          _lossesDoc;
    private OtherInsuranceDoc  _otherInsDoc;
    //====================================================
    public FinalRptDoc()
      : base(TAG_NAME)
    {
    }
    //----------------------------------------------------
    public FinalRptDoc([NotNull] FinalRptDoc peer)
      : base(peer)
    {
    }
    //----------------------------------------------------
    public FinalRptDoc([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }
    //----------------------------------------------------
    protected override void DestroySubElements()
    {
      // Resets every cached child so the next getter call constructs a fresh wrapper with this
      // document as parent; the two enum tables are left untouched.
      _alterationsDoc = null;
      _bldgMainDoc = null;
      _bldgUnitDoc = null;
      _oldCertificationDoc = null;
      _cntsMainDoc = null;
      _cntsUnitDoc = null;
      _documentsDoc = null;
      _excludedDoc = null;
      _lossesDoc = null;
      _otherInsDoc = null;
    }
    //====================================================
    public EnumDbUIList<DurationEnum> DurationList
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        // Built once per instance; the first constructor argument, DurationEnum.Unknown, is not
        // among the five entries that follow.
        if (_durationList == null)
        {
          // Each entry pairs an enum value with an English string and a resource string. These
          // English strings are the same texts Convert24iTo25 produces, so a stored "3-7 jours"
          // converted there becomes "3-7 days", the text this table holds for ThreeToSevenDays.
          _durationList = new EnumDbUIList<DurationEnum>
            (DurationEnum.Unknown
            , new EnumDbUI<DurationEnum>(DurationEnum.ZeroToTwoDays, "0-2 days", RS.CLMDOC_0_2_DAY)
            , new EnumDbUI<DurationEnum>(DurationEnum.ThreeToSevenDays, "3-7 days", RS.CLMDOC_3_7_DAY)
            , new EnumDbUI<DurationEnum>(DurationEnum.TwoToFourWeeks, "2-4 weeks", RS.CLMDOC_2_4_WK)
            , new EnumDbUI<DurationEnum>(DurationEnum.OneToTwoMonths, "1-2 months", RS.CLMDOC_1_2_MO)
            , new EnumDbUI<DurationEnum>(DurationEnum.MoreThanTwoMonths, "More than two months", RS.CLMDOC_MORE_2_MO)
            );
        }
        return _durationList;
      }
    }
    //----------------------------------------------------
    public EnumDbUIList<YesNoNaEnum> YesNoNaList
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        if (_yesNoNaList == null)
        {
          // Unlike the duration table, the first argument here, No, is also one of the entries.
          _yesNoNaList = new EnumDbUIList<YesNoNaEnum>
            (YesNoNaEnum.No
            , new EnumDbUI<YesNoNaEnum>(YesNoNaEnum.Yes, "Yes", RS.CLMDOC_Y)
            , new EnumDbUI<YesNoNaEnum>(YesNoNaEnum.No, "No", RS.CLMDOC_N)
            , new EnumDbUI<YesNoNaEnum>(YesNoNaEnum.NA, "Not applicable", RS.CLMDOC_NA)
            );
        }
        return _yesNoNaList;
      }
    }
    //----------------------------------------------------
    [NotNull]
    public AlterationsDoc Alterations
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        // Created on first read with this document as parent, so the getter never returns null, as
        // the NotNull annotation states.
        if (_alterationsDoc == null)
        {
          _alterationsDoc = new AlterationsDoc(this);
        }
        return _alterationsDoc;
      }
      set
      {
        // Copies value into the existing child via Assign rather than swapping the reference, so
        // the cached wrapper stays the same object; reading Alterations first also creates the
        // child if it did not exist yet. The other child setters follow the same pattern.
        Alterations.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public CovValueDoc BldgMain
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_bldgMainDoc == null)
        {
          // Passing TAG_BLDG_MAIN makes this CovValueDoc use the BLDG_MAIN element; the other
          // three coverage getters differ only in the tag they pass.
          _bldgMainDoc = new CovValueDoc(this, TAG_BLDG_MAIN);
        }
        return _bldgMainDoc;
      }
      set
      {
        BldgMain.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public CovValueDoc BldgUnit
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_bldgUnitDoc == null)
        {
          _bldgUnitDoc = new CovValueDoc(this, TAG_BLDG_UNIT);
        }
        return _bldgUnitDoc;
      }
      set
      {
        BldgUnit.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public string Cause
    {
      // Cause is a plain string attribute, not an enum, so it goes through no lookup table.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(ATTR_CAUSE); }
      set { Write(ATTR_CAUSE, value); }
    }
    //----------------------------------------------------
    [NotNull]
    public OldCertificationDoc OldCertification
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_oldCertificationDoc == null)
        {
          _oldCertificationDoc = new OldCertificationDoc(this);
        }
        return _oldCertificationDoc;
      }
      set
      {
        OldCertification.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public CovValueDoc CntsMain
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_cntsMainDoc == null)
        {
          _cntsMainDoc = new CovValueDoc(this, TAG_CNTS_MAIN);
        }
        return _cntsMainDoc;
      }
      set
      {
        CntsMain.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public CovValueDoc CntsUnit
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_cntsUnitDoc == null)
        {
          _cntsUnitDoc = new CovValueDoc(this, TAG_CNTS_UNIT);
        }
        return _cntsUnitDoc;
      }
      set
      {
        CntsUnit.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public XWDateTime DateConstructed
    {
      // Dates go through ReadDate and WriteDate rather than the string helpers, so XWDateTime
      // handles the conversion in both directions.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDate(ATTR_CONST); }
      set { WriteDate(ATTR_CONST, value); }
    }
    //----------------------------------------------------
    [NotNull]
    public DocumentsDoc Documents
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_documentsDoc == null)
        {
          _documentsDoc = new DocumentsDoc(this);
        }
        return _documentsDoc;
      }
      set
      {
        Documents.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public ExcludedDoc Excluded
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_excludedDoc == null)
        {
          _excludedDoc = new ExcludedDoc(this);
        }
        return _excludedDoc;
      }
      set
      {
        Excluded.Assign(value);
      }
    }
    //----------------------------------------------------
    public double MainBuildingRCV
    {
      // Stored in the FINAL_RPT attribute rcv, so it is independent of BldgMain.RCV even though
      // both use the name rcv.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_RCV); }
      set { Write(ATTR_RCV, value); }
    }
    //----------------------------------------------------
    [NotNull]
    public OtherInsuranceDoc OtherInsurance
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_otherInsDoc == null)
        {
          _otherInsDoc = new OtherInsuranceDoc(this);
        }
        return _otherInsDoc;
      }
      set
      {
        OtherInsurance.Assign(value);
      }
    }
    //----------------------------------------------------
    [NotNull]
    public LossesDoc PriorLosses
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_lossesDoc == null)
        {
          _lossesDoc = new LossesDoc(this);
        }
        return _lossesDoc;
      }
      set
      {
        PriorLosses.Assign(value);
      }
    }
    //----------------------------------------------------
    public YesNoNaEnum QualifiesForRC
    {
      // Stored as text: the getter passes the raw attribute string to YesNoNaList.GetEnumValue,
      // and the setter writes the string GetDbValue returns, so setting Yes writes the table's
      // stored text for Yes.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
      get { return YesNoNaList.GetEnumValue(ReadString(ATTR_QUAL)); }
      set{ Write(ATTR_QUAL, YesNoNaList.GetDbValue(value)); }
    }
    //----------------------------------------------------
    public double RCClaim
    {
      // RCClaim, MainBuildingRCV and TotalBuildingClaim are three different attributes (rc, rcv,
      // claim); none is computed from the others or from the coverage children.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_RC); }
      set { Write(ATTR_RC, value); }
    }
    //----------------------------------------------------
    [NotNull]
    public XWDateTime ReportDate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDate(ATTR_DATE); }
      set { WriteDate(ATTR_DATE, value); }
    }
    //----------------------------------------------------
    [NotNull]
    public XWDateTime InsuredAtPremiseDate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDate(ATTR_DATE_INSURED_AT_PREMISE); }
      set { WriteDate(ATTR_DATE_INSURED_AT_PREMISE, value); }
    }
    //----------------------------------------------------
    public double TotalBuildingClaim
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_CLAIM); }
      set { Write(ATTR_CLAIM, value); }
    }
    //----------------------------------------------------
    public DurationEnum Uninhabitable
    {
      // Follows the same string-to-enum pattern as QualifiesForRC but uses DurationList; how an
      // unrecognised stored string resolves is left entirely to GetEnumValue.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
      get { return DurationList.GetEnumValue(ReadString(ATTR_HABIT)); }
      set { Write(ATTR_HABIT, DurationList.GetDbValue(value)); }
    }
    //====================================================
    #region Convert ver 24i to ver 25
    
    private static SysSortedList<string, string> _24iTo25Conversions;
    /// <summary>
    /// The arguments come english then french, but the entry is stored french-to-english, so the
    /// map is keyed by the French text and yields the English one.
    /// </summary>
    private static void AddConversionEntry(string english, string french)
    {
      _24iTo25Conversions.Add(french, english);
    }
    /// <summary>
    /// Maps one stored value to its English form: if oldValue is a French key in the table, the
    /// English text is returned, otherwise oldValue comes back unchanged. For example "Oui" gives
    /// "Yes", "Yes" gives "Yes" because it is not a key, and "NFIP" maps to itself.
    /// </summary>
    internal static string Convert24iTo25(string oldValue)
    {
      // The table is static and filled only on the first call; every later call skips straight to
      // the lookup.
      if (_24iTo25Conversions == null)
      {
        _24iTo25Conversions = new SysSortedList<string, string>();

        // "Non" and "non" are added as separate entries mapping to "No" and "no", so the
        // capitalisation of the stored value carries over to the English value.
        AddConversionEntry("0-2 days", "0-2 jours");
        AddConversionEntry("1-2 months", "1-2 mois");
        AddConversionEntry("2-4 weeks", "2-4 semaines");
        AddConversionEntry("3-7 days", "3-7 jours");
        AddConversionEntry("3 or more", "3 ou plus");
        AddConversionEntry("Agent's Daily", "Quotidien de l'agent");
        AddConversionEntry("Alluvial fan overflow", "Débordement du cône alluvial");
        AddConversionEntry("basement", "sous-sol");
        AddConversionEntry("Breakaway walls", "murs de dérochage");
        AddConversionEntry("basement and first floor", "sous-sol et premier étage");
        AddConversionEntry("Finished", "Fini");
        AddConversionEntry("None", "Aucun");
        AddConversionEntry("Unfinished", "Pas fini");
        AddConversionEntry("Condo Assn", "Syndicat des copropriétaires");
        AddConversionEntry("Condo Unit", "Unité de condo");
        AddConversionEntry("CP - Cost Plus", "CP - Plus Coût");
        AddConversionEntry("Dwelling", "Habitation");
        AddConversionEntry("Emergency", "Urgence");
        AddConversionEntry("Erosion", "Érosion");
        AddConversionEntry("Fair", "Équitable");
        AddConversionEntry("first floor", "premier étage");
        AddConversionEntry("first floor and above", "premier étage et au-dessus");
        AddConversionEntry("FR - Flat Rate", "FR - Taux forfaitaire");
        AddConversionEntry("General Property", "Propriété générale");
        AddConversionEntry("Good", "Bon");
        AddConversionEntry("household", "Foyer");
        AddConversionEntry("Imprv.", "Améli.");
        AddConversionEntry("Improvement in progress", "Amélioration en cours");
        AddConversionEntry("Insured", "Assuré");
        AddConversionEntry("Insured but no claim made", "Assuré mais aucune réclamation de faite");
        AddConversionEntry("Insured's Policy", "Police de l's assuré");
        AddConversionEntry("LA - Limited Assignment", "LA -Affectation limitée");
        AddConversionEntry("Mobile Home", "Maison mobile");
        AddConversionEntry("More than two months", "Supérieur à  2 mois");
        AddConversionEntry("Mudflow", "Flot de boue");
        AddConversionEntry("2-4 Family", "2-4 Famille");
        AddConversionEntry("No", "Non");
        AddConversionEntry("Not applicable", "Non applicable");
        AddConversionEntry("New building", "Nouveau bâtiment");
        AddConversionEntry("NFIP", "NFIP");
        AddConversionEntry("no", "non");
        AddConversionEntry("Non-residential", "Non-Résidentiel");
        AddConversionEntry("other than household", "autre que foyer");
        AddConversionEntry("Not insured", "Pas assuré");
        AddConversionEntry("Other Residential", "Autre Résidentiel");
        AddConversionEntry("Owner", "Propriétaire");
        AddConversionEntry("Low velocity flow or ponding", "Faible vitesse du flot ou formation d'étangs");
        AddConversionEntry("Poor", "Pauvre");
        AddConversionEntry("Principal", "Principale");
        AddConversionEntry("Accumulation of rainfall or snowmelt", "Accumulation d'eaux pluviales ou de neiges fondues");
        AddConversionEntry("Recon.", "Recon.");
        AddConversionEntry("Regular", "Normal");
        AddConversionEntry("Repair", "Réparation");
        AddConversionEntry("Seasonal", "Saisonnier");
        AddConversionEntry("second floor and above", "deuxième étage et au-dessus");
        AddConversionEntry("Single Family", "Famille monoparentale");
        AddConversionEntry("State Government Owned", "Propriété de l'état");
        AddConversionEntry("Stream, river, or lake overflow", "Débordement de ruisseau, rivière ou lac");
        // The "&amp;" is part of the literal key, so only values still holding that escaped text
        // match; a plain "&" does not.
        AddConversionEntry("TE - Time &amp; Expense", "TE - Heure &amp; Dépense");
        AddConversionEntry("Tenant", "Locataire");
        AddConversionEntry("Tidal water overflow", "Débordement de la marée");
        AddConversionEntry("Unoccupied", "Inoccupé");
        AddConversionEntry("Very Good", "Très bon");
        AddConversionEntry("Velocity flow", "Vitesse du flot");
        AddConversionEntry("Wave action", "Action de la vague");
        AddConversionEntry("Yes", "Oui");
        AddConversionEntry("Yes, Indicate Cause of Loss.", "Oui, indiquer la cause de la perte.");
      }

      // Only a whole-value key match converts; a longer phrase that merely contains a French
      // entry, such as one with "Oui" inside it, is returned as is.
      if (_24iTo25Conversions.ContainsKey(oldValue)) 
        return _24iTo25Conversions[oldValue];
      else 
        return oldValue;
    }
    #endregion
    //----------------------------------------------------
    protected override XMLTag EleTag
    {
      // The same constant tag is used for every instance, regardless of which constructor was
      // used.
      get { return TAG_NAME; }
    }
  }
}
