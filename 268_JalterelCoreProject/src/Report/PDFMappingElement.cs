/*
 * Defines the XML shape of a PDF mapping report template: a TEMPLATE root whose attributes hold
 * name, description, version, timestamp and the image and layout switches, plus PDF_FORM_MAPPING
 * and EXT_NOTES children. Each boolean switch has a string shadow property that the XmlSerializer
 * reads and writes as "1" or "0". FromXmlString loads the whole document through the shared
 * ReportUtils helper.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalterel.Core.Project.Report
{
  ///<summary>
  /// Mapping Element for PDF Mapping Doc.If there's more than one attribute
  /// for PDF_FORM_MAPPING, you'll need to add another member here.
  ///</summary>
  public class PDFMappingElement
  {
    #region Members
    private string _stringTemplate;
    #endregion
    #region Properties

    [XmlAttribute( "StringTemplate" )]
    [DefaultValue( "" )]
    public string StringTemplate
    {
      // Null reads as an empty string, so an unset template matches DefaultValue and the attribute
      // is left out when saved.
      get { return _stringTemplate ?? ""; }
      set { _stringTemplate = value; }
    }
    #endregion
  }

  ///<summary>
  /// This handles serialization and deserialization of the PDF mapping report template.
  ///</summary>
  [XmlRoot( "TEMPLATE" )]
  public class PDFMapReportDoc : IReportDoc
  {
    #region Members
    private PDFMappingElement _pdfMappingElement;
    private ReportDocNotes _notes;
    private string _name;
    private string _description;
    private string _imagesTemplate;
    private string _includeImagesWhenPackaged;
    #endregion

    #region Properties

    [XmlAttribute( "Name" )]
    [DefaultValue( "" )]
    public string Name
    {
      get { return _name ?? ""; }
      set { _name = value; }
    }

    [XmlAttribute( "Desc" )]
    [DefaultValue( "" )]
    public string Description
    {
      get { return _description ?? ""; }
      set { _description = value; }
    }

    [XmlAttribute( "version" )]
    [DefaultValue( 0 )]
    public int Version { get; set; }

    /// <summary>
    /// Only this string reaches XML: it formats LastModified through DateTimeToDbFormat and parses
    /// it back with DateTimeFromDbFormat.
    /// </summary>
    [XmlAttribute( "LastModified" )]
    [DefaultValue( "" )]
    public string XmlLastModified
    {
      get
      {
        return Pricelist.DateTimeExtensions.DateTimeToDbFormat( LastModified, false, true, true );
      }
      set
      {
        LastModified = Pricelist.DateTimeExtensions.DateTimeFromDbFormat( new System.DateTime(), value );
      }
    }

    [XmlIgnore]
    public System.DateTime LastModified { get; set; }

    [XmlIgnore]
    public bool IncludbrimeRel { get; set; }

    [XmlAttribute( "IncludbrimeRel" )]
    [DefaultValue( "0" )]
    public string XmlIncludbrimeRel
    {
      get { return IncludbrimeRel ? "1" : "0"; }
      // Lower-casing lets "True" parse; XmlConvert.ToBoolean accepts true, false, 1 or 0 and
      // throws FormatException for any other text. The getter writes "1" or "0", and false is
      // omitted because "0" is the default.
      set { IncludbrimeRel = System.Xml.XmlConvert.ToBoolean( value.ToLower() ); }
    }

    [XmlIgnore]
    public bool IncludeImagesProperty { get; set; }

    [XmlAttribute( "IncludeImages" )]
    [DefaultValue( "0" )]
    public string XmlIncludeImages
    {
      get { return IncludeImagesProperty ? "1" : "0"; }
      set { IncludeImagesProperty = System.Xml.XmlConvert.ToBoolean( value.ToLower() ); }
    }

    [XmlAttribute( "ImagesTemplate" )]
    [DefaultValue( "" )]
    public string ImagesTemplate
    {
      get { return _imagesTemplate ?? ""; }
      set { _imagesTemplate = value; }
    }

    [XmlAttribute( "IncludeImagesWhenPackaged" )]
    [DefaultValue( "" )]
    public string IncludeImagesWhenPackaged
    {
      get { return _includeImagesWhenPackaged ?? ""; }
      set { _includeImagesWhenPackaged = value; }
    }

    [XmlIgnore]
    public bool IncludeLandscape { get; set; }

    [XmlAttribute( "IncludeLandscape" )]
    [DefaultValue( "0" )]
    public string XmlIncludeLandscape
    {
      get { return IncludeLandscape ? "1" : "0"; }
      set { IncludeLandscape = System.Xml.XmlConvert.ToBoolean( value.ToLower() ); }
    }

    [XmlElement( ElementName = "PDF_FORM_MAPPING" )]
    public PDFMappingElement PDFMappingElement
    {
      // Created on first read, so this property never returns null and callers can set
      // StringTemplate without a check.
      get { return _pdfMappingElement ?? ( _pdfMappingElement = new PDFMappingElement() ); }
      set { _pdfMappingElement = value; }
    }

    [XmlElement( ElementName = "EXT_NOTES" )]
    public ReportDocNotes Notes
    {
      // Same lazy creation as PDFMappingElement, here for the EXT_NOTES child.
      get { return _notes ?? ( _notes = new ReportDocNotes() ); }
      set { _notes = value; }
    }

    #endregion
    public static PDFMapReportDoc FromXmlString( string input )
    {
      // Unlike ReportDoc2.FromXmlString, this tries only the TEMPLATE root type and runs no
      // after-deserialize step on the result.
      return ReportUtils.TryFromXmlString<PDFMapReportDoc>( input );
    }
  }
}
