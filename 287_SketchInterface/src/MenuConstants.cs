/*
 * Defines one shared integer constant, Int32.MaxValue, that marks a menu separator.
 */
using System;

namespace Sketch.Interface
{
  public class MenuConstants
  {
    #region Constants
    public const int MENU_SEPARATOR = Int32.MaxValue;
    #endregion Constants
  }
}
