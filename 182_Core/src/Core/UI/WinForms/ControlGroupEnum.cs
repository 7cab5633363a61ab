using System.Collections.Generic;

namespace Core.UI.WinForms
{
    /// <summary>
    /// Identifies which type of control options we are refering to 
    /// when setting up Control Groups.
    /// </summary>
    public enum ControlGroupEnum
    {
        /// <summary>
        /// Choices on the search panel on the left.
        /// </summary>
        Search = 0,

        /// <summary>
        /// Choices in the Button List on the right, 
        /// (Buttons, Options, or Help).
        /// </summary>
        Buttons,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        SingleRow,
        LogOptionsButton,
        // Named by 029 (Ixrerio.UI.Reporting's estimate list), which no version of the enum held; added at the end, no number moved.
        none,
        esti,
        // Named by 132 (Ixrerio.UI.ThirdParty), which no version of the enum held; added at the end, no number moved.
        READ_ONLY
    }
}
