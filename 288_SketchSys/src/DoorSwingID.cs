/*
 * Door swing hands with UI name keys; Count, hidden from browsing, equals 2.
 */
using Sketch.CoreEnumerations;
using System.ComponentModel;

namespace Sketch.Sys
{
    public enum DoorSwingID
    {
        [UiName("SKWOPEN_LEFT_HAND")]
        LEFT_HAND,

        [UiName("SKWOPEN_RIGHT_HAND")]
        RIGHT_HAND,

        [Browsable(false)]
        Count
    }
}
