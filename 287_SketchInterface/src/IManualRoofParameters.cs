/*
 * Carries the editable numbers for a manually shaped roof: eaves and overhangs, three ridge
 * distance and height slots with a ridge count, and two hip and two Dutch values each.
 */
namespace Sketch.Interface
{
    public interface IManualRoofParameters
    {
        double LeftEave { get; set; }
        double RightEave { get; set; }
        double EaveOverhang { get; set; }
        double RakeOverhang { get; set; }
        /// <summary>
        /// RidgeCount is stored separately from the three fixed ridge slots below.
        /// </summary>
        int RidgeCount { get; set; }
        double RidgeDist1 { get; set; }
        double RidgeDist2 { get; set; }
        double RidgeDist3 { get; set; }
        double RidgeHeight1 { get; set; }
        double RidgeHeight2 { get; set; }
        double RidgeHeight3 { get; set; }
        double HipSlope1 { get; set; }
        double HipSlope2 { get; set; }
        double HipBase1 { get; set; }
        double HipBase2 { get; set; }
        double DutchHeight1 { get; set; }
        double DutchHeight2 { get; set; }
    }
}
