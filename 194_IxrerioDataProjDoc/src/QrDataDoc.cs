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

  /// <summary>
  /// Reinspection results for a project: attributes for who reinspected and when, plus single child
  /// elements for questions, groups, totals and mapped info.
  /// </summary>
  public class QrDataDoc : XactDoc
  {
    public QrDataDoc() : base( TAG_NAME )
    {}

    public QrDataDoc( QrDataDoc peer ) : base( peer )
    {}

    public QrDataDoc( XactDoc parent ) : base( parent, TAG_NAME )
    { }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #region Attributes

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Attribute,
      TypeOfData = TypeOfData.Integer,
      Use        = SchemaUsage.Required, RequiresReview = true )] 
    public int Version
    {
      get { return base.ReadInt(ATTR_VERSION); }
      set { base.Write(ATTR_VERSION, value); }
    }

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Attribute,
      TypeOfData = TypeOfData.String,
      Use        = SchemaUsage.Required, RequiresReview = true )]
    public string Reinspector
    {
      get { return base.ReadString(ATTR_REINSPECTOR); }
      set { base.Write(ATTR_REINSPECTOR, value); }
    }

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Attribute,
      TypeOfData = TypeOfData.DateTime,
      Use        = SchemaUsage.Required, RequiresReview = true )]
    public XWDateTime DateTimeReinspected
    {
      get { return base.ReadDateTime( ATTR_DT_REINSPECTED ); }
      set { base.Write( ATTR_DT_REINSPECTED, value ); }
    }

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Attribute,
      TypeOfData = TypeOfData.DateTime,
      Use        = SchemaUsage.Required, RequiresReview = true )]
    public XWDateTime DateTimeContacted
    {
      get { return base.ReadDateTime( ATTR_DT_CONTACTED ); }
      set { base.Write( ATTR_DT_CONTACTED, value ); }
    }

    [SchemaMethodAttribute( ExcludeFromSchema = true )]
    public bool HasReinspectedOnSite
    {
      // Tells an absent attribute apart from a stored false, which ReinspectedOnSite alone cannot
      // do since both read as false.
      get { return base.AttributeExists( ATTR_REINSPECTED_ONSITE ); }
    }

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Attribute,
      TypeOfData = TypeOfData.Boolean,
      Use        = SchemaUsage.Required, RequiresReview = true )]
    public bool ReinspectedOnSite
    {
      // The existence check comes first so a missing attribute reads as false without reading it.
      get { return base.AttributeExists( ATTR_REINSPECTED_ONSITE ) && base.ReadBool( ATTR_REINSPECTED_ONSITE ); }
      // WriteEmptyIsSig is used so the attribute is still written when the value is false, which
      // keeps HasReinspectedOnSite true once set.
      set { base.WriteEmptyIsSig( ATTR_REINSPECTED_ONSITE, value ); }
    }

    #endregion Attributes

    #region Elements

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Element,
      TypeOfData = TypeOfData.SpecialEditorText,
      Recurrance = Recurrance.Single,
      RequiresReview = true )]
    public string Notes
    {
      get { return base.ReadEditorText( ATTR_NOTES ); }
      set { base.WriteEditorText( ATTR_NOTES, value ); }
    }

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Element,
      Recurrance = Recurrance.Single,
      RequiresReview = true )]
    public QrDataQuestionGroupsDoc QuestionGroups
    {
      get
      {
        // Child wrappers are created on first access and cached; DestroySubElements clears the
        // cache so they are rebuilt against the current XML.
        if (_dataQuestionGroups == null)
          _dataQuestionGroups = new QrDataQuestionGroupsDoc(this);
        return _dataQuestionGroups;
      }
      set
      {
        // The setter copies the given content into the existing child through Assign instead of
        // replacing the cached wrapper.
        QuestionGroups.Assign( value );
      }
    }

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Element,
      Recurrance = Recurrance.Single,
      RequiresReview = true )]
    public QrDataQuestionsDoc Questions
    {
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

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Element,
      Recurrance = Recurrance.Single,
      RequiresReview = true )]
    public QrDataGroupsDoc Groups
    {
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

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Element,
      Recurrance = Recurrance.Single,
      RequiresReview = true )]
    public QrDataTotalsDoc Totals
    {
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

    [SchemaMethodAttribute(
      SchemaType = SchemaType.Element,
      Recurrance = Recurrance.Single,
      RequiresReview = true )]
    public QrDataMappedInfoDoc MappedInfo
    {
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
    /// Every cached child wrapper must be cleared here; a field left out would keep pointing at
    /// stale content after the document is reloaded or assigned.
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

    private QrDataQuestionGroupsDoc _dataQuestionGroups;
    private QrDataQuestionsDoc      _dataQuestions;
    private QrDataTotalsDoc         _dataTotals;
    private QrDataGroupsDoc         _dataGroups;
    private QrDataMappedInfoDoc     _mappedInfo;

    static readonly XMLTag TAG_NAME              = XMLTagStrings.GetTag("QR_DATA");
    static readonly XMLTag ATTR_VERSION          = XMLTagStrings.GetTag("version");
    static readonly XMLTag ATTR_REINSPECTOR      = XMLTagStrings.GetTag("reinspector");
    static readonly XMLTag ATTR_DT_REINSPECTED   = XMLTagStrings.GetTag("reinspected");
    static readonly XMLTag ATTR_DT_CONTACTED     = XMLTagStrings.GetTag("contacted");
    static readonly XMLTag ATTR_NOTES            = XMLTagStrings.GetTag("NOTES");
    static readonly XMLTag ATTR_REINSPECTED_ONSITE= XMLTagStrings.GetTag("reinspectedOnsite");
    #endregion Members
  }
} // Ixrerio.Data.ProjDoc
