/*
 * Each angle's value matches the number in its name; Count, 91, is one past the largest and hidden
 * from browsing.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.Interface
{
    public enum DoorAngleID
    {
        [UiName("DOOR_ANGLE_20")]
        ANGLE_20 = 20,
        [UiName("DOOR_ANGLE_45")]
        ANGLE_45 = 45,
        [UiName("DOOR_ANGLE_90")]
        ANGLE_90 = 90,
        [System.ComponentModel.Browsable(false)]
        Count = 91
    };
}
