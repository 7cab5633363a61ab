using Sketch.Busi;

namespace Sketch.Busi
{
    /// <summary>
    /// None is zero, so a default value means no roof shape.
    /// </summary>
    public enum PrimTypeEnum
    {
        None,
        Shed,
        Gable,
        Hip,
        Dutch,
        Gambrel,
        Turret,
        Barrel,
        CorniceStrip,           // Surface has an EaveCornice8 for both of its external edges
        CorniceEnd,             // One edge of its surface has an EaveCornice8
    }
}
