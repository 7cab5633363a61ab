/*
 * A named narrative section holding its instructions and body text as strings.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface INarrSectionDoc {
    string Name { get; set; }

    string Instructions { get; set; }

    string Text { get; set; }
  }
}
