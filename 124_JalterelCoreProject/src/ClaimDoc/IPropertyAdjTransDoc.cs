/*
 * Describes a dated form with one boolean per attachment kind, two free attachments each given as
 * a checked flag plus text, and closing comments.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface IPropertyAdjTransDoc {
    DateTime Date { get; set; }

    bool Information { get; set; }

    bool Appraisal { get; set; }

    bool OurFile { get; set; }

    bool Correspondence { get; set; }

    bool Estimate { get; set; }

    bool Inventory { get; set; }

    bool ISOCS { get; set; }

    bool FireReport { get; set; }

    bool OtherAtt1Checked { get; set; }

    /// <summary>
    /// OtherAtt1Text and OtherAtt2Text are set apart from their Checked flags, so text may be
    /// present while its flag is false.
    /// </summary>
    string OtherAtt1Text { get; set; }

    bool ValuationWks { get; set; }

    bool Photos { get; set; }

    bool ExpertsReport { get; set; }

    bool Insurable { get; set; }

    bool ServiceInvoice { get; set; }

    bool OtherAtt2Checked { get; set; }

    string OtherAtt2Text { get; set; }

    string Comments { get; set; }
  }
}
