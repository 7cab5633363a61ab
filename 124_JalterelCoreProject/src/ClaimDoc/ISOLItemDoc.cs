/*
 * One row whose value, loss, claim and detail columns are strings, not numbers, plus Bold and
 * PolicyLimit flags.
 */
namespace Jalterel.Core.Project.ClaimDoc {

  public interface ISOLItemDoc {
    string RCDetail { get; set; }

    string ACVDetail { get; set; }

    string Value { get; set; }

    string Loss { get; set; }

    string Claim { get; set; }

    string Description { get; set; }

    bool Bold { get; set; }

    bool PolicyLimit { get; set; }
  }
}
