using System;

namespace Sketch.Interface
{
    public interface ISubMenuItemTag
    {
        SubMenuType MenuType { get; set; }
        int Index { get; set; }
    }

    /// <summary>
    /// Values 0 to 4 pick which door or window list Index points into; each list leaves out its
    /// single "All"-style entry, which is passed to routines by itself.
    /// </summary>
    public enum SubMenuType
    {
        None = -1,
	    DoorType = 0,	// only 5 of 6 in the STM list - Elevator used by itself as routine's call parameter
	    DoorStyle  = 1,	// only 3 of 4 in the STM list - Folding used primarily by itself as routine parameter
	    WindowType = 2,	// 8 out of 9 in STM list - "All" (16) used by itself as routine's call parameter
	    WindowStyle =3,	// 8 out of 9 in STM list - "All" (16) used by itself as routine's call parameter
	    WindowShape = 4,// 9 out of 13 in the list - "All" (13) used by itself as routine's call parameter
        /// <summary>
        /// Label and separator entries carry no command, so handlers must skip them rather than use
        /// Index.
        /// </summary>
        SubgroupLabel = 5,// Text only, no command associated, and not selectable. Used to form a group and to show user what STM parameters is related to buttons in this subgroup. 
        Seperator = 6,// A vertical line to mark visual seperation of buttons into subgoups.
        // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
        Window,
    }
}
