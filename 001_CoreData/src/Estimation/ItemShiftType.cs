/*
 * Lists four ways an item can be shifted: Up, Down, Top or Bottom.
 */
namespace Core.Data.Estimation
{
  public enum ItemShiftType
  {
    Up,
    Down,
    Top,
    Bottom,
  }
}
