/*
 * Describes a building: construction text, family and story counts, impact and basement flags.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface INOLBuildingDoc {
    string Construction { get; set; }

    int Families { get; set; }

    bool Impacted { get; set; }

    bool HasBasement { get; set; }

    int Stories { get; set; }
  }
}
