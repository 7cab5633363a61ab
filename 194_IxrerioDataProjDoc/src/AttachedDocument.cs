using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Attached file record stored as an XML element whose attributes hold the ID, name, size, title,
  /// customer-copy flag and a reference to the external file holding the bytes.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class AttachedDocument : XactDocContained
  {
    //=====================================================
    //
    public const string ID_PREFIX = "ATD";
    static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ATTACHED_DOC");
    static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
    static readonly XMLTag ATTR_FILENAME = XMLTagStrings.GetTag("filename");
    static readonly XMLTag ATTR_SIZE = XMLTagStrings.GetTag("size");
    static readonly XMLTag ATTR_ATTACHMENT = XMLTagStrings.GetExternalFileTag("doc");
    static readonly XMLTag ATTR_IS_CUST_COPY = XMLTagStrings.GetTag("isCustCopy");
    static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");
    //
    //=====================================================
    //
    public AttachedDocument(XMLTag tagName) :
      base(tagName)
    {
    }

    public AttachedDocument()
      : base(TAG_NAME)
    {
    }

    public AttachedDocument(AttachedDocument peer)
      : base(peer)
    {
    }

    protected override Core.Sys.XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }

    /// <summary>
    /// The single-integer portion of ID, converted back to Int32.
    /// </summary>
    public Int32 ID
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        string s = IDString;
        // An unset ID reads as empty and maps to 0 rather than throwing on Substring.
        if (s.Length == 0)
          return 0;

        // Strips the "ATD" prefix and parses the rest, so "ATD123" gives 123; a value without the
        // prefix or with non-digits throws from Convert.ToInt32.
        return Convert.ToInt32(s.Substring(ID_PREFIX.Length));
      }
      set
      {
        // Writes the prefixed form, so setting 42 stores "ATD42", which matches the schema pattern
        // on IDString.
        IDString = ID_PREFIX + value;
      }
    }

    /// <summary>
    /// The string ID (ex: "ATD123") of this AttachedDocument.
    /// </summary>
    string IDString
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        Use = SchemaUsage.required,
        TypeOfData = TypeOfData.type_string,
        Pattern = ID_PREFIX + "[0-9]+",
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_ID);
      }
      set
      {
        Write(ATTR_ID, value);
      }
    }

    /// <summary>
    /// The name of the file (not including its leading path), for the attachment
    /// as presented to the user.
    /// </summary>
    public string Filename
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        Use = SchemaUsage.required,
        TypeOfData = TypeOfData.type_string,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_FILENAME);
      }
      set
      {
        Write(ATTR_FILENAME, value);
      }
    }

    /// <summary>
    /// Size of the file in bytes.
    /// </summary>
    public long FileSize
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        Use = SchemaUsage.required,
        TypeOfData = TypeOfData.type_long,
        RequiresReview = true)]
      get
      {
        return ReadLong(ATTR_SIZE);
      }
      set
      {
        Write(ATTR_SIZE, value);
      }
    }

    /// <summary>
    /// Attachment. This is the primitive access method that doesn't care about data conversions.
    /// </summary>
    public byte[] Attachment
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        Use = SchemaUsage.required,
        SchemaNameOverride = "extFile_doc",
        TypeOfData = TypeOfData.type_string,
        Pattern = "EXT[0-9]+",
        RequiresReview = true)]
      get
      {
        // Returns the raw stored bytes; the attribute itself holds an external-file reference, not
        // the content.
        return ReadByteArray(ATTR_ATTACHMENT);
      }
    }

    /// <summary>
    /// True if this is a customer copy, false if it is the original doc.
    /// </summary>
    public bool IsCustomerCopy
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        Use = SchemaUsage.required,
        TypeOfData = TypeOfData.type_xbool,
        RequiresReview = true)]
      get
      {
        return ReadBool(ATTR_IS_CUST_COPY);
      }
      set
      {
        Write(ATTR_IS_CUST_COPY, value);
      }
    }

    /// <summary>
    /// User-provided title.
    /// </summary>
    public string Title
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        Use = SchemaUsage.required,
        TypeOfData = TypeOfData.type_string,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_TITLE);
      }
      set
      {
        Write(ATTR_TITLE, value);
      }
    }

    /// <summary>
    /// The ID (with leading-characters) of the external file.
    /// </summary>
    public string ExtFileID
    {
      [SchemaMethod(ExcludeFromSchema = true )]
      get
      {
        // Keeps the "EXT" prefix, for example "EXT7"; use GetExtFileIDWithoutPrefix for the bare
        // number.
        return GetExternalFileID(ATTR_ATTACHMENT);
      }
    }

    /// <summary>
    /// Returns true if the external file says it is archived.
    /// </summary>
    public bool Archived
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetExtFileIsArchived(ExtFileID);
      }
    }

    public string GetExtFileIDWithoutPrefix()
    {
      string extID = ExtFileID;
      // IDs lacking the prefix are returned unchanged rather than trimmed.
      if (!extID.StartsWith("EXT"))
        return extID;

      // "EXT7" becomes "7".
      return extID.Substring("EXT".Length);
    }

    /// <summary>
    /// Sets the attachment.
    /// </summary>
    /// <param name="fileExtWithoutLeadingPeriod">
    /// ex for xml: "xml"
    /// ex for csv: "csv"
    /// ex for xls: "xls"
    /// To not specify a file-extension, pass an empty string.
    /// </param>
    public void SetAttachment(byte[] bytes, string fileExtWithoutLeadingPeriod)
    {
      // Passing null for the external-file ID leaves the choice of ID to Write.
      SetAttachment(bytes, fileExtWithoutLeadingPeriod, null);
    }

    public void SetAttachment(byte[] bytes, string fileExtWithoutLeadingPeriod, string extFileID)
    {
      // A null extension is stored as an empty string, which means no extension; the flag lets
      // Write create a new external file when none exists yet.
      Write(ATTR_ATTACHMENT, bytes, fileExtWithoutLeadingPeriod == null ? String.Empty : fileExtWithoutLeadingPeriod,
        true /*doAllowNewExtFileCreation*/, extFileID);
    }

  } // class
} // namespace
