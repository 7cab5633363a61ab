/*
 * Holds only a county and state pair as free-text strings.
 */
namespace Jalterel.Core.Project.ClaimDoc {

  public interface IOldCertificationDoc {
    string County { get; set; }

    string State { get; set; }
  }
}
