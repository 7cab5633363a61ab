/*
 * Wraps one fee entry stored as attributes of an XML element. Each property converts its typed
 * value to or from an attribute through the base ReadString, ReadInt, ReadDouble, ReadBool and
 * Write calls, so no value is held in fields and every get reads the attribute again. The XMLTag
 * statics name those attributes. The properties carry SchemaMethod metadata for schema output,
 * with ID excluded, and ID is the one property backed by no attribute.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
  {
  public class BaseFeeDoc : XactDocContained
    {
    #region Constructors

    /// <summary>
    /// Creates the element under whatever tag the caller supplies.
    /// </summary>
    public BaseFeeDoc (XMLTag tagName) : base (tagName)
      {
      }

    /// <summary>
    /// Hands the peer to the base copy constructor, which does all of the copying.
    /// </summary>
    public BaseFeeDoc ([NotNull] BaseFeeDoc peer) : base (peer)
      {
      }
    #endregion // Constructors

    #region Attributes

    private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag ("id");
    private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag ("desc");
    /// <summary>
    /// Protected, unlike its siblings, so derived fee types can read and write the calcType
    /// attribute themselves.
    /// </summary>
    protected static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag ("calcType");
    private static readonly XMLTag ATTR_TAX_AS = XMLTagStrings.GetTag ("taxAs");
    private static readonly XMLTag ATTR_MAX = XMLTagStrings.GetTag ("max");
    private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag ("amount");
    private static readonly XMLTag ATTR_TAG_NAME = XMLTagStrings.GetTag ("tagName");
    private static readonly XMLTag ATTR_DO_NOT_APPLY_ADDONS = XMLTagStrings.GetTag ("dontApplyAddons");
    #endregion // Attributes

    /// <summary>
    /// Virtual, with a base getter that returns 0 and a setter that discards the value; the stored
    /// id attribute is reached through IDString instead.
    /// </summary>
    public virtual int ID {
      #region Schema
      [SchemaMethod (ExcludeFromSchema = true)]
      #endregion // Schema

      get	{
        return 0;
        }

      set {
        }
      }

    /// <summary>
    /// Raw id attribute as text; protected, so only this class and its subclasses see the stored
    /// string.
    /// </summary>
    protected string IDString {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, 
        RequiresReview = true)]
      #endregion // Schema

      get	{
        return ReadString (ATTR_ID);
        }

      set {
        Write (ATTR_ID, value);
        }
      }

    public string Description {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get	{
        return ReadString (ATTR_DESC);
        }

      set {
        Write (ATTR_DESC, value);
        }
      }

    public PermitFeeTaxAsType TaxAsType {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, 
        Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get	{
        // Stored as the enum's integer value; an int that matches no member still casts without
        // error, because C# enum casts are unchecked.
        return (PermitFeeTaxAsType)ReadInt (ATTR_TAX_AS);
        }

      set {
        Write (ATTR_TAX_AS, (int)value);
        }
      }

    public double Amount {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, 
        Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get	{
        return ReadDouble (ATTR_AMOUNT);
        }

      set {
        Write (ATTR_AMOUNT, value);
        }
      }

    public double Max {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, 
        Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get	{
        return ReadDouble (ATTR_MAX);
        }

      set {
        Write (ATTR_MAX, value);
        }
      }

    public string TagName {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
          Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get {
        return ReadString (ATTR_TAG_NAME);
        }

      set {
        Write (ATTR_TAG_NAME, value);
        }
      }

    /// <summary>
    /// Stored inverted under dontApplyAddons: setting ApplyAddons to true writes false to the
    /// attribute, and the getter negates what it reads back.
    /// </summary>
    public bool ApplyAddons {
      #region Schema
      [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
          Use = SchemaUsage.required, RequiresReview = true)]
      #endregion // Schema

      get {
        return !ReadBool (ATTR_DO_NOT_APPLY_ADDONS);
        }

      set {
        Write (ATTR_DO_NOT_APPLY_ADDONS, !value);
        }
      }
    }
  }
