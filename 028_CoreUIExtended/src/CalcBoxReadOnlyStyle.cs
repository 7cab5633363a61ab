// Written for the build from its callers: CalcBox.ReadOnlyStyle/SetReadOnlyStyle (tests each style as a flag)
// and 195's ItemActivity, which gives its read-only price boxes the Window style.
using System;

namespace Core.UI.Extended
{
    /// <summary>
    /// How a read-only CalcBox looks; the styles combine.
    /// </summary>
    [Flags]
    public enum CalcBoxReadOnlyStyle
    {
        None = 0,
        /// <summary>The calculator button is covered.</summary>
        HideButton = 1,
        /// <summary>The button goes and the value takes its width.</summary>
        ShiftValue = 2,
        /// <summary>The box leaves the tab order.</summary>
        NoTabStop = 4,
        /// <summary>The border is hidden.</summary>
        HideBorder = 8,
        /// <summary>Shown as plain window text: no button (the value takes its place), border or tab stop (a guess from the name).</summary>
        Window = ShiftValue | NoTabStop | HideBorder
    }
}
