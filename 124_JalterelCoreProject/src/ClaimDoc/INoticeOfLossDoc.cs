/*
 * Describes a notice of loss: building, contents, other insurance, adjusters, contacts and
 * property address as get-only sub-documents, plus settable flags, amounts, remarks and copy
 * lines. NOLContactTypes supplies two contact type strings.
 */
using Jalterel.Core.Project.Contact;
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface INoticeOfLossDoc {
    INOLBuildingDoc Building { get; }

    string CatSerialNo { get; set; }

    string CatZone { get; set; }

    INOLContentsDoc Contents { get; }

    string Copy1 { get; set; }

    string Copy2 { get; set; }

    string Copy3 { get; set; }

    /// <summary>
    /// The three Obsolete string members still compile, but each use raises a compiler warning
    /// naming its replacement: ECAdjusterDoc.Name, ForwardedAdjusterDoc.Name or PropertyAddress.
    /// </summary>
    [Obsolete("ECAdjuster is no longer used, use ECAdjusterDoc.Name instead")]
    string ECAdjuster { get; set; }

    double EstimatedLoss { get; set; }

    bool Flood { get; set; }

    [Obsolete("ForwardedAdjuster is no longer used, use ForwardedAdjusterDoc.Name instead")]
    string ForwardedAdjuster { get; set; }

    string LossPayeeAddress { get; set; }

    string MortgageeAddress { get; set; }

    bool Mudslide { get; set; }

    INOLOtherInsDoc OtherInsurance { get; }

    double ProbableLoss { get; set; }

    [Obsolete("PropertyLocation is no longer used, please use PropertyAddress instead.")]
    string PropertyLocation { get; set; }

    string Remarks { get; set; }

    DateTime ReportDate { get; set; }

    double EstimatedFloodLoss { get; set; }

    IAddressDoc PropertyAddress { get; }

    /// <summary>
    /// These adjuster sub-documents are get-only, so callers set name, type, contact methods and
    /// address on the returned objects.
    /// </summary>
    INOLAdjusterDoc ECAdjusterDoc { get; }

    INOLAdjusterDoc ForwardedAdjusterDoc { get; }

    INOLContactsDoc Contacts { get; }
  }

  public static class NOLContactTypes {
    /// <summary>
    /// The two values differ in letter case, so case-sensitive comparisons must use these constants
    /// rather than retyped literals.
    /// </summary>
    public const string PrimaryType = "primary";
    public const string SecondaryType = "Secondary";
  }
}
