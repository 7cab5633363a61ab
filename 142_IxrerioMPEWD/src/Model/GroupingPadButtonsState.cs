/*
 * Bit flags for three buttons; AllOn, 0x0007, equals Button1On | Button2On | Button3On (1 + 2 +
 * 4).
 */
using System;
namespace Ixrerio.MP.EWD.Model
{
    [Flags]
    public enum GroupingPadButtonsState
    {
        AllOff = 0x0000,
        Button1On = 0x0001,
        Button2On = 0x0002,
        Button3On = 0x0004,
        AllOn = 0x0007,
    }
}
