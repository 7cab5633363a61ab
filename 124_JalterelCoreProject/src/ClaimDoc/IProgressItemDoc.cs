/*
 * One progress item with Description and Amount doubles and a checked flag.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IProgressItemDoc {
    double Description { get; set; }

    double Amount { get; set; }

    bool Checked { get; set; }
  }
}
