/*
 * Open, Add or Duplicate mode; Open is the zero default.
 */
namespace Ixrerio.MP.Proj.Model
{
    public enum RegionalSettingsOpenMode
    {
        Open,
        Add,
        Duplicate
    }
}
