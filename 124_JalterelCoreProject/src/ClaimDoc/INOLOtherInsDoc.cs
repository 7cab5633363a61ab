/*
 * Flags for other insurance (Any, Building, Contents) plus free-text description.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface INOLOtherInsDoc {
    bool Any { get; set; }

    bool Building { get; set; }

    bool Contents { get; set; }

    string Description { get; set; }
  }
}
