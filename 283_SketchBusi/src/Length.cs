namespace Sketch.Busi
{
    /// <summary>
    /// Lengths in sketch units, as SkyNetPrim names them (Length.FOOT, Length.INCH); the tree
    /// lacks the class. The values are Sketch.Interface.Extras.SktUnits'.
    /// </summary>
    public static class Length
    {
        public const double INCH = Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
        public const double FOOT = Sketch.Interface.Extras.SktUnits.SketchUnitsPerFoot;
    }
}
