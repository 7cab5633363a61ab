/*
 * Occupancy flags per level (basement, first, second, split) with a NumberOfFloorsEnum floor
 * count.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IOccupancyDoc {
    bool Basement { get; set; }

    bool First { get; set; }

    NumberOfFloorsEnum Floors { get; set; }

    bool Second { get; set; }

    bool SplitLevel { get; set; }
  }
}
