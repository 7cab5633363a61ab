/*
 * Holds three float channels that carry either RGB values, clamped to 0..1 when requested, or Lab
 * values built through GetNewLabColor with their own per-channel limits. The == operator compares
 * the channels through SktMathExt.EQ, while Equals compares exact float values. The hash code is
 * taken from each channel scaled by 255 and cast to byte.
 */
using System;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    /// <summary>
    /// Represents all the information needed to identify a Float color.
    /// </summary>
    public class FloatColor : IEquatable<FloatColor>
    {
        #region Public constants
        /// <summary>
        /// Its channels of -1 lie below the 0..1 clamp, so the bounds-checked constructor can never
        /// produce this value.
        /// </summary>
        public static readonly FloatColor NullColor = new FloatColor(-1, -1, -1, false);
        public static readonly FloatColor White = new FloatColor(1, 1, 1, false);
        #endregion

        #region Public fields
        public float Red;
        public float Green;
        public float Blue;
        #endregion

        #region Public methods
        public FloatColor()
        { }

        public FloatColor(float red, float green, float blue, bool checkBounds)
        {
            // With checkBounds each channel is clamped to 0..1, for example 1.3 becomes 1 and -0.2
            // becomes 0. Without it the values are stored as given, which is how Lab values get
            // in.
            if (checkBounds)
            {
                Red = red > 1.0f ? 1.0f : red < 0f ? 0f : red;
                Green = green > 1.0f ? 1.0f : green < 0f ? 0f : green;
                Blue = blue > 1.0f ? 1.0f : blue < 0f ? 0f : blue;
            }
            else
            {
                Red = red;
                Green = green;
                Blue = blue;
            }
        }

        /// <summary>
        /// Method used to generate a new LabColor struct instance.  Bounds checked on each of the channels to fall within
        /// the acceptable range of values.
        /// </summary>
        /// <param name="l">L Value</param>
        /// <param name="a">A Value</param>
        /// <param name="b">B Value</param>
        /// <param name="checkBounds">Flag to perform bounds checking.</param>
        /// <returns>New LabColor instance.</returns>
        public static FloatColor GetNewLabColor(float l, float a, float b, bool checkBounds)
        {
            if (checkBounds)
            {
                // Clamps each channel into its own fixed range, for example a = 120 becomes 96 and
                // b = -130 becomes -126. It then builds the color unchecked, so the 0..1 clamp
                // does not apply.
                l = (l > 100.0f) ? 100.0f : (l < -0.00000006f) ? -0.00000006f : l;
                a = (a > 96f) ? 96f : (a < -88f) ? -88f : a;
                b = (b > 85f) ? 85f : (b < -126f) ? -126f : b;
            }

            return new FloatColor(l, a, b, false);
        }
        #endregion


        #region Operators
        public static bool operator ==(FloatColor lho, FloatColor rho)
        {
            // Two null references are equal. The object casts keep this from calling the operator
            // again.
            if ((object)lho == null && (object)rho == null)
                return true;

            if ((object)lho == null || (object)rho == null)
                return false;

            if (SktMathExt.EQ(lho.Red, rho.Red) && SktMathExt.EQ(lho.Green, rho.Green) && SktMathExt.EQ(lho.Blue, rho.Blue))
                return true;

            return false;
        }

        public static bool operator !=(FloatColor lho, FloatColor rho)
        {
            return !(lho == rho);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so an instance of a derived class never equals a FloatColor
            // here.
            if (obj.GetType() != typeof(FloatColor)) return false;
            return Equals((FloatColor)obj);
        }

        public bool Equals(FloatColor other)
        {
            if ((object)other == null)
                return false;

            if ((object)this == other)
                return true;

            return other.Red.Equals(Red) && other.Green.Equals(Green) && other.Blue.Equals(Blue);
        }

        public override int GetHashCode()
        {
            // For example, Red 0.5 scales to 127.5 and casts to 127.
            var r = ((byte)(Red * 255f)).GetHashCode();
            var g = ((byte)(Green * 255f)).GetHashCode();
            var b = ((byte)(Blue * 255f)).GetHashCode();

            var hashCode = ((r * 397) ^ g) * 397 ^ b;

            return hashCode;
        }
        #endregion
    }
}
