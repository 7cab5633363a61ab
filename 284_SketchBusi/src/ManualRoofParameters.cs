/*
 * Holds the seventeen numeric values for a manually entered roof as one serializable object and
 * exposes them through IManualRoofParameters; the constructor fills every property from its
 * arguments, and nothing else in the class reads or changes them.
 */
using Sketch.Interface;
using System;

namespace Sketch.Busi
{
    /// <summary>
    /// Реализует параметры, необходимы для создания полигонального объекта при ручном вводе
    /// </summary>
    [Serializable]
    public class ManualRoofParameters : IManualRoofParameters
    {
        public double LeftEave { get; set; }
        public double RightEave { get; set; }
        public double EaveOverhang { get; set; }
        public double RakeOverhang { get; set; }
        /// <summary>
        /// The only integer value; every other property is a double.
        /// </summary>
        public int RidgeCount { get; set; }
        /// <summary>
        /// Three distance slots and three height slots are kept whatever RidgeCount holds; this
        /// class does not tie the count to how many slots are filled.
        /// </summary>
        public double RidgeDist1 { get; set; }
        public double RidgeDist2 { get; set; }
        public double RidgeDist3 { get; set; }
        public double RidgeHeight1 { get; set; }
        public double RidgeHeight2 { get; set; }
        public double RidgeHeight3 { get; set; }
        public double HipSlope1 { get; set; }
        public double HipSlope2 { get; set; }
        public double HipBase1 { get; set; }
        public double HipBase2 { get; set; }
        public double DutchHeight1 { get; set; }
        public double DutchHeight2 { get; set; }

        /// <summary>
        /// The parameters follow the order in which the properties are declared, and none has a
        /// default, so callers must pass all seventeen values.
        /// </summary>
        public ManualRoofParameters(
            double leftEave,
            double rightEave,
            double eaveOverhang,
            double rakeOverhang,
            int ridgeCount,
            double ridgeDist1,
            double ridgeDist2,
            double ridgeDist3,
            double ridgeHeight1,
            double ridgeHeight2,
            double ridgeHeight3,
            double hipSlope1,
            double hipSlope2,
            double hipBase1,
            double hipBase2,
            double dutchHeight1,
            double dutchHeight2)
        {
            // Each argument is stored unchanged, with no range or consistency check, so zero or
            // negative values reach the object as given.
            this.LeftEave = leftEave;
            this.RightEave = rightEave;
            this.EaveOverhang = eaveOverhang;
            this.RakeOverhang = rakeOverhang;
            this.RidgeCount = ridgeCount;
            this.RidgeDist1 = ridgeDist1;
            this.RidgeDist2 = ridgeDist2;
            this.RidgeDist3 = ridgeDist3;
            this.RidgeHeight1 = ridgeHeight1;
            this.RidgeHeight2 = ridgeHeight2;
            this.RidgeHeight3 = ridgeHeight3;
            this.HipSlope1 = hipSlope1;
            this.HipSlope2 = hipSlope2;
            this.HipBase1 = hipBase1;
            this.HipBase2 = hipBase2;
            this.DutchHeight1 = dutchHeight1;
            this.DutchHeight2 = dutchHeight2;
        }
    }
}
