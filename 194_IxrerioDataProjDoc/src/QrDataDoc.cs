/*
 * Holds one QR_DATA element: scalar attributes read and written straight through the XactDoc
 * Read/Write helpers, and five child elements exposed as lazily built wrapper objects. Each child
 * wrapper is created on first get with this document as its parent, then cached in a private
 * field. DestroySubElements drops all five caches, so the next access builds fresh wrappers. Child
 * setters copy content into the cached wrapper with Assign rather than replacing the field, so the
 * same object stays cached. ReinspectedOnSite is the one attribute whose absence can be checked
 * separately, through HasReinspectedOnSite.
 */
using System ;
using Core.Sys ;
using Core.Data;
using Core.Data.SollaTro;
using Ixrerio.Data.Contact ;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{

  public class QrDataDoc : XactDoc
  {
    public QrDataDoc() : base( TAG_NAME )
    {}

    public QrDataDoc( QrDataDoc peer ) : base( peer )
    {}

    // For documents of the same content under another element name (UnfilteredQrDataDoc).
    protected QrDataDoc( XMLTag tag ) : base( tag )
    {
    }

    /// <summary>
    /// Parent-attached counterpart of the tag constructor above, for subclasses stored under
    /// another element name.
    /// </summary>
    protected QrDataDoc( XactDoc parent, XMLTag tag ) : base( parent, tag )
    {
    }

    public QrDataDoc( XactDoc parent ) : base( parent, TAG_NAME )
    { }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #region Attributes

    public int Version
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_integer,
        Use        = SchemaUsage.required, RequiresReview = true )] 
      get { return base.ReadInt(ATTR_VERSION); }
      set { base.Write(ATTR_VERSION, value); }
    }

    public string Reinspector
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadString(ATTR_REINSPECTOR); }
      set { base.Write(ATTR_REINSPECTOR, value); }
    }

    public XWDateTime DateTimeReinspected
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_XWDateTime,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadDateTime( ATTR_DT_REINSPECTED ); }
      set { base.Write( ATTR_DT_REINSPECTED, value ); }
    }

    public XWDateTime DateTimeContacted
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_XWDateTime,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadDateTime( ATTR_DT_CONTACTED ); }
      set { base.Write( ATTR_DT_CONTACTED, value ); }
    }

    /// <summary>
    /// Lets callers tell an absent reinspectedOnSite attribute from one holding false, since
    /// ReinspectedOnSite reports both as false.
    /// </summary>
    public bool HasReinspectedOnSite
    {
      [SchemaMethodAttribute( ExcludeFromSchema = true )]
      get { return base.AttributeExists( ATTR_REINSPECTED_ONSITE ); }
    }

    /// <summary>
    /// The getter checks existence first and calls ReadBool only when the attribute is present, so
    /// a missing attribute yields false without being read. The setter goes through WriteEmptyIsSig
    /// instead of the plain Write used by the other attributes.
    /// </summary>
    public bool ReinspectedOnSite
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_xbool,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.AttributeExists( ATTR_REINSPECTED_ONSITE ) && base.ReadBool( ATTR_REINSPECTED_ONSITE ); }
      set { base.WriteEmptyIsSig( ATTR_REINSPECTED_ONSITE, value ); }
    }

    /// <summary>
    /// These five starting-figure properties carry no SchemaMethodAttribute, unlike the other
    /// attributes. They use plain ReadDouble/ReadInt, so a missing attribute yields whatever the
    /// base returns for it.
    /// </summary>
    public double EstSubTotalOnStartingQR
    {
      get { return base.ReadDouble( ATTR_EST_SUBTOTAL_ON_START ); }
      set { base.Write( ATTR_EST_SUBTOTAL_ON_START, value ); }
    }

    public double ContentsSubTotalOnStartingQR
    {
      get { return base.ReadDouble( ATTR_CONTENTS_SUBTOTAL_ON_START ); }
      set { base.Write( ATTR_CONTENTS_SUBTOTAL_ON_START, value ); }
    }

    public double StructuralSubTotalOnStartingQR
    {
      get { return base.ReadDouble( ATTR_STRUCTURAL_SUBTOTAL_ON_START ); }
      set { base.Write( ATTR_STRUCTURAL_SUBTOTAL_ON_START, value ); }
    }

    public double EstApproximationOnStartingQR
    {
      get { return base.ReadDouble( ATTR_EST_APPROXIMATION_ON_START ); }
      set { base.Write( ATTR_EST_APPROXIMATION_ON_START, value ); }
    }

    public int EstItemCountOnStartingQR
    {
      get { return base.ReadInt( ATTR_EST_ITEM_COUNT_ON_START ); }
      set { base.Write( ATTR_EST_ITEM_COUNT_ON_START, value ); }
    }

    #endregion Attributes

    #region Elements

    /// <summary>
    /// Stored as editor text in a NOTES element through ReadEditorText/WriteEditorText, not as a
    /// plain attribute string.
    /// </summary>
    public string Notes
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        TypeOfData = TypeOfData.type_string,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get { return base.ReadEditorText( ATTR_NOTES ); }
      set { base.WriteEditorText( ATTR_NOTES, value ); }
    }

    /// <summary>
    /// The first get builds the wrapper with this document as parent and caches it in
    /// _dataQuestionGroups; set copies value into that wrapper via Assign, so the field keeps the
    /// same object. Questions, Groups, Totals and MappedInfo below follow the same pattern.
    /// </summary>
    public QrDataQuestionGroupsDoc QuestionGroups
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        if (_dataQuestionGroups == null)
          _dataQuestionGroups = new QrDataQuestionGroupsDoc(this);
        return _dataQuestionGroups;
      }
      set
      {
        // Reading the property here, not the field, ensures the wrapper exists before Assign is
        // called on it.
        QuestionGroups.Assign( value );
      }
    }

    public QrDataQuestionsDoc Questions
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        if (_dataQuestions == null)
          _dataQuestions = new QrDataQuestionsDoc(this);
        return _dataQuestions;
      }
      set
      {
        Questions.Assign( value );
      }
    }

    public QrDataGroupsDoc Groups
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        if (_dataGroups == null)
          _dataGroups = new QrDataGroupsDoc(this);
        return _dataGroups;
      }
      set
      {
        Groups.Assign( value );
      }
    }

    public QrDataTotalsDoc Totals
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        if (_dataTotals == null)
          _dataTotals = new QrDataTotalsDoc(this);
        return _dataTotals;
      }
      set
      {
        Totals.Assign( value );
      }
    }

    public QrDataMappedInfoDoc MappedInfo
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        if (_mappedInfo == null)
          _mappedInfo = new QrDataMappedInfoDoc(this);
        return _mappedInfo;
      }
      set
      {
        MappedInfo.Assign( value );
      }
    }

    #endregion Elements

    #region Methods

    public void Assign( QrDataDoc peer )
    {
      base.Assign( peer );
    }

    #endregion Methods

    #region StandardInfrastructure

    /// <summary>
    /// Clears all five cached child wrappers, so each Elements getter builds a new one on its next
    /// access; any child field added later must be cleared here too.
    /// </summary>
    protected override void DestroySubElements()
    {
      _dataQuestionGroups = null;
      _dataQuestions      = null;
      _dataTotals         = null;
      _dataGroups         = null;
      _mappedInfo         = null;
    }

    #endregion StandardInfrastructure

    #region Members

    /// <summary>
    /// Lazily filled caches for the child-element wrappers; each is null until first accessed and
    /// is reset to null by DestroySubElements.
    /// </summary>
    private QrDataQuestionGroupsDoc _dataQuestionGroups;
    private QrDataQuestionsDoc      _dataQuestions;
    private QrDataTotalsDoc         _dataTotals;
    private QrDataGroupsDoc         _dataGroups;
    private QrDataMappedInfoDoc     _mappedInfo;

    /// <summary>
    /// Element and attribute names are resolved once through XMLTagStrings; NOTES is an element
    /// name despite its ATTR_ prefix.
    /// </summary>
    static readonly XMLTag TAG_NAME              = XMLTagStrings.GetTag("QR_DATA");
    static readonly XMLTag ATTR_VERSION          = XMLTagStrings.GetTag("version");
    static readonly XMLTag ATTR_REINSPECTOR      = XMLTagStrings.GetTag("reinspector");
    static readonly XMLTag ATTR_DT_REINSPECTED   = XMLTagStrings.GetTag("reinspected");
    static readonly XMLTag ATTR_DT_CONTACTED     = XMLTagStrings.GetTag("contacted");
    static readonly XMLTag ATTR_NOTES            = XMLTagStrings.GetTag("NOTES");
    static readonly XMLTag ATTR_REINSPECTED_ONSITE= XMLTagStrings.GetTag("reinspectedOnsite");
    // The estimate's figures when the review started, that IQrDataDoc names.
    static readonly XMLTag ATTR_EST_SUBTOTAL_ON_START        = XMLTagStrings.GetTag("estSubTotalOnStartingQR");
    static readonly XMLTag ATTR_CONTENTS_SUBTOTAL_ON_START   = XMLTagStrings.GetTag("contentsSubTotalOnStartingQR");
    static readonly XMLTag ATTR_STRUCTURAL_SUBTOTAL_ON_START = XMLTagStrings.GetTag("structuralSubTotalOnStartingQR");
    static readonly XMLTag ATTR_EST_APPROXIMATION_ON_START   = XMLTagStrings.GetTag("estApproximationOnStartingQR");
    static readonly XMLTag ATTR_EST_ITEM_COUNT_ON_START      = XMLTagStrings.GetTag("estItemCountOnStartingQR");
    #endregion Members
  }
} // Ixrerio.Data.ProjDoc
