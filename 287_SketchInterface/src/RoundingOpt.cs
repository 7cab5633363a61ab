using System;

namespace Sketch.Interface
{
    /// <summary>
    /// Struct of values to round to with a display property
    /// </summary>
    [Serializable]
    public struct RoundingOpt
    {
        /// <summary>
        /// Value to round to, paired with the text shown for it; ToString returns Display so a
        /// combo box or list shows the label.
        /// </summary>
        public readonly string Display;
        public readonly double Value;
        public readonly int RoundingEnum;

        public RoundingOpt( string display, double value, int roundingEnum )
        {
            Display = display;
            Value = value;
            RoundingEnum = roundingEnum;
        }

        public override string ToString()
        {
            return Display;
        }
    }
}
