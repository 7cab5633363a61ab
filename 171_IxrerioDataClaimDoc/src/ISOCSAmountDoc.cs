#region Imports

using System;

using Ixrerio.Data.Contact;

using Core.Sys;

#endregion

namespace Ixrerio.Data.ClaimDoc
{
  /// <summary>Building, contents, other, stock and use amounts stored under a given tag.</summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class ISOCSAmountDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IISOCSAmountDoc
  {
    #region Fields

    //constants
    internal static readonly XMLTag ATTR_BLDG = XMLTagStrings.GetTag("building");
    /// <summary>
    /// The same tag names are reused by every instance; only the enclosing element, chosen by the
    /// tag given to the constructor, tells the amount sets apart.
    /// </summary>
    internal static readonly XMLTag ATTR_CNTS = XMLTagStrings.GetTag("contents");
    internal static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag("other");
    internal static readonly XMLTag ATTR_STOCK = XMLTagStrings.GetTag("stock");
    internal static readonly XMLTag ATTR_USE = XMLTagStrings.GetTag("use");
    /// <summary>
    /// Element tag this instance is stored under; EleTag returns it, so one class can serve several
    /// amount sets under different element names.
    /// </summary>
    private readonly XMLTag _tag;

    #endregion

    #region Constructors, Destructors, Cloner

    //constructors
    /// <summary>Initializes a new instance of the <see cref="ISOCSAmountDoc"/> class.</summary>
    /// <param name="tag">The tag.</param>
    public ISOCSAmountDoc(XMLTag tag) : base(tag)
    {
      _tag = tag;
    }

    /// <summary>Initializes a new instance of the <see cref="ISOCSAmountDoc"/> class.</summary>
    /// <param name="peer">The peer document.</param>
    public ISOCSAmountDoc(ISOCSAmountDoc peer) : base(peer)
    {
      // Copying takes the peer's element tag, so the copy is stored under the same element name as
      // its source.
      _tag = peer.EleTag;
    }

    /// <summary>Initializes a new instance of the <see cref="ISOCSAmountDoc"/> class.</summary>
    /// <param name="parent">The parent document.</param>
    /// <param name="tag">The tag.</param>
    public ISOCSAmountDoc(XactDoc parent, XMLTag tag) : base(parent, tag)
    {
      // The tag goes both to the base constructor and to this field, so EleTag reports the same
      // name that was used to create the element.
      _tag = tag;
    }

    #endregion

    #region Properties

    /// <summary>Gets or sets the building amount.</summary>
    public double Building
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_BLDG); }
      set { Write(ATTR_BLDG, value); }
    }

    /// <summary>Gets or sets the contents amount.</summary>
    public double Contents
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_CNTS); }
      set { Write(ATTR_CNTS, value); }
    }

    /// <summary>Gets or sets the other amount.</summary>
    public double Other
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_OTHER); }
      set { Write(ATTR_OTHER, value); }
    }

    /// <summary>Gets or sets the stock amount.</summary>
    public double Stock
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_STOCK); }
      set { Write(ATTR_STOCK, value); }
    }

    /// <summary>Gets or sets the use amount.</summary>
    public double Use
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_USE); }
      set { Write(ATTR_USE, value); }
    }

    /// <summary>
    /// Returns the tag given at construction, unlike the other heading modules, which return a
    /// fixed TAG_NAME.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return _tag; }
    }

    #endregion
  }
}
