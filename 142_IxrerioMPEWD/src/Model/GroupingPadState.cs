/*
 * Seven pad states; Showing is zero, so an unset field reads Showing, not Unknown (6).
 */
namespace Ixrerio.MP.EWD.Model
{
    public enum GroupingPadState
    {
        Showing,
        Adding,
        Editing,
        ShowingMultiple,
        EditingMultiple,
        Grouping,
        Unknown
    }
}
