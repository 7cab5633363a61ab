/*
 * Wraps XML elements, through XactDoc, as typed documents: a container of previous-loss records
 * matched by claim number, network info with carrier-code checks, and lists of pricing schedules
 * (architect fees, permits, overhead and profit) under XTPricingDoc. Each property reads or writes
 * one attribute named by a static XMLTag through the base ReadString, ReadDouble, ReadInt and
 * Write calls. Child wrappers are built on first access, cached in fields, and dropped by
 * DestroySubElements so the next access builds them again. The collection classes walk their
 * children with cursor documents that GetFirstChild, GetNextChild and GetPrevChild fill in place,
 * so a single cursor object can be moved along the list.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  //  Class to contain previous losses associated with this claim.
  [ClassCertified(NoMonetaryCalculations = true)]
  [SchemaElementAttribute(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.PrevLossXm8Doc")]
  public partial class PrevLossesXm8Doc : XactDoc
  {
    /// <summary>
    /// Internal rather than private, so other types in this assembly can use the same element tag
    /// as this container.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PREV_LOSSES_IXRERIO");

    public PrevLossesXm8Doc() : base(TAG_NAME)
    {
    }
    public PrevLossesXm8Doc(PrevLossesXm8Doc peer) : base(peer)
    {
    }
    public PrevLossesXm8Doc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Replaces by claim number: the new record always ends up last, and at most one existing child
    /// is removed first. The removed child is the first one whose upper-cased claim number matches,
    /// or the first one with an empty claim number, whichever comes first in child order.
    /// </summary>
    public void Add(PrevLossXm8Doc xm8Doc)
    {
      // The cursor is built with this container as its parent, and GetFirstChild and GetNextChild
      // then move it from child to child.
      PrevLossXm8Doc temp = new PrevLossXm8Doc(this);

      // Both sides are upper-cased, so "ab12" and "AB12" count as the same claim.
      var strXm8KeyUpper = xm8Doc.ClaimNumber.ToUpper();

      if (GetFirstChild(temp))
      {
        do
        {
          string claimNumberTemp = temp.ClaimNumber.ToUpper();

          // For example, with children "AB1", "" and "ab1" and a new record "ab1", only the first
          // child is removed; the empty one and the later "ab1" stay, and the new record is
          // appended after them.
          if (claimNumberTemp == strXm8KeyUpper || claimNumberTemp.Length == 0)
          {
            // Remove the existing record because it has no 
            // IXRERIO claim number or the claim numbers are the same
            RemoveChild(temp, null);
            // The loop stops as soon as one child is removed, so the cursor is never moved on from
            // a child that has just been removed.
            break;
          }
        } while (GetNextChild(temp, temp));
      }

      // Make sure that the record goes to the end
      AppendChild(xm8Doc);
    }
    
    /// <summary>
    /// Looks the record up with the same upper-cased claim-number match as Get; if nothing matches,
    /// nothing happens.
    /// </summary>
    public void Remove(string name)
    {
      PrevLossXm8Doc doc;
      if(Get(name, out doc))
      {
        Remove(doc);
      }
    }

    public void Remove(PrevLossXm8Doc doc)
    {
      RemoveChild(doc, null);
    }

    /// <summary>
    /// Count is checked first, so RemoveAllChildren is only called when there are children to
    /// remove.
    /// </summary>
    public void RemoveAll()
    {
      if(Count > 0)
      {
        RemoveAllChildren();
      }
    }

    /// <summary>
    /// Runs the same upper-cased search as Get but returns only whether a match exists. The loop
    /// ends when GetNext sets doc to null and returns false after the last child.
    /// </summary>
    public bool Find(string name)
    {
      PrevLossXm8Doc doc;
      var strXm8KeyUpper = name.ToUpper();

      if(GetFirst(out doc))
      {
        do
        {
          string claimNumberTemp = doc.ClaimNumber.ToUpper();

          if (claimNumberTemp == strXm8KeyUpper)
          {
            return true;
          }
        } while (GetNext(ref doc));
      }

      return false;
    }

    /// <summary>
    /// doc is left on the first child whose claim number matches. On a miss, the final failed
    /// GetNext has already set doc to null, and an empty container also gives null.
    /// </summary>
    public bool Get(string name, out PrevLossXm8Doc doc)
    {
      var strXm8KeyUpper = name.ToUpper();

      if (GetFirst(out doc))
      {
        do
        {
          string claimNumberTemp = doc.ClaimNumber.ToUpper();

          if (claimNumberTemp == strXm8KeyUpper)
          {
            return true;
          }
        } while (GetNext(ref doc));
      }

      return false;
    }

    /// <summary>
    /// Returns a fresh cursor on the first child, or null with false when there are no children, so
    /// callers can test either the result or the reference.
    /// </summary>
    public bool GetFirst(out PrevLossXm8Doc doc)
    {
      // Unlike the cursor in Add, this one is created without a parent; GetFirstChild fills it in.
      PrevLossXm8Doc temp = new PrevLossXm8Doc();

      if (GetFirstChild(temp))
      {
        doc = temp;
        return true;
      }
      doc = null;
      return false;
    }

    /// <summary>
    /// Always hands back a new object for the next child and leaves doc where it was; nextDoc is
    /// null when doc is the last child.
    /// </summary>
    public bool GetNext(PrevLossXm8Doc doc, out PrevLossXm8Doc nextDoc)
    {
      PrevLossXm8Doc temp = new PrevLossXm8Doc();

      if (GetNextChild(doc, temp))
      {
        nextDoc = temp;
        return true;
      }
      nextDoc = null;
      return false;
    }

    /// <summary>
    /// doc is passed by value as the starting point and then receives the result through out, so a
    /// loop can move forward with one variable. After the last child it becomes null, which is what
    /// ends the do-while loops in Find and Get.
    /// </summary>
    public bool GetNext(ref PrevLossXm8Doc doc)
    {
      return GetNext(doc, out doc);
    }

    public bool GetPrev(PrevLossXm8Doc doc, out PrevLossXm8Doc prevDoc)
    {
      PrevLossXm8Doc temp = new PrevLossXm8Doc();

      if (GetPrevChild(doc, temp))
      {
        prevDoc = temp;
        return true;
      }
      prevDoc = null;
      return false;
    }

    /// <summary>
    /// Moves backward with one variable in the same way as GetNext(ref); it becomes null before the
    /// first child.
    /// </summary>
    public bool GetPrev(ref PrevLossXm8Doc doc)
    {
      return GetPrev(doc, out doc);
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }

    /// <summary>
    /// Left out of the schema because it is computed from the children and is not a stored
    /// attribute.
    /// </summary>
    public int Count
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetChildCount();
      }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class PrudentialDoc : XactDoc
  {
    /// <summary>
    /// This element keeps only two string attributes: a company code and a secondary company code.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRUDENTIAL");
    private static readonly XMLTag ATTR_COMPANY_CODE = XMLTagStrings.GetTag("companyCode");
    private static readonly XMLTag ATTR_SECONDARY_COMPANY_CODE = XMLTagStrings.GetTag("secondaryCompanyCode");

    public PrudentialDoc() : base(TAG_NAME)
    {
    }

    public PrudentialDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }

    public void Assign(PrudentialDoc peer)
    {
      // The cast makes the call pick the XactDoc overload; without it, overload resolution would
      // choose this same method and it would recurse without end.
      Assign(peer as XactDoc);
    }


    public string PrudentialCompanyCode
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_COMPANY_CODE);
      }
      set
      {
        Write(ATTR_COMPANY_CODE, value);
      }
    }

    public string SecondaryCompanyCode
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_SECONDARY_COMPANY_CODE);
      }
      set
      {
        Write(ATTR_SECONDARY_COMPANY_CODE, value);
      }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XNetInfoSummaryDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUMMARY");
    private static readonly XMLTag ATTR_GROSS_ESTIMATE = XMLTagStrings.GetTag("grossEstimate");

    public XNetInfoSummaryDoc() : base(TAG_NAME)
    {
    }

    public XNetInfoSummaryDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }

    public void Assign(XNetInfoSummaryDoc peer)
    {
      Assign(peer as XactDoc);
    }

    /// <summary>
    /// Reads and writes a double attribute; how a missing attribute is read depends on ReadDouble.
    /// </summary>
    public double GrossEstimate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadDouble(ATTR_GROSS_ESTIMATE);
      }
      set
      {
        Write(ATTR_GROSS_ESTIMATE, value);
      }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XNetReinspectionInfoDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REINSPECTION_INFO");
    private static readonly XMLTag ATTR_REINSPECTORS_NAME = XMLTagStrings.GetTag("reinspectorsName");

    public XNetReinspectionInfoDoc() : base(TAG_NAME)
    {
    }

    public XNetReinspectionInfoDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Getting or setting this property reads or writes the reinspectorsName attribute.
    /// </summary>
    public string ReinspectosName
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_REINSPECTORS_NAME); }
      set { Write(ATTR_REINSPECTORS_NAME, value); }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XNetInfoDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XACTNET_INFO");
    private static readonly XMLTag ATTR_TRANSACTION_ID = XMLTagStrings.GetTag("transactionId");
    private static readonly XMLTag ATTR_TRANSACTION_ID2 = XMLTagStrings.GetTag("transactionId2");
    private static readonly XMLTag ATTR_PROFILE_COMPANY_CODE = XMLTagStrings.GetTag("carrierId");
    private static readonly XMLTag ATTR_PROFILE_COMPANY_DESC = XMLTagStrings.GetTag("carrierNameForIXRERIO");
    private static readonly XMLTag ATTR_VALUATION_ID = XMLTagStrings.GetTag("valuationId");
    private static readonly XMLTag ATTR_SENDER_ID = XMLTagStrings.GetTag("senderId");
    private static readonly XMLTag ATTR_XAURL = XMLTagStrings.GetTag("XA_URL");
    private static readonly XMLTag ATTR_ROTATION_TRADE = XMLTagStrings.GetTag("rotationTrade");
    private static readonly XMLTag ATTR_ESTIMATE_COUNT = XMLTagStrings.GetTag("estimateCount");
    private static readonly XMLTag ATTR_RECIPIENT_ADDRESS = XMLTagStrings.GetTag("recipientsXNAddress");
    private static readonly XMLTag ATTR_ORIGINAL_TRANSACTION_ID = XMLTagStrings.GetTag("originalTransactionId");

    /// <summary>
    /// These four ids are compared as suffixes of ProfileCompanyCode by IsBraveBexHRP and
    /// IsBraveBexCATGroup, so any prefix in front of an id still counts as a match.
    /// </summary>
    private const string BRAVEBEX_HRP_ID = "1610000";
    private const string BRAVEBEX_STAFF_CCCC_ID = "1613008";
    private const string BRAVEBEX_STAFF_FIELD_ID = "1613009";
    private const string BRAVEBEX_STAFF_DESK_ID = "1613002";

    /// <summary>
    /// Cached child wrappers that the Prudential and XNetReinspectionDoc getters create on first
    /// access.
    /// </summary>
    private PrudentialDoc _prudDoc;
    private XNetReinspectionInfoDoc _xNetReinspectionDoc;

    public XNetInfoDoc() : base(TAG_NAME)
    {
    }

    public XNetInfoDoc(XNetInfoDoc peer) : base(peer)
    {
    }

    public XNetInfoDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    public void Assign(XNetInfoDoc peer)
    {
      Assign(peer as XactDoc);
    }

    /// <summary>
    /// Drops the cached child wrappers so the next Prudential or XNetReinspectionDoc access builds
    /// new ones over the current content.
    /// </summary>
    protected override void DestroySubElements()
    {
      _prudDoc = null;
      _xNetReinspectionDoc = null;
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }

    public string TransactionID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_TRANSACTION_ID);
      }
      set
      {
        Write(ATTR_TRANSACTION_ID, value);
      }
    }

    public string TransactionID2
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_TRANSACTION_ID2);
      }
      set
      {
        Write(ATTR_TRANSACTION_ID2, value);
      }
    }

    public string ProfileCompanyCode
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_PROFILE_COMPANY_CODE);
      }
      set 
      {
        Write(ATTR_PROFILE_COMPANY_CODE, value);
      }
    }

    /// <summary>
    /// True when the carrier id ends with the HRP id, whatever comes before it; left out of the
    /// schema because it is derived from ProfileCompanyCode.
    /// </summary>
    public bool IsBraveBexHRP
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return ProfileCompanyCode.EndsWith(BRAVEBEX_HRP_ID);
      }
    }

    /// <summary>
    /// True only for a non-empty company code that ends in none of the four BraveBex ids. An empty
    /// code always gives false.
    /// </summary>
    public bool IsBraveBexCATGroup
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        if (ProfileCompanyCode.Length > 0)
        {
          if (!ProfileCompanyCode.EndsWith(BRAVEBEX_STAFF_CCCC_ID) &&
              !ProfileCompanyCode.EndsWith(BRAVEBEX_STAFF_FIELD_ID) &&
              !ProfileCompanyCode.EndsWith(BRAVEBEX_STAFF_DESK_ID) &&
              !ProfileCompanyCode.EndsWith(BRAVEBEX_HRP_ID))
          {
            return true;
          }
        }
        return false;
      }
    }

    public string ProfileCompanyDesc
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_PROFILE_COMPANY_DESC);
      }
      set
      {
        Write(ATTR_PROFILE_COMPANY_DESC, value);
      }
    }

    public string SenderID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_SENDER_ID);
      }
      set
      {
        Write(ATTR_SENDER_ID, value);
      }
    }

    /// <summary>
    /// The getter creates the child the first time it is read and keeps it in _prudDoc, so repeated
    /// reads return the same wrapper.
    /// </summary>
    public PrudentialDoc Prudential
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_prudDoc == null)
        {
          _prudDoc = new PrudentialDoc(this);
        }
        return _prudDoc;
      }
      set
      {
        // The setter copies the given document's content into the cached child through Assign
        // instead of replacing the reference, so the wrapper already linked to this parent stays
        // in use.
        Prudential.Assign(value);
      }
    }

    public string ValuationID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_VALUATION_ID);
      }
      set
      {
        Write(ATTR_VALUATION_ID, value);
      }
    }

    /// <summary>
    /// Read-only and created on first access, in the same way as Prudential; callers change the
    /// reinspector's name through the returned child.
    /// </summary>
    public XNetReinspectionInfoDoc XNetReinspectionDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_xNetReinspectionDoc == null)
        {
          _xNetReinspectionDoc = new XNetReinspectionInfoDoc(this);
        }
        return _xNetReinspectionDoc;
      }
    }

    /// <summary>
    /// The schema marks this one as an element, unlike the attribute properties around it, and it
    /// is read with ReadEditorText instead of ReadString; there is no setter.
    /// </summary>
    public string XAURL
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        return ReadEditorText(ATTR_XAURL);
      }
    }

    /// <summary>
    /// This property and the three after it only read their attributes; this class has no setter
    /// for them.
    /// </summary>
    public string RotationTrade
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_ROTATION_TRADE);
      }
    }

    public int EstimateCount
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadInt(ATTR_ESTIMATE_COUNT);
      }
    }

    public string RecipientAddress
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_RECIPIENT_ADDRESS);
      }
    }

    public string OriginalTransactionID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation = "ADDED:4-10-12 devuser 101667 pt8789")]
      get
      {
        return ReadString(ATTR_ORIGINAL_TRANSACTION_ID);
      }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTPricingScheduleDoc : XactDoc
  {
    /// <summary>
    /// Holds the tag given to the two constructors that take one; EleTag returns this field, and
    /// the subclasses override EleTag with their own fixed tags.
    /// </summary>
    private Core.Sys.XMLTag _tag;
    private static readonly XMLTag TAG_PRICING_SCHEDULES = XMLTagStrings.GetTag("XT_PRICING_SCHEDULES");
    private static readonly XMLTag TAG_PRICING_SCHEDULE = XMLTagStrings.GetTag("XT_PRICING_SCHEDULE");
    private static readonly XMLTag TAG_PRICING_SCHEDULE_BEGINNING = XMLTagStrings.GetTag("beginningAmount");
    private static readonly XMLTag TAG_PRICING_SCHEDULE_ENDING = XMLTagStrings.GetTag("endAmount");
    private static readonly XMLTag TAG_PRICING_SCHEDULE_RATE = XMLTagStrings.GetTag("percentageRate");

    public XTPricingScheduleDoc() : base(TAG_PRICING_SCHEDULE)
    {
    }

    public XTPricingScheduleDoc(XMLTag tag) : base(tag)
    {
      _tag = tag;
    }

    public XTPricingScheduleDoc(XTPricingScheduleDoc peer) : base(peer)
    {
    }

    public XTPricingScheduleDoc(XactDoc parent) : base(parent, TAG_PRICING_SCHEDULES)
    {
    }

    public XTPricingScheduleDoc(XactDoc parent, XMLTag tag) : base(parent, tag)
    {
      _tag = tag;
    }

    public void Assign(XTPricingScheduleDoc peer)
    {
      Assign(peer as XactDoc);
    }

    /// <summary>
    /// Returns whatever the constructor stored in _tag, so one class can serve for different
    /// element names.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return _tag; }
    }

    /// <summary>
    /// BeginningAmount is the key that XTPricingSchedulesDoc.Add and Get use to sort and find rows;
    /// EndAmount and PercentageRate are only stored.
    /// </summary>
    public double BeginningAmount
    {
      get { return ReadDouble(TAG_PRICING_SCHEDULE_BEGINNING); }
      set { Write(TAG_PRICING_SCHEDULE_BEGINNING, value); }
    }

    public double EndAmount
    {
      get { return ReadDouble(TAG_PRICING_SCHEDULE_ENDING); }
      set { Write(TAG_PRICING_SCHEDULE_ENDING, value); }
    }
    public double PercentageRate
    {
      get { return ReadDouble(TAG_PRICING_SCHEDULE_RATE); }
      set { Write(TAG_PRICING_SCHEDULE_RATE, value); }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTPricingSchedulesDoc : XactDoc
  {
    private static readonly XMLTag TAG_PRICING_SCHEDULES = XMLTagStrings.GetTag("XT_PRICING_SCHEDULES");

    public XTPricingSchedulesDoc() : base(TAG_PRICING_SCHEDULES)
    {
    }

    public XTPricingSchedulesDoc(XMLTag tag) : base(tag)
    {
    }

    public XTPricingSchedulesDoc(XTPricingSchedulesDoc peer) : base(peer)
    {
    }

    public XTPricingSchedulesDoc(XactDoc parent) : base(parent, TAG_PRICING_SCHEDULES)
    {
    }

    public XTPricingSchedulesDoc(XactDoc parent, XMLTag tag) : base(parent, tag)
    {
    }

    /// <summary>
    /// Keeps the children sorted by ascending BeginningAmount. For example, with rows starting at
    /// 0, 1000 and 5000, adding 2500 puts it before 5000, adding 1000 replaces the existing 1000
    /// row in place, and adding 9000 appends it. Matching uses exact double equality.
    /// </summary>
    public void Add(XTPricingScheduleDoc pricingScheduleDoc)
    {
      // This cursor has no parent and is only used to walk the existing children.
      XTPricingScheduleDoc temp = new XTPricingScheduleDoc();
      var beginningAmount = pricingScheduleDoc.BeginningAmount;

      if (GetFirstChild(temp))
      {
        do
        {
          // Reading the current row's amount once gives the value that both checks below compare
          // against.
          double xactNetBeginningAmount = temp.BeginningAmount;

          // Check if beginning amount matches lower limit
          if (xactNetBeginningAmount == beginningAmount)
          {
            // Replace the existing record
            AddChildBefore(temp, pricingScheduleDoc);
            // The new row is inserted before the old one is removed, because the old row is the
            // anchor that AddChildBefore needs in order to place it.
            RemoveChild(temp, null);
            return;
          }

          // Insert before the first record with a larger beginning amount
          if (xactNetBeginningAmount > beginningAmount)
          {
            AddChildBefore(temp, pricingScheduleDoc);
            return;
          }
        } while (GetNextChild(temp, temp));
      }

      // Make sure that the record goes to the end
      AppendChild(pricingScheduleDoc);
    }

    /// <summary>
    /// Relies on the ascending order that Add keeps and stops early. With rows 0, 1000 and 5000,
    /// searching for 2500 passes 0 and 1000, meets 5000, resets doc and returns false. The caller
    /// supplies doc, which is filled on a hit.
    /// </summary>
    public bool Get(double beginningAmount, XTPricingScheduleDoc doc)
    {
      if (GetFirst(doc))
      {
        do
        {
          var temp = doc.BeginningAmount;
          if (temp == beginningAmount)
          {
            return true;
          }
          if (temp > beginningAmount)
          {
            // On a miss the cursor is reset, so the caller's doc is not left on some unrelated
            // row.
            doc.ResetDoc();
            return false;
          }
        } while (GetNext(doc, doc));
        // Reached when every row's amount is below the one searched for; the cursor is reset here
        // too.
        doc.ResetDoc();
      }
      return false;
    }

    /// <summary>
    /// Positional access that goes straight to GetNthChild, with no ordering or matching involved.
    /// </summary>
    public bool Get(int n, XTPricingScheduleDoc doc)
    {
      return GetNthChild(n, doc);
    }

    public int GetCount()
    {
      return GetChildCount();
    }

    public bool GetFirst(XTPricingScheduleDoc doc)
    {
      return GetFirstChild(doc);
    }

    public bool GetNext(XTPricingScheduleDoc doc, XTPricingScheduleDoc nextDoc)
    {
      return GetNextChild(doc, nextDoc);
    }

    public bool GetPrev(XTPricingScheduleDoc doc, XTPricingScheduleDoc prevDoc)
    {
      return GetPrevChild(doc, prevDoc);
    }

    /// <summary>
    /// A fresh, empty cursor is filled by Get; nothing is removed unless a row with exactly this
    /// beginning amount exists.
    /// </summary>
    public void Remove(double beginningAmount)
    {
      XTPricingScheduleDoc doc = new XTPricingScheduleDoc();
      if (Get(beginningAmount,doc))
      {
        Remove(doc);
      }
    }

    public void Remove(XTPricingScheduleDoc doc)
    {
      RemoveChild(doc, null);
    }

    /// <summary>
    /// Unlike the previous-loss container, this calls RemoveAllChildren without checking the count
    /// first.
    /// </summary>
    public void RemoveAll()
    {
      RemoveAllChildren();
    }

    protected override XMLTag EleTag
    {
      get { return TAG_PRICING_SCHEDULES; }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTOverheadAndProfitDoc : XTPricingScheduleDoc
  {
    private static readonly XMLTag TAG_OVERHEAD_AND_PROFITS = XMLTagStrings.GetTag("XT_OVERHEAD_AND_PROFITS");
    private static readonly XMLTag TAG_OVERHEAD_AND_PROFIT = XMLTagStrings.GetTag("XT_OVERHEAD_AND_PROFIT");

    public XTOverheadAndProfitDoc() : base(TAG_OVERHEAD_AND_PROFIT)
    {
    }

    public XTOverheadAndProfitDoc(XTOverheadAndProfitDoc peer) : base(peer)
    {
    }

    public XTOverheadAndProfitDoc(XactDoc parent): base(parent,TAG_OVERHEAD_AND_PROFITS)
    {
    }

    public void Assign(XTOverheadAndProfitDoc peer)
    {
      // base.Assign resolves to XTPricingScheduleDoc.Assign, which then goes on to the XactDoc
      // overload; the same chain applies in the permit and architect-fee classes below.
      base.Assign(peer);
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_OVERHEAD_AND_PROFIT;
      }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTOverheadAndProfitsDoc : XTPricingSchedulesDoc
  {
    private static readonly XMLTag TAG_OVERHEAD_AND_PROFITS = XMLTagStrings.GetTag("XT_OVERHEAD_AND_PROFITS");

    public XTOverheadAndProfitsDoc() : base(TAG_OVERHEAD_AND_PROFITS)
    {
    }

    public XTOverheadAndProfitsDoc(XTOverheadAndProfitsDoc peer): base(peer)
    {
    }

    public XTOverheadAndProfitsDoc(XactDoc parent): base(parent, TAG_OVERHEAD_AND_PROFITS)
    {
    }

    protected override XMLTag EleTag
    {
      get { return TAG_OVERHEAD_AND_PROFITS; }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTPermitDoc : XTPricingScheduleDoc
  {
    private static readonly XMLTag TAG_PERMITS = XMLTagStrings.GetTag("XT_PERMITS");
    private static readonly XMLTag TAG_PERMIT = XMLTagStrings.GetTag("XT_PERMIT");

    public XTPermitDoc() : base(TAG_PERMIT)
    {
    }

    public XTPermitDoc(XTPermitDoc peer): base(peer)
    {
    }

    public XTPermitDoc(XactDoc parent) : base(parent, TAG_PERMITS)
    {
    }

    public void Assign(XTPermitDoc peer)
    {
      base.Assign(peer);
    }

    protected override XMLTag EleTag
    {
      get { return TAG_PERMIT; }
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTPermitsDoc : XTPricingSchedulesDoc
  {
    private static readonly XMLTag TAG_PERMITS = XMLTagStrings.GetTag("XT_PERMITS");

    public XTPermitsDoc() : base(TAG_PERMITS)
    {
    }

    public XTPermitsDoc(XTPermitsDoc peer) : base(peer)
    {
    }

    public XTPermitsDoc(XactDoc parent) : base(parent, TAG_PERMITS)
    { }

    protected override XMLTag EleTag
    {
      get {return TAG_PERMITS;}
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTArchitectFeeDoc : XTPricingScheduleDoc
  {
    private static readonly XMLTag TAG_ARCHITECT_FEES = XMLTagStrings.GetTag("XT_ARCHITECT_FEES");
    private static readonly XMLTag TAG_ARCHITECT_FEE = XMLTagStrings.GetTag("XT_ARCHITECT_FEE");

    public XTArchitectFeeDoc() : base(TAG_ARCHITECT_FEE)
    {
    }

    public XTArchitectFeeDoc(XTArchitectFeeDoc peer) : base(peer)
    {
    }

    public XTArchitectFeeDoc(XactDoc parent) : base(parent, TAG_ARCHITECT_FEES)
    { }

    public void Assign(XTArchitectFeeDoc peer)
    {
      base.Assign(peer);
    }

    protected override XMLTag EleTag
    {
      get { return TAG_ARCHITECT_FEE;}
    }
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public class XTArchitectFeesDoc : XTPricingSchedulesDoc
  {
    private static readonly XMLTag TAG_ARCHITECT_FEES = XMLTagStrings.GetTag("XT_ARCHITECT_FEES");

    public XTArchitectFeesDoc() : base(TAG_ARCHITECT_FEES)
    {
    }

    public XTArchitectFeesDoc(XTArchitectFeesDoc peer): base(peer)
    {
    }

    public XTArchitectFeesDoc(XactDoc parent): base(parent, TAG_ARCHITECT_FEES)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ARCHITECT_FEES;
      }
    }
  }

  public class XTPricingDoc : XactDocContained
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XT_PRICING_DOC");
    private static readonly XMLTag ATTR_VAL_TYPE = XMLTagStrings.GetTag("valType");
    private XTArchitectFeesDoc _architectFees;
    private XTPermitsDoc _permitsDoc;
    private XTOverheadAndProfitsDoc _op;

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    /// <summary>
    /// Stored as an integer attribute; this class does not check its range.
    /// </summary>
    public int ValuationType
    {
      get { return ReadInt(ATTR_VAL_TYPE); }
      set { Write(ATTR_VAL_TYPE, value); }
    }

    /// <summary>
    /// The getter can never return null: the ?? operator builds the child wrapper and stores it the
    /// first time it is read. PermitsDoc and OP work the same way.
    /// </summary>
    [NotNull]
    public XTArchitectFeesDoc ArchitectFees
    {
      get
      {
          return _architectFees
              ?? (_architectFees = new XTArchitectFeesDoc(this));
      }
    }

    [NotNull]
    public XTPermitsDoc PermitsDoc
    {
      get
      {
          return _permitsDoc
              ?? (_permitsDoc = new XTPermitsDoc(this));
      }
    }

    [NotNull]
    public XTOverheadAndProfitsDoc OP
    {
      get
      {
          return _op
              ?? (_op = new XTOverheadAndProfitsDoc(this));
      }
    }

    /// <summary>
    /// Clears the three cached lists and then lets the base class clear its own children, so the
    /// next access builds new wrappers.
    /// </summary>
    protected override void DestroySubElements()
    {
      _architectFees = null;
      _permitsDoc = null;
      _op = null;

      base.DestroySubElements();
    }

    public XTPricingDoc() : base(TAG_NAME)
    {
    }

    /// <summary>
    /// The peer is marked NotNull; its handling is left entirely to the XactDocContained
    /// constructor.
    /// </summary>
    public XTPricingDoc([NotNull] XactDocContained peer) : base(peer)
    {
    }
  }
}
