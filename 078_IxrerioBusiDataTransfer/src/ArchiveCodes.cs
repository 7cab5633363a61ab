/*
 * Gives each DataTransfer document type a two-letter archive code, turns a code into a localized
 * display label, and maps SmartObjectTypeEnum values onto those codes. The two methods are linked
 * through the codes: SmartObjectTypeToArchiveCode produces a code, and GetDisplayName turns a code
 * into a label. Both methods return String.Empty when they find no match instead of throwing, so
 * callers must check for an empty result. Only the Type of Loss label depends on runtime state,
 * through the IXm8State argument.
 */
using System;
using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer {
  /// <summary>
  /// Codes for the various document types known to DataTransfer
  /// </summary>
  static class ArchiveCodes {
    /// <summary>
    /// The estimate document type code
    /// </summary>
    internal const string Estimate = "ES";
    /// <summary>
    /// The price list document type code
    /// </summary>
    internal const string PriceList = "PL";
    /// <summary>
    /// Each code is a plain two-letter string; for a code to work end to end it needs a case in
    /// GetDisplayName to get a label and a case in SmartObjectTypeToArchiveCode to be produced from
    /// an object type, or that step yields an empty string.
    /// </summary>
    internal const string Xperts = "XP";
    internal const string Macro = "MC";
    internal const string CompanyHeader = "CH";
    internal const string Contractor = "CO";
    internal const string ClaimRep = "ER";
    internal const string GroupCode = "GC";
    internal const string ModelOpeningStatement = "MO";
    internal const string PCA = "PC";
    internal const string PriceNote = "PN";
    internal const string Reference = "RE";
    internal const string Agency = "AG";
    internal const string TypeOfLoss = "TL";
    internal const string Coverage = "CV";
    internal const string UnitType = "UN";
    internal const string Sketch = "SK";
    internal const string PriceListFilter = "PF";
    internal const string Assignment = "XA";
    internal const string Contact = "CT";
    internal const string Company = "CP";
    internal const string NoteTemplate = "NT";
    internal const string ReportTemplate = "TR";
    internal const string ProjMgmtTemplate = "PT";
    internal const string ProjMgmtResource = "PR";
    internal const string ProjMgmtSchedule = "PS";
    internal const string Tag = "TG";
    internal const string ProcessActivity = "PA";
    /// <summary>
    /// Return a display name for the given code
    /// </summary>
    internal static string GetDisplayName(string code, [NotNull] Ixrerio.Interface.ITables.IXm8State xm8State) {
      // A C# string switch compares ordinally and is case sensitive, so "es" does not match
      // Estimate; a null code matches no case and falls through to default.
      switch (code) {
        case Estimate: return RS.DATA_TRANS_PROJECT;
        case PriceList: return RS.DATA_TRANS_PL;
        // ReportTemplate ("TR") and Xperts ("XP") share one label, so two different codes can show
        // the same text and the label alone can't tell them apart.
        case ReportTemplate:
        case Xperts: return RS.DATA_TRANS_REPORT_TEMPLATE;
        case Macro: return RS.DATA_TRANS_MACRO;
        case CompanyHeader: return RS.DATA_TRANS_CO_HEADER;
        case Contractor: return RS.DATA_TRANS_CONTRACTOR;
        case ClaimRep: return RS.DATA_TRANS_ESTIMATOR;
        case GroupCode: return RS.DATA_TRANS_GROUP_CODE_PLURAL;
        case ModelOpeningStatement: return RS.DATA_TRANS_MOS_SINGLE;
        case PCA: return RS.DATA_TRANS_EBRCB;
        case PriceNote: return RS.DATA_TRANS_PRICE_NOTE;
        case Reference: return RS.DATA_TRANS_REF;
        case Agency: return RS.AGENCY;
        case Contact: return RS.DATA_TRANS_CONTACT;
        case Company: return RS.DATA_TRANS_COMPANY;
        // The label depends on xm8State: if it is non-null and reports GbaP as available, the
        // type-of-estimate string is returned; a null state goes to the else branch and returns
        // the Type of Loss string instead of throwing, despite the NotNull attribute.
        case TypeOfLoss:
          if (xm8State != null && xm8State.IsAvailable(AvailableEnum.GbaP)) {
            return RS.DATATRANSFER_TYPE_OF_ESTIMATE;
          } else {
            return RS.DATA_TRANS_TOL;
          }
        case Coverage: return RS.DATA_TRANS_COVERAGE;
        case UnitType: return RS.DATA_TRANS_UNIT_TYPE;
        case Sketch: return RS.DATA_TRANS_SKT_TEMPLATE;
        case PriceListFilter: return RS.DATA_TRANS_PL_FILTER;
        case ProcessActivity: return RS.DATA_TRANS_PROCESS_ACTIVITY;
        case Assignment: return RS.DATA_TRANS_EST_ASSIGN;
        case NoteTemplate: return RS.DATA_TRANS_NOTE_TEMPLATE;
        case ProjMgmtTemplate: return RS.DATA_TRANS_PROJMGMT_TEMPLATE;
        case ProjMgmtResource: return RS.DATA_TRANS_PROJMGMT_RESOURCE;
        case Tag: return RS.TAGS_OPTION;
        // Any code without its own case here, known or unknown, gets an empty label rather than an
        // exception.
        default: return String.Empty;
      }
    }
    /// <summary>
    /// Convert a SmartObjectType to the corresponding DataTransfer Archive code
    /// </summary>
    internal static string SmartObjectTypeToArchiveCode(SmartObjectTypeEnum type) {
      // Several enum values share one code, so the mapping can't be reversed: Estimate310 and
      // EstimateBackup both give "ES", and PriceList300 gives "PL" like PriceList.
      switch (type) {
        // All ten estimate variants, including the backup type, are treated as one Estimate
        // archive type.
        case SmartObjectTypeEnum.Estimate:
        case SmartObjectTypeEnum.Estimate300:
        case SmartObjectTypeEnum.Estimate310:
        case SmartObjectTypeEnum.Estimate320:
        case SmartObjectTypeEnum.EstimateBackup:
        case SmartObjectTypeEnum.Estimate340:
        case SmartObjectTypeEnum.Estimate350:
        case SmartObjectTypeEnum.Estimate360:
        case SmartObjectTypeEnum.Estimate370:
        case SmartObjectTypeEnum.Estimate380:
        return Estimate;
        case SmartObjectTypeEnum.PriceList:
        case SmartObjectTypeEnum.PriceList300:
        return PriceList;
        case SmartObjectTypeEnum.CompanyHeaderTable: return CompanyHeader;
        // RoyalityRate maps to the TypeOfLoss code "TL", so its display label then follows the
        // xm8State check in GetDisplayName.
        case SmartObjectTypeEnum.RoyalityRate: return TypeOfLoss;
        case SmartObjectTypeEnum.CoverageTable: return Coverage;
        case SmartObjectTypeEnum.ContractorTable: return Contractor;
        case SmartObjectTypeEnum.ClaimRep: return ClaimRep;
        case SmartObjectTypeEnum.ClaimGroupCode: return GroupCode;
        case SmartObjectTypeEnum.MacroTable:
        return Macro;
        case SmartObjectTypeEnum.ModelOpeningStatement: return ModelOpeningStatement;
        case SmartObjectTypeEnum.PriceNoteTable: return PriceNote;
        case SmartObjectTypeEnum.PCA: return PCA;
        case SmartObjectTypeEnum.ReferenceTable: return Reference;
        case SmartObjectTypeEnum.UnitTypeTable: return UnitType;
        case SmartObjectTypeEnum.Sketch: return Sketch;
        case SmartObjectTypeEnum.PriceListFilter: return PriceListFilter;
        case SmartObjectTypeEnum.Xperts: return Xperts;
        case SmartObjectTypeEnum.AgencyTable: return Agency;
        case SmartObjectTypeEnum.ProcessActivityTable: return ProcessActivity;
        case SmartObjectTypeEnum.ContactTable: return Contact;
        case SmartObjectTypeEnum.CompanyTable: return Company;
        case SmartObjectTypeEnum.NoteTemplate: return NoteTemplate;
        case SmartObjectTypeEnum.TagTable: return Tag;
        case SmartObjectTypeEnum.ReportTemplate4: return ReportTemplate;
        case SmartObjectTypeEnum.ProjMgmtTemplate: return ProjMgmtTemplate;
        case SmartObjectTypeEnum.ProjMgmtResource: return ProjMgmtResource;
        case SmartObjectTypeEnum.ProjMgmtSchedule: return ProjMgmtSchedule;
        // Unlisted enum values break out of the switch and reach the empty-string return below;
        // passing that result to GetDisplayName also gives String.Empty, so an empty result still
        // shows there was no match after both steps.
        default:
        break;
      }
      return String.Empty;
    }
  }
}
