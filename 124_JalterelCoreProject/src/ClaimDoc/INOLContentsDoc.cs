/*
 * Inherits every building field and adds InBuilding, so contents carry construction, stories and
 * basement data too.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface INOLContentsDoc : INOLBuildingDoc {
    bool InBuilding { get; set; }
  }
}
