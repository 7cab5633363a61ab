/*
 * Wraps one prior-loss element in the project XML and exposes its values as typed properties that
 * read and write straight through the XactDoc helpers. The claim number, gross estimate and loss
 * date are attributes, the link text is element editor text, and the sketch data are raw XML
 * elements looked up by tag. The coverage loss child is built lazily on first access and cached in
 * a field, which DestroySubElements clears so the next access builds a fresh wrapper.
 */
using System;

using Core.Sys;
using Core.Sys.ScaledXML;


namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Holds one earlier loss under PREV_LOSS_IXRERIO: claim number, gross estimate, loss date, a link
  /// text, sketches and a coverage loss child.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class PrevLossXm8Doc : XactDoc
  {
    #region Constructors
    public PrevLossXm8Doc() : base(TAG_NAME)
    {
    }

    public PrevLossXm8Doc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    #endregion

    #region Properties
    
    /// <summary>
    /// Cache for the lazily built child wrapper; it is null until CoverageLossInfo is first read,
    /// and DestroySubElements resets it to null.
    /// </summary>
    CovLossInfoDoc _covLossInfoDoc = null;
    public CovLossInfoDoc CoverageLossInfo
    {
      [SchemaMethod(SchemaType=SchemaType.Element,Recurrance=Recurrance.ZeroToMany,RequiresReview=true)]
      get
      {
        if (_covLossInfoDoc == null)
        {
          _covLossInfoDoc = new CovLossInfoDoc(this);
        }
        return _covLossInfoDoc;
      }
      set 
      {
        // Goes through the getter so the child exists, then passes value to Assign; the cached
        // field keeps its own wrapper object rather than pointing at value.
        CoverageLossInfo.Assign(value);
      }
    }
    #endregion 

    #region Attributes

    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PREV_LOSS_IXRERIO"); 
    
    private static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNumber");
    public string ClaimNumber
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_CLAIM_NUMBER);
      }
      set 
      {
        Write(ATTR_CLAIM_NUMBER, value);
      }
    }

    private static readonly XMLTag ATTR_GROSS_ESTIMATE = XMLTagStrings.GetTag("grossEstimate");
    public double GrossEstimate
    {
      // The 9.99999999999E+09 ceiling lives only in this schema attribute; the setter passes any
      // double to Write without testing it against that bound.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData=TypeOfData.type_double, MaxInclusive = 9.99999999999E+09, Use=SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDouble(ATTR_GROSS_ESTIMATE);
      }
      set 
      {
        Write(ATTR_GROSS_ESTIMATE, value);
      }
    }

    private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
    public XWDateTime DateOfLoss
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDateTime(ATTR_DATE_OF_LOSS);
      }
      set 
      {
        Write(ATTR_DATE_OF_LOSS, value);
      }
    }

    /// <summary>
    /// Write-only twin of DateOfLoss that stores caller-supplied text in the same dateOfLoss
    /// attribute, so a later DateOfLoss read gets that text through ReadDateTime.
    /// </summary>
    public string DateOfLossString
    {
      set
      {
        Write(ATTR_DATE_OF_LOSS, value);
      }
    }

    private static readonly XMLTag ATTR_XAURL = XMLTagStrings.GetTag("XA_URL");
    public string XAURL
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        return ReadEditorText(ATTR_XAURL);
      }
      set
      {
        WriteEditorText(ATTR_XAURL, value);
      }
    }

    private static readonly XMLTag TAG_NAME_SKETCH = XMLTagStrings.GetTag("SKETCHDOCUMENTS");
    public ScaledXML.Element SketchElement
    {
      [SchemaMethod(SchemaType=SchemaType.Element,Recurrance=Recurrance.ZeroToMany, RequiresReview=true)]
      get { return ReadXMLElement(TAG_NAME_SKETCH); }
      // The getter looks up the element by TAG_NAME_SKETCH, while the setter passes only the
      // element to Write with no tag.
      set { Write(value); }
    }

    private static readonly XMLTag TAG_NAME_OLD_SKETCH = XMLTagStrings.GetTag("SKETCHDOCUMENT");
    public ScaledXML.Element OldSketchElement
    {
      // The SKETCHDOCUMENT tag is still readable here but excluded from the schema, whereas
      // SketchElement's SKETCHDOCUMENTS tag is included.
      [SchemaMethod(ExcludeFromSchema = true)]
      get { return ReadXMLElement(TAG_NAME_OLD_SKETCH); }
      set { Write(value); }
    }



    #endregion

    #region Overrides

    /// <summary>
    /// Drops the cached coverage wrapper so the next CoverageLossInfo read creates a new one.
    /// </summary>
    protected override void DestroySubElements()
    {
      _covLossInfoDoc = null;
    }

    #endregion

   
  }
}
