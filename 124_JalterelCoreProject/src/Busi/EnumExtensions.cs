/*
 * Turns claim-validity, yes/no, settlement-method and inspection-type enum values into display
 * text taken from resource strings, and turns yes/no display text back into its enum. Each
 * ToDisplay is a plain switch whose default returns an empty string for values it does not list.
 * The yes/no pair uses Pricelist.Busi.Strings.GetYesNoDisplay in both directions, so text produced
 * by ToDisplay maps back to the same enum value.
 */
using System;

namespace Jalterel.Core.Project.Busi
{
  public static class EnumExtensions
  {
    public static string ToDisplay(this ClaimValidityEnum value)
    {
      switch (value)
      {
        case ClaimValidityEnum.PART_REPUDIATED:
          return ResourceStrings.Data.RS.PART_REPUDIATED;

        case ClaimValidityEnum.REFER:
          return ResourceStrings.Data.RS.REFER;

        case ClaimValidityEnum.REPUDIATED:
          return ResourceStrings.Data.RS.REPUDIATED;

        case ClaimValidityEnum.VALID:
          return ResourceStrings.Data.RS.VALID;

        case ClaimValidityEnum.WITHDRAWN:
          return ResourceStrings.Data.RS.WITHDRAWN;

        // Reached by values with no case here, such as an integer cast to the enum that names no
        // member.
        default:
          return String.Empty;
      }
    }

    public static string ToDisplay(this YesNoEnum value)
    {
      switch (value)
      {
        case YesNoEnum.NO:
          return Pricelist.Busi.Strings.GetYesNoDisplay(false);

        case YesNoEnum.YES:
          return Pricelist.Busi.Strings.GetYesNoDisplay(true);

        default:
          return String.Empty;
      }
    }

    public static string ToDisplay(this MethodOfSettlementEnum value)
    {
      switch (value)
      {
        case MethodOfSettlementEnum.CASH:
          return ResourceStrings.Data.RS.CASH;

        case MethodOfSettlementEnum.DIY:
          return ResourceStrings.Data.RS.DIY;

        case MethodOfSettlementEnum.NONE:
          return ResourceStrings.Data.RS.NONE;

        case MethodOfSettlementEnum.OWN_CONTRACTOR:
          return ResourceStrings.Data.RS.OWN_CONTRACTOR;

        case MethodOfSettlementEnum.ROK:
          return ResourceStrings.Data.RS.ROK;

        default:
          return String.Empty;
      }
    }

    public static string ToDisplay(this InspectionTypeEnum value)
    {
      switch (value)
      {
        case InspectionTypeEnum.INSPECTION_ONLY:
          return ResourceStrings.Data.RS.INSPECTION_ONLY;

        case InspectionTypeEnum.INSPECTION_AND_REPAIR:
          return ResourceStrings.Data.RS.INSPECTION_AND_REPAIR;

        default:
          return String.Empty;
      }
    }

    public static YesNoEnum YesNoDisplayToEnum(string value)
    {
      // String.Equals(string) is an ordinal, case-sensitive match, so text differing only in case
      // does not match; a null value throws before any comparison.
      if (value.Equals(Pricelist.Busi.Strings.GetYesNoDisplay(false)))
        return YesNoEnum.NO;
      if (value.Equals(Pricelist.Busi.Strings.GetYesNoDisplay(true)))
        return YesNoEnum.YES;

      // Text matching neither display string falls through to EMPTY rather than throwing.
      return YesNoEnum.EMPTY;
    }
  }
}
