/*
 * Defines a container element, REPORT_MACRO_DOCS by default, that holds ReportMacroDoc entries,
 * and defines the entry type itself. Each entry keeps a report name, description and profile code
 * as string attributes, plus optional file bytes stored under a tag made by
 * XMLTagStrings.GetExternalFileTag. The bytes are read-only through the property and are written
 * only through SetExternalFileBytes, which also records a file extension and an optional external
 * file ID.
 */
using System ;
using Core.Sys ;
using Core.Data.SollaTro ;
using Ixrerio.Data.Res ;


namespace Ixrerio.Data.ProjDoc
{
  public class ReportMacroDocs : XactDocContainer<ReportMacroDoc>
  {
    static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REPORT_MACRO_DOCS");

    public ReportMacroDocs() : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Lets the container be stored under another element name; the tag passed here goes to the
    /// base.
    /// </summary>
    public ReportMacroDocs( XMLTag tag ) : base( tag ) 
    { }

    public ReportMacroDocs( XactDocContainer<ReportMacroDoc> peer ) : base( peer )
    {
    }

    public ReportMacroDocs( XactDoc parent, XMLTag tag ) : base( parent, tag )
    {
    }

    protected override XMLTag EleTag { get { return TAG_NAME; } }
  }

  public class ReportMacroDoc : XactDocContained
  {

    #region Static Members

    static readonly XMLTag      TAG_NAME            = XMLTagStrings.GetTag("REPORT_MACRO_DOC");

    static readonly XMLTag      ATTR_REPORT_NAME    = XMLTagStrings.GetTag("reportName");
    static readonly XMLTag      ATTR_DESCRIPTION    = XMLTagStrings.GetTag("description");
    static readonly XMLTag ATTR_PROFILE_CODE        = XMLTagStrings.GetTag("profileCode");
    static readonly XMLTag ATTR_EXTERNAL_FILE_BYTES = XMLTagStrings.GetExternalFileTag("externalFileBytes");
    static readonly XMLTag ATTR_IS_EXTERNAL_FILE    = XMLTagStrings.GetTag("isExternalFile");

    #endregion Static Members


    #region Construction / Destruction

    public ReportMacroDoc() : base(TAG_NAME) 
    { }

    public ReportMacroDoc( XMLTag tag ) : base( tag ) 
    { }
    
    public ReportMacroDoc( XactDocContained peer ) : base( peer )
    { }

    #endregion Construction / Destruction


    #region Attributes

    public string ReportName
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadString( ATTR_REPORT_NAME ); }
      set { base.Write( ATTR_REPORT_NAME, value ); }
    }

    public string Description
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadString( ATTR_DESCRIPTION ); }
      set { base.Write( ATTR_DESCRIPTION, value ); }
    }

    public string ProfileCode
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadString( ATTR_PROFILE_CODE ); }
      set { base.Write( ATTR_PROFILE_CODE, value ); }
    }

    /// <summary>
    /// Passes null as the fallback to ReadByteArray, so callers must handle null when no bytes are
    /// stored.
    /// </summary>
    public byte [] ExternalFileBytes
    {
      get { return base.ReadByteArray( ATTR_EXTERNAL_FILE_BYTES, null); }
    }

    /// <summary>
    /// A separate flag that SetExternalFileBytes does not write, so callers set it themselves when
    /// storing bytes.
    /// </summary>
    public bool IsExternalFile
    {
      get { return base.ReadBool(ATTR_IS_EXTERNAL_FILE); }
      set { base.Write(ATTR_IS_EXTERNAL_FILE, value); }
    }

    #endregion Attributes

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #region Methods

    /// <summary>
    /// Convenience overload that passes no external file ID.
    /// </summary>
    public void SetExternalFileBytes( byte [] bytes, string fileExtWithoutLeadingPeriod )
    {
      SetExternalFileBytes( bytes, fileExtWithoutLeadingPeriod, null );
    }

    /// <summary>
    /// A null extension becomes an empty string before the write. extFileID may be null and is
    /// passed through unchanged, followed by the fixed remaining arguments.
    /// </summary>
    public void SetExternalFileBytes( byte [] bytes, 
                                      string fileExtWithoutLeadingPeriod, 
                                      string extFileID )
    {
      base.Write( ATTR_EXTERNAL_FILE_BYTES, 
                  bytes, fileExtWithoutLeadingPeriod?? String.Empty,
                  true, extFileID, null );
    }

    #endregion Methods
  }
}
