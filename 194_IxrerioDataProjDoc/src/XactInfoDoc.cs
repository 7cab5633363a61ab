/*
 * Wraps the HOMESITE element and groups its parts: a custom greeting, a single warranty, a
 * warranty container and a sponsor. Each part is built lazily on first access and cached until
 * DestroySubElements clears it. Setting one of these passes the value to Assign on the cached
 * wrapper rather than replacing it. Attached report names are kept as one backslash-joined string
 * in the attachedReports attribute; SetAttachedReports and AttachReport build that string, and
 * GetAttachedReports splits it back apart. The remaining flags and the ID are plain attributes.
 */
using System;

using Core.Sys;
using Core.Sys.ScaledXML;



namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class XactInfoDoc : XactDoc
  {
    /// <summary>
    /// Separator between report names in attachedReports; a name that itself contains a backslash
    /// comes back as two entries from GetAttachedReports.
    /// </summary>
    private const char REPORT_DELIM_CHAR = '\\';

    #region Constructors
    public XactInfoDoc() : base(TAG_NAME)
    {
    }

    public XactInfoDoc(XactInfoDoc peer) : base(peer)
    {
    }

    public XactInfoDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    #endregion

    #region Properties
    /// <summary>
    /// Each cached child below stays null until its getter runs, and DestroySubElements resets it
    /// to null.
    /// </summary>
    XactInfoGreetingDoc _greetingDoc = null;
    public XactInfoGreetingDoc CustomGreeting
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        if (_greetingDoc == null)
        {
          _greetingDoc = new XactInfoGreetingDoc(this);
        }
        return _greetingDoc;
      }
      set 
      {
        CustomGreeting.Assign(value);
      }
    }

    /// <summary>
    /// Warranty is a single MHSWARRANTY child built with this document as parent, while Warranties
    /// is the MHSWARRANTIES container of such entries; each has its own cache.
    /// </summary>
    XactInfoWarrantyDoc _warrantyDoc = null;
    public XactInfoWarrantyDoc Warranty
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        if (_warrantyDoc == null)
        {
          _warrantyDoc = new XactInfoWarrantyDoc(this);
        }
        return _warrantyDoc;
      }
      set 
      {
        Warranty.Assign(value);
      }
    }

    XactInfoWarrantiesDoc _warranties = null;
    public XactInfoWarrantiesDoc Warranties
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        if (_warranties == null)
        {
          _warranties = new XactInfoWarrantiesDoc(this);
        }
        return _warranties;
      }
      set 
      {
        Warranties.Assign(value);
      }
    }

    XactInfoSponsorDoc _sponsor = null;
    public XactInfoSponsorDoc Sponsor
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        if (_sponsor == null)
        {
          _sponsor = new XactInfoSponsorDoc(this);
        }
        return _sponsor;
      }
      set 
      {
        if (_sponsor == null)
        {
          _sponsor = new XactInfoSponsorDoc(this);
        }
        Sponsor.Assign(value);
      }
    }


    /// <summary>
    /// Splits the stored string on the delimiter, so A\B becomes A and B. When the stored text is
    /// empty, the result is a one-element array holding an empty string, not an empty array.
    /// </summary>
    public string[] GetAttachedReports()
    {
      string sReports = ReadString(TAG_ATTACHED_REPORTS);
      return sReports.Split(REPORT_DELIM_CHAR);
    }

    /// <summary>
    /// Returns the raw delimited string as stored, without splitting; it is marked CanBeNull, so
    /// callers must allow for null.
    /// </summary>
    [CanBeNull]
    internal string AttachedReports
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(TAG_ATTACHED_REPORTS);
      }
    }

    /// <summary>
    /// Replaces the whole list: for A, B and C it writes A\B\C, and an empty array writes an empty
    /// string.
    /// </summary>
    public void SetAttachedReports(string[] reports)
    {
      string xmlText = String.Join(REPORT_DELIM_CHAR.ToString(), reports);
      Write(TAG_ATTACHED_REPORTS, xmlText);
    }

    #endregion

    #region Attributes
    static readonly XMLTag ATTR_CREATED_WITHOUT_ESTIMATE = XMLTagStrings.GetTag("createdWOEstimate");
    public bool CreatedWithoutEstimate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadBool(ATTR_CREATED_WITHOUT_ESTIMATE);
      }
      set
      {
        Write(ATTR_CREATED_WITHOUT_ESTIMATE, value);
      }
    }

    static readonly XMLTag ATTR_IS_COLLABORATION = XMLTagStrings.GetTag("isCollaboration");
    public bool IsCollaboration
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadBool(ATTR_IS_COLLABORATION);
      }
      set
      {
        Write(ATTR_IS_COLLABORATION, value);
      }
    }

    static readonly XMLTag ATTR_XACTINFO_ID = XMLTagStrings.GetTag("xactInfoID");
    public string XactInfoID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_XACTINFO_ID);
      }
      set
      {
        Write(ATTR_XACTINFO_ID, value);
      }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Clears every cached child wrapper so the next access to each property creates a new one.
    /// </summary>
    protected override void DestroySubElements()
    {
      _greetingDoc = null;
      _warrantyDoc = null;
      _warranties = null;
      _sponsor = null;
    }

    /// <summary>
    /// The root tag of the xml doc.
    /// </summary>
    static internal readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HOMESITE");

    /// <summary>
    /// The tag for the sub-element that holds
    /// the list of report names.
    /// </summary>
    static internal readonly XMLTag TAG_ATTACHED_REPORTS = XMLTagStrings.GetTag("attachedReports");

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Appends one name to the stored list. With A\B stored, AttachReport("C") writes A\B\C; with
    /// an empty value it writes just C, so no leading delimiter appears. Duplicates are not
    /// checked, so attaching the same name twice lists it twice.
    /// </summary>
    public void AttachReport(string reportName)
    {
      string attachedReports = ReadString(TAG_ATTACHED_REPORTS);
      if (attachedReports.Length > 0)
        attachedReports += String.Format("{0}{1}", REPORT_DELIM_CHAR, reportName);
      else
        attachedReports += reportName;

      Write(TAG_ATTACHED_REPORTS, attachedReports);

    }
    #endregion
  }
}
