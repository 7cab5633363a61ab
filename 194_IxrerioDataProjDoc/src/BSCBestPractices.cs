/*
 * Defines a container element that holds best-practice records keyed by a BSC code, plus the
 * record element itself, whose fields are all stored as attributes on its own XML element. Get
 * scans the container's children in order and returns the first one whose code matches.
 * GetCreateIfNecessary builds on Get and appends a new record only when nothing matches. Repeated
 * calls with the same code therefore return the same record rather than adding duplicates.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class BSCBestPracticesDoc : XactDocContainer<BSCBestPracticeDoc>
  {
    //=====================================================
    //statics
    static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_BESTPRACTICES");
    //=====================================================
    public BSCBestPracticesDoc()
      : base(TAG_NAME)
    { }
    public BSCBestPracticesDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    { }


    /// <summary>
    /// EleTag and TypeName both resolve to the BSC_BESTPRACTICES name, which keeps the element tag
    /// and the reported type name in step.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }
    protected override string TypeName
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get { return "BSC_BESTPRACTICES"; }
    }

    /// <summary>
    /// Linear scan over the children using ordinal, case-sensitive string equality. If several
    /// children share a code, the first in document order wins.
    /// </summary>
    public BSCBestPracticeDoc Get(string bscCode)
    {
      foreach (BSCBestPracticeDoc bpDoc in this)
      {
        if (bpDoc.BSCCode  == bscCode)
          return bpDoc;
      }

      // Reached when no child has the given code; callers that need a record should use
      // GetCreateIfNecessary instead.
      return null;
    }

    public BSCBestPracticeDoc GetCreateIfNecessary(string bscCode)
    {
      // Reuses Get so that lookup and creation agree on what counts as a match.
      BSCBestPracticeDoc doc = Get(bscCode);
      if (doc == null)
      {
        doc = new BSCBestPracticeDoc();
        // The code is written before AppendChild so the new record already reports its key (GetKey
        // returns BSCCode) when it joins the container.
        doc.BSCCode = bscCode;
        AppendChild(doc);
      }
      
      // Either the existing match or the newly appended record, so this never returns null.
      return doc;
    }
    
  }


  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class BSCBestPracticeDoc : XactDocContained
  {
    //=====================================================
    //statics
    static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_BESTPRACTICE");
    /// <summary>
    /// Attribute tags for the record's fields; each property below reads and writes exactly one of
    /// these on this element.
    /// </summary>
    static readonly XMLTag ATTR_BSC_CODE = XMLTagStrings.GetTag("bsc");
    static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
    static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
    static readonly XMLTag ATTR_USER = XMLTagStrings.GetTag("user");
    static readonly XMLTag ATTR_ACTION = XMLTagStrings.GetTag("action");
    static readonly XMLTag ATTR_JUSTIFICATION = XMLTagStrings.GetTag("justification");
    static readonly XMLTag ATTR_NEW_TRADE = XMLTagStrings.GetTag("newTrade");
    //=====================================================
    public BSCBestPracticeDoc()
      : base(TAG_NAME)
    { }

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }
    protected override string TypeName
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get { return "BSC_BESTPRACTICE"; }
    }

    /// <summary>
    /// The key is whatever is stored in the bsc attribute, so changing BSCCode also changes the
    /// key.
    /// </summary>
    public override string GetKey()
    {
      return BSCCode;
    }

    public string BSCCode
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_BSC_CODE);
      }
      set
      {
        Write(ATTR_BSC_CODE, value);
      }
    }
    public string Name
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_NAME);
      }
      set
      {
        Write(ATTR_NAME, value);
      }
    }
    /// <summary>
    /// Read and written through the date helpers, so the stored text format is decided by
    /// ReadDateTime and Write rather than here.
    /// </summary>
    public XWDateTime Date
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_XWDateTime,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return ReadDateTime(ATTR_DATE);
      }
      set
      {
        Write(ATTR_DATE, value);
      }
    }
    public string User
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_USER);
      }
      set
      {
        Write(ATTR_USER, value);
      }
    }
    /// <summary>
    /// Stored as a plain integer attribute. The getter casts it back to BPUserAction without
    /// checking, so an integer that matches no enum member comes back as an unnamed enum value.
    /// </summary>
    public BPUserAction Action
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_integer,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return (BPUserAction) ReadInt(ATTR_ACTION);
      }
      set
      {
        Write(ATTR_ACTION, (int) value);
      }
    }
    public string Justification
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_JUSTIFICATION);
      }
      set
      {
        Write(ATTR_JUSTIFICATION, value);
      }
    }
    public string NewTrade
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required,
        RequiresReview = true)]
      get
      {
        return ReadString(ATTR_NEW_TRADE);
      }
      set
      {
        Write(ATTR_NEW_TRADE, value);
      }
    }

  }


}
