namespace Ixrerio.Data.ClaimDoc
{
  using System;
  using Core.Sys;
  using Ixrerio.Data.Contact;

  /// <summary>The Advance heading module.</summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class AdvanceDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAdvanceDoc
  {
    /// <summary>
    /// Element name for the advance module; EleTag returns it.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADVANCE");
    /// <summary>
    /// Uses the same attribute names as ISOCSAmountDoc, but they are stored under the ADVANCE
    /// element, so the two do not collide.
    /// </summary>
    internal static readonly XMLTag ATTR_BLDG = XMLTagStrings.GetTag("building");
    internal static readonly XMLTag ATTR_CNTS = XMLTagStrings.GetTag("contents");
    /// <summary>
    /// Boolean flag stored next to the amounts; nothing here links it to whether Building or
    /// Contents hold a value.
    /// </summary>
    internal static readonly XMLTag ATTR_REQ = XMLTagStrings.GetTag("requested");

    /// <summary>Initializes a new instance of the <see cref="AdvanceDoc"/> class.</summary>
    public AdvanceDoc() : base(TAG_NAME)
    {
      // Does nothing.
    }

    /// <summary>Initializes a new instance of the <see cref="AdvanceDoc"/> class.</summary>
    /// <param name="peer">The peer document.</param>
    public AdvanceDoc([NotNull] AdvanceDoc peer) : base(peer)
    {
      // Does nothing.
    }

    /// <summary>Initializes a new instance of the <see cref="AdvanceDoc"/> class.</summary>
    /// <param name="parent">The parent document.</param>
    public AdvanceDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
    {
      // Does nothing.
    }

    /// <summary>Gets or sets the building amount of the advance.</summary>
    public double Building
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_BLDG); }
      set { Write(ATTR_BLDG, value); }
    }

    /// <summary>Gets or sets the contents amount of the advance.</summary>
    public double Contents
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_CNTS); }
      set { Write(ATTR_CNTS, value); }
    }

    /// <summary>Gets or sets a value indicating whether the advance was requested.</summary>
    public bool Requested
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_REQ); }
      set { Write(ATTR_REQ, value); }
    }

    /// <summary>
    /// Fixed to TAG_NAME for every instance of this class.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }
  }
}
