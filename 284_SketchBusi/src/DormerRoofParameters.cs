namespace Sketch.Busi
{
    /// <summary>
    /// A class to hold the parameters from a dormer roof.
    /// </summary>
    public class DormerRoofParameters
    {
        /// <summary>
        /// Stored as given; the constructor does not check ranges or units.
        /// </summary>
        public double EaveHeight {get;set; }
        public double Slope {get;set; }
        public double EaveOverhang {get;set; }
        public double RakeOverhang {get;set; }

        public DormerRoofParameters(double eaveHeight, double slope, double overhangEave, double overhangRake)
        {
            EaveHeight = eaveHeight;
            Slope = slope;
            EaveOverhang = overhangEave;
            RakeOverhang = overhangRake;
        }
    }
}
