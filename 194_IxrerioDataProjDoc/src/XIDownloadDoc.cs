/*
 * Wraps one XI_DOWNLOAD entry held in an XIDownloadsDoc container: when the download happened, the
 * downloaded XML text and whether it has been imported. Each property reads or writes its own tag
 * through the base helpers, and EleTag reports XI_DOWNLOAD as the element tag.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class XIDownloadDoc : XactDocContained
  {
    #region Constructors
    public XIDownloadDoc() : base(TAG_NAME)
    {
    }

    public XIDownloadDoc(XIDownloadDoc peer) : base(peer)
    {
    }

    #endregion

    static internal readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XI_DOWNLOAD");
    static internal readonly XMLTag DOWNLOAD_DATE_TIME = XMLTagStrings.GetTag("dlDateTime");
    static internal readonly XMLTag DOWNLOAD_XML = XMLTagStrings.GetTag("DLXML");
    static internal readonly XMLTag HAS_BEEN_IMPORTED = XMLTagStrings.GetTag("hasBeenImported");

    /// <summary>
    /// XIDownloadsDoc.Get compares entries on this value with ==, so it serves as the lookup key
    /// within the container.
    /// </summary>
    public XWDateTime DownloadDateTime
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDateTime(DOWNLOAD_DATE_TIME);
      }
      set
      {
        Write(DOWNLOAD_DATE_TIME, value);
      }
    }

    /// <summary>
    /// Stored as element editor text under DLXML rather than as an attribute, as its schema marking
    /// shows.
    /// </summary>
    public string XML
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        return ReadEditorText(DOWNLOAD_XML);
      }
      set
      {
        WriteEditorText(DOWNLOAD_XML, value);
      }
    }

    public bool HasBeenImported
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadBool(HAS_BEEN_IMPORTED);
      }
      set
      {
        Write(HAS_BEEN_IMPORTED, value);
      }
    }

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

  }
}
