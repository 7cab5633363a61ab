// --------------------------------------------------------------
namespace Ixrerio.Data.ProjPLShared {
	using System;
	using Core.Sys;
	// --------------------------------------------------------------
  /// <summary>
  /// PL_FEE Payroll Liability Fee Structure
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class PLFeeDoc : BaseFeeDoc {
    /// <summary>
    /// Used only for backward compatibility with previous KIDs which
    /// identified Payroll Liability fees by giving them IDs that were
    /// equal to 1000 PLUS their actual ID.
    /// </summary>
    public const int PLFEE_OFFSET = 1000;
    /// <summary>
    /// IDs are stored as this prefix followed by the number, for example 5 is written as "PLF5".
    /// </summary>
    public const string ID_PREFIX = "PLF";
    // ------------------------------------------------------------
    public PLFeeDoc() : base(TAG_NAME) { }
    public PLFeeDoc([NotNull] PLFeeDoc peer) : base(peer) { }
    // ------------------------------------------------------------
    public override int ID {
      [SchemaMethod(ExcludeFromSchema=true)]
      get {
        string id = IDString;
        // An empty ID string reads as 0. That is also the starting value NextAvailableID compares
        // against, so it adds nothing to the maximum.
        if(id.Length == 0) return 0;
        // Drops the prefix without checking it. Text after it that is not a number throws a
        // FormatException.
        return Convert.ToInt32(id.Substring(ID_PREFIX.Length));
      }
      // The prefix is always added, so values read back with ID_PREFIX in front.
      set { IDString = ID_PREFIX + value; }
    }
    public PLFeeCalcType CalculationType {
      [SchemaMethod(
          Use = SchemaUsage.optional,
          SchemaType = SchemaType.Attribute,
          TypeOfData = TypeOfData.type_enumeration,
          RequiresReview = true
        )]
      get { return (PLFeeCalcType)ReadInt(ATTR_TYPE); }
      // The enum is stored as its int value, so renumbering PLFeeCalcType would change the meaning
      // of saved documents.
      set { Write(ATTR_TYPE, (int)value); }
    }
    // ------------------------------------------------------------
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PL_FEE");
  }
	// --------------------------------------------------------------
}
