/*
 * Flags with power-of-two values, so several members combine into one value.
 */
using System;

namespace Ixrerio.Data.SystemDoc
{
    [Flags]
    public enum IHDocTypes
    {
        None = 0,
        Header = 1,
        Image = 2,
        ItemQuality = 4,
        Data = 8,
        PLItem = 16,
        HotSpot = 32,
        ItemGroup = 64
    }
}
