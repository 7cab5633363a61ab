/*
 * Combinable font style bits; BOLD | ITALIC is 3, REGULAR is 0.
 */
using System;

namespace Sketch.Sys
{
    [Flags]
    public enum RenderFontStyle
    {
        REGULAR = 0,
        BOLD = 1,
        ITALIC = 2,
        UNDERLINE = 4,
        STRIKEOUT = 8
    }
}
