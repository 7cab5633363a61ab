/*
 * Dashboard navigation presenter contract, exposing its current MenuItem for reading and writing.
 */
using Ixrerio.MP.Low.Menu;

namespace Ixrerio.MP.Low.Presenter
{
  public interface IDashboardNav
  {
    MenuItem MenuItem { get; set; }
  }
}
