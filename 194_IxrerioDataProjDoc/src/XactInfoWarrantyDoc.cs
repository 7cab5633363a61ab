/*
 * Wraps one MHSWARRANTY element, used both as an entry in XactInfoWarrantiesDoc and as the single
 * Warranty child of XactInfoDoc. Every property maps to one tag and reads or writes it straight
 * through the base helpers, with no validation or derived values. All values are attributes except
 * Notes, which is element editor text. Property names do not always match their tags, so the tag
 * fields, not the names, decide where values are stored.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class XactInfoWarrantyDoc : XactDocContained
  {
    #region Constructors
    public XactInfoWarrantyDoc() : base(TAG_NAME)
    {
    }

    public XactInfoWarrantyDoc(XactInfoWarrantyDoc peer) : base(peer)
    {
    }

    /// <summary>
    /// Ties the new entry to a parent XactDoc, as XactInfoDoc.Warranty does; the parameterless
    /// constructor above builds a detached one instead.
    /// </summary>
    public XactInfoWarrantyDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    #endregion

    #region Attributes

    /// <summary>
    /// The root tag of the xml doc.
    /// </summary>
    static internal readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MHSWARRANTY");

    /// <summary>
    /// The crDate/crUser and lmDate/lmUser pairs each hold a date-time and a user string; nothing
    /// in this class writes them except their own setters.
    /// </summary>
    static internal readonly XMLTag ATTR_CRDATE = XMLTagStrings.GetTag("crDate");
    public XWDateTime CRDate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDateTime(ATTR_CRDATE);
      }
      set
      {
        Write(ATTR_CRDATE, value);
      }
    }

    static internal readonly XMLTag ATTR_CRUSER = XMLTagStrings.GetTag("crUser");
    public string CRUser
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_CRUSER);
      }
      set
      {
        Write(ATTR_CRUSER, value);
      }
    }

    static internal readonly XMLTag ATTR_FEATURES = XMLTagStrings.GetTag("features");
    public string Features
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_FEATURES);
      }
      set
      {
        Write(ATTR_FEATURES, value);
      }
    }

    /// <summary>
    /// The id attribute is a plain string; this class neither generates it nor checks that it is
    /// unique among entries in the container.
    /// </summary>
    static internal readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
    public string ID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_ID);
      }
      set
      {
        Write(ATTR_ID, value);
      }
    }

    static internal readonly XMLTag ATTR_LENGTH = XMLTagStrings.GetTag("length");
    /// <summary>
    /// Stored as an integer with no unit of its own; LengthUnit holds the unit as free text, so the
    /// two need to be set together for the value to make sense.
    /// </summary>
    public int Length
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadInt(ATTR_LENGTH);
      }
      set
      {
        Write(ATTR_LENGTH, value);
      }
    }

    static internal readonly XMLTag ATTR_LENGTH_UNIT = XMLTagStrings.GetTag("lengthUnit");
    /// <summary>
    /// Free-text unit for Length; nothing here converts Length when this changes.
    /// </summary>
    public string LengthUnit
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_LENGTH_UNIT);
      }
      set
      {
        Write(ATTR_LENGTH_UNIT, value);
      }
    }

    static internal readonly XMLTag ATTR_LM_DATE = XMLTagStrings.GetTag("lmDate");
    /// <summary>
    /// Read through ReadDateTime like crDate; neither date is updated when other properties change.
    /// </summary>
    public XWDateTime LMDate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDateTime(ATTR_LM_DATE);
      }
      set
      {
        Write(ATTR_LM_DATE, value);
      }
    }


    static internal readonly XMLTag ATTR_LM_USER = XMLTagStrings.GetTag("lmUser");
    public string LMUser
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_LM_USER);
      }
      set
      {
        Write(ATTR_LM_USER, value);
      }
    }

    static internal readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
    public string Name
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_NAME);
      }
      set
      {
        Write(ATTR_NAME, value);
      }
    }

    static internal readonly XMLTag ATTR_NUM_OR_TYPE = XMLTagStrings.GetTag("numOrType");
    public string NumberOrType
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_NUM_OR_TYPE);
      }
      set
      {
        Write(ATTR_NUM_OR_TYPE, value);
      }
    }

    /// <summary>
    /// Objects and Features are single strings; any list structure inside them is left to callers.
    /// </summary>
    static internal readonly XMLTag ATTR_OBJECTS = XMLTagStrings.GetTag("objects");
    public string Objects
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_OBJECTS);
      }
      set
      {
        Write(ATTR_OBJECTS, value);
      }
    }

    static internal readonly XMLTag ATTR_PROVIDER = XMLTagStrings.GetTag("provider");
    public string Provider
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_PROVIDER);
      }
      set
      {
        Write(ATTR_PROVIDER, value);
      }
    }

    /// <summary>
    /// The purchase tags are declared together here, and their names differ from the properties
    /// that use them: purchName backs PurchaseLocation, purchAddress backs PurchaseLocationAddress,
    /// and purchURL backs PurchaseLocationURL.
    /// </summary>
    static internal readonly XMLTag ATTR_PURCH_ADDR = XMLTagStrings.GetTag("purchAddress");
    static internal readonly XMLTag ATTR_PURCH_DATE = XMLTagStrings.GetTag("purchDate");

    static internal readonly XMLTag ATTR_PURCH_NAME = XMLTagStrings.GetTag("purchName");
    static internal readonly XMLTag ATTR_PURCH_PRICE = XMLTagStrings.GetTag("purchPrice");
    static internal readonly XMLTag ATTR_PURCH_URL = XMLTagStrings.GetTag("purchURL");

    /// <summary>
    /// Unlike CRDate and LMDate, this goes through ReadDate and WriteDate rather than ReadDateTime
    /// and Write, so its stored form follows those date helpers.
    /// </summary>
    public XWDateTime PurchaseDate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDate(ATTR_PURCH_DATE);
      }
      set
      {
        WriteDate(ATTR_PURCH_DATE, value);
      }
    }

    public string PurchaseLocation
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_PURCH_NAME);
      }
      set
      {
        Write(ATTR_PURCH_NAME, value);
      }
    }


    public string PurchaseLocationAddress
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_PURCH_ADDR);
      }
      set
      {
        Write(ATTR_PURCH_ADDR, value);
      }
    }


    public string PurchaseLocationURL
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_PURCH_URL);
      }
      set
      {
        Write(ATTR_PURCH_URL, value);
      }
    }

    /// <summary>
    /// Stored as a double attribute; unlike PrevLossXm8Doc.GrossEstimate, no MaxInclusive bound is
    /// declared in its schema attribute.
    /// </summary>
    public double PurchasePrice
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadDouble(ATTR_PURCH_PRICE);
      }
      set
      {
        Write(ATTR_PURCH_PRICE, value);
      }
    }

    static internal readonly XMLTag ELE_NOTES = XMLTagStrings.GetTag("NOTES");
    /// <summary>
    /// Kept as element editor text under NOTES, which makes it the only value in this class that is
    /// not an attribute.
    /// </summary>
    public string Notes
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        return ReadEditorText(ELE_NOTES);
      }
      set
      {
        WriteEditorText(ELE_NOTES, value);
      }
    }

    #endregion

    #region Overrides
    protected override XMLTag EleTag
    {
      get 
      {
        return TAG_NAME;
      }
    }
    #endregion


  }
}
