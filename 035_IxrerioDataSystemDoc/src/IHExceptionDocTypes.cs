/*
 * Distinct bit flags from 1 to 32 that combine by bitwise OR; None is 0.
 */
using System;

namespace Ixrerio.Data.SystemDoc
{
    [Flags]
    public enum IHExceptionDocTypes
    {
        None = 0,
        ImageHide = 1,
        HeaderHide = 2,
        NewHeader = 4,
        ChangeHeader = 8,
        ItemAddition = 16,
        ItemHide = 32
    }
}
