/*
 * Progress report options: one checked flag per section, a day count and inspection contact text;
 * every member is settable.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IProgressRptDoc {
    bool BuildingChecked { get; set; }

    string ContactInspection { get; set; }

    bool FRVChecked { get; set; }

    bool LossOfUseChecked { get; set; }

    int NumDays { get; set; }

    bool OtherChecked { get; set; }

    bool OtherStructChecked { get; set; }

    bool UPPChecked { get; set; }
  }
}
