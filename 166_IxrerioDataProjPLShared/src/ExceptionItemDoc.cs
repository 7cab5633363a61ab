/*
 * Three nested XML document levels: ExceptionItemsListDoc holds ExceptionItemsDoc entries keyed by
 * Name, and each of those holds ExceptionItemDoc entries keyed by Category. Every level returns
 * its own XMLTag from EleTag, and the attribute properties read and write through the base Read
 * and Write methods. Setting a key attribute also calls ResortPositionFromStringAttribute on that
 * same attribute, so the entry is placed again by its new key. An exception entry records a
 * category, a selector list and which of those selectors to tax.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
  {
  [ClassCertified (NoMonetaryCalculations = true)]
  public partial class ExceptionItemDoc : XactDocContained
    {
    /// <summary>
    /// Says how the selectors in SelectorsList are treated; only InList and NotInList are stored by
    /// name.
    /// </summary>
    public enum SelectorsToTaxType
      {
      All,
      InList,
      NotInList
      }

    private const string ATTR_VALUE_ITT_IN_LIST = "InList";
    private const string ATTR_VALUE_ITT_NOT_IN_LIST = "NotInList";
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("EXCEPTION");

    private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag ("cat");
    private static readonly XMLTag ATTR_SEL_LIST = XMLTagStrings.GetTag ("selList");
    private static readonly XMLTag ATTR_ITEMS_TO_TAX = XMLTagStrings.GetTag ("selsToTax");

    public ExceptionItemDoc()
      : base (TAG_NAME)
      {
      }

    public ExceptionItemDoc (ExceptionItemDoc peer)
      : base (peer)
      {
      }

    /// <summary>
    /// Tells the base which element tag this level owns.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    public void Assign (ExceptionItemDoc peer)
      {
      base.Assign (peer);
      }

    public string Category {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
          Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get {
        return ReadString (ATTR_CAT);
        }

      // Writes first and then resorts by the same attribute, keeping the entry's position in step
      // with its new key.
      set
        {
        Write (ATTR_CAT, value);
        ResortPositionFromStringAttribute (ATTR_CAT);
        }
      }

    public SelectorsToTaxType SelectorsToTax {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
          Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get {
        // Matched exactly and case-sensitively: "InList" and "NotInList" map to their members,
        // while empty or differently cased text such as "inlist" falls through to All.
        string val = ReadString (ATTR_ITEMS_TO_TAX);
        switch (val)
          {
          case ATTR_VALUE_ITT_IN_LIST:
            return SelectorsToTaxType.InList;

          case ATTR_VALUE_ITT_NOT_IN_LIST:
            return SelectorsToTaxType.NotInList;
          }
        return SelectorsToTaxType.All;
        }

      set
        {
        switch (value)
          {
          case SelectorsToTaxType.InList:
            Write (ATTR_ITEMS_TO_TAX, ATTR_VALUE_ITT_IN_LIST);
            break;
          case SelectorsToTaxType.NotInList:
            Write (ATTR_ITEMS_TO_TAX, ATTR_VALUE_ITT_NOT_IN_LIST);
            break;
          // All is stored as an empty string, which the getter reads back as All; an out-of-range
          // enum value is stored the same way.
          default:
            Write (ATTR_ITEMS_TO_TAX, "");
            break;
          }
        }
      }

    /// <summary>
    /// Key for this entry within its ExceptionItemsDoc.
    /// </summary>
    public override string GetKey()
      {
      return Category;
      }

    public string SelectorsList {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
          Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get {
        return ReadString (ATTR_SEL_LIST);
        }

      set {
        Write (ATTR_SEL_LIST, value);
        }
      }
    }

  //======================================================================
  //======================================================================
  //======================================================================
  //======================================================================
  //======================================================================

  [ClassCertified (NoMonetaryCalculations = true)]
  public partial class ExceptionItemsDoc : XactDocContainer<ExceptionItemDoc>
    {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("EXCEPTION_ITEMS");
    private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

    public ExceptionItemsDoc()
      : base (TAG_NAME)
      {
      }

    public ExceptionItemsDoc ([NotNull] ExceptionItemsDoc peer)
      : base (peer)
      {
      }

    /// <summary>
    /// Creates the list attached to a parent document under the EXCEPTION_ITEMS tag.
    /// </summary>
    public ExceptionItemsDoc ([NotNull] XactDoc parent)
      : base (parent, TAG_NAME)
      {
      }

    protected override XMLTag EleTag => TAG_NAME;

    public void Assign (ExceptionItemsDoc peer)
      {
      base.Assign (peer);
      }

    public string Name {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get {
        return ReadString (ATTR_NAME);
        }

      // Follows the same write-then-resort order as Category, keyed here by name.
      set {
        Write (ATTR_NAME, value);
        ResortPositionFromStringAttribute (ATTR_NAME);
        }
      }

    public override string GetKey() 
      {
      return Name;
      }
    }

  //======================================================================
  //======================================================================
  //======================================================================
  //======================================================================
  //======================================================================

  [ClassCertified (NoMonetaryCalculations = true)]
  public class ExceptionItemsListDoc : XactDocContainer<ExceptionItemsDoc>
    {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("EXCEPTIONS_ITEMS_LIST");

    public ExceptionItemsListDoc()
      : base (TAG_NAME)
      {
      }

    public ExceptionItemsListDoc ([NotNull] ExceptionItemsListDoc peer)
      : base (peer)
      {
      }

    /// <summary>
    /// Uses the same parent-attaching form as ExceptionItemsDoc, under EXCEPTIONS_ITEMS_LIST.
    /// </summary>
    public ExceptionItemsListDoc ([NotNull] XactDoc parent)
      : base (parent, TAG_NAME)
      {
      }

    protected override XMLTag EleTag => TAG_NAME;
    }
  }
