/*
 * Exposes exactly two get-only contact slots, primary and secondary, not a list.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface INOLContactsDoc {
    INOLContactDoc PrimaryContact { get; }

    INOLContactDoc SecondaryContact { get; }
  }
}
