/*
 * Kinds of action item a presenter can show: button or toggle.
 */
namespace Ixrerio.MP.Low.Presenter
{
  public enum ActionItemType
  {
    Button,
    ToggleButton
  }
}
