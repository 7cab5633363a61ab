/*
 * Three dimension dialog kinds: room, roof and stair.
 */
namespace EldeRex.Sketch.DimensionDialogs
{
    public enum DimensionDialogType
    {
        Room,
        Roof,
        Stair
    }
}
