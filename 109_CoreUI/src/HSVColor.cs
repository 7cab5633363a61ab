using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Core.Sys;
namespace Core.UI
{
    /// <summary>
    /// Structure for HSV colors.
    /// </summary>
    public struct HSVColor
    {
        /// <summary>
        /// The max value of a byte.  This is used for conversions
        /// </summary>
        private const byte BYTE_MAX = 255;

        ///<summary>
        /// Hue value, zero-six
        ///</summary>
        public float Hue;
        ///<summary>
        /// How much color, zero-one
        ///</summary>
        public float Saturation;
        ///<summary>
        /// Brightness, zero-one
        ///</summary>
        public float Value;


        #region toRGB
        /// <summary>
        /// Converts an RGB color to an HSV color
        /// </summary>
        /// <param name="rgb">The RGB color to convert</param>
        /// <returns>The corresponding HSV color</returns>
        //   Formulas from http://en.wikipedia.org/wiki/HSL_color_space 
        public static HSVColor FromRGB(Color rgb)
        {
            return FromRgbBytes(rgb.R, rgb.G, rgb.B);
        }

        /// <summary>
        /// Converts an RGB color to an HSV color
        /// </summary>
        /// <param name="redByte">The byte value of the red color to convert</param>
        /// <param name="greenByte">The byte value of the green color to convert</param>
        /// <param name="blueByte">The byte value of the blue color to convert</param>
        /// <returns>The corresponding HSV color</returns>
        public static HSVColor FromRgbBytes(byte redByte, byte greenByte, byte blueByte)
        {
            HSVColor rt = new HSVColor();

            float fMax = 0;
            float fMin = 0;
            float red = (float)redByte / BYTE_MAX;
            float green = (float)greenByte / BYTE_MAX;
            float blue = (float)blueByte / BYTE_MAX;

            // The three tests pick the largest channel whatever the order; on ties any equal
            // channel gives the same value.
            if (red >= green)
                fMax = red;
            if (green > red)
                fMax = green;
            if (blue > fMax)
                fMax = blue;

            if (red <= green)
                fMin = red;
            if (green < red)
                fMin = green;
            if (blue < fMin)
                fMin = blue;

            float diff = fMax - fMin;
            rt.Value = fMax;// v
            // Black has no largest channel to divide by, so saturation is forced to 0.
            if (fMax == 0)
                rt.Saturation = 0;
            else
                rt.Saturation = diff / fMax; // s

            // Greys (saturation 0) also have diff 0, so this branch keeps the divisions below from
            // dividing by zero.
            if (rt.Saturation == 0)
                rt.Hue = 0; // it is really undefined
            else
            {
                // Each dominant channel owns a 2-wide sector, starting at 0, 2 or 4. For pure blue
                // (0,0,255): diff 1, hue = 4 + (0 - 0) / 1 = 4.
                if (red == fMax)
                {
                    rt.Hue = (green - blue) / diff;
                }
                else if (green == fMax)
                {
                    rt.Hue = 2 + (blue - red) / diff;
                }
                else
                {
                    rt.Hue = 4 + (red - green) / diff;
                }

                // When red is largest and blue is above green, the hue falls below zero. For
                // example (255,0,128) gives about -0.5, which is shifted here to about 5.5,
                // keeping hue in 0..6.
                if (SysMath.IsNegative(rt.Hue))
                    rt.Hue = rt.Hue + 6;
            }

            return rt;
        }

        /// <summary>
        /// Converts HSV to RGB, and returns it as a color in bytes
        /// </summary>
        /// <param name="RedByte">The red value, between 0 and 255</param>
        /// <param name="GreenByte">The green value, betweent 0 and 255</param>
        /// <param name="BlueByte">The blue value, between 0 and 255</param>
        //   Formulas from http://en.wikipedia.org/wiki/HSL_color_space 
        public void ToRgbBytes(
              out byte RedByte
            , out byte GreenByte
            , out byte BlueByte)
        {
            float red = 0;
            float green = 0;
            float blue = 0;
            if (Saturation == 0)
            {
                red = Value;
                green = Value;
                blue = Value;
            }
            else
            {
                // A hue of exactly 6 is the same angle as 0. This writes back to Hue so the sector
                // index stays within 0..5.
                if (Hue == 6)
                    Hue = 0;

                // Example: Hue 1.25, S 1, V 1 gives floor 1 and frac 0.25. Then fv1 = 0, fv2 =
                // 0.75 and fv3 = 0.25, so case 1 yields (0.75, 1, 0).
                float floor = (int)Hue;
                float frac = Hue - floor;
                float fv1 = Value * (1 - Saturation);
                float fv2 = Value * (1 - (Saturation * frac));
                float fv3 = Value * (1 - (Saturation * (1 - frac)));

                // A hue below 0 or above 6 matches no case, so red, green and blue stay 0 and the
                // result is black.
                switch ((int)floor)
                {
                    case 0: // "Red"
                        red = Value;
                        green = fv3;
                        blue = fv1;
                        break;
                    case 1: // "Yellow"
                        red = fv2;
                        green = Value;
                        blue = fv1;
                        break;
                    case 2: // "Green"
                        red = fv1;
                        green = Value;
                        blue = fv3;
                        break;
                    case 3:
                        red = fv1;
                        green = fv2;
                        blue = Value;
                        break;
                    case 4: // "Blue"
                        red = fv3;
                        green = fv1;
                        blue = Value;
                        break;
                    case 5: // Magenta
                        red = Value;
                        green = fv1;
                        blue = fv2;
                        break;
                }
            }

            // Convert.ToByte rounds to the nearest whole number, with halves going to even. A
            // result outside 0..255 throws OverflowException, which happens when Value or
            // Saturation is outside 0..1.
            RedByte = Convert.ToByte(red * BYTE_MAX);
            GreenByte = Convert.ToByte(green * BYTE_MAX);
            BlueByte = Convert.ToByte(blue * BYTE_MAX);
        }

        /// <summary>
        /// Converts HSV to RGB
        /// </summary>
        /// <returns></returns>
        public Color ToRGB()
        {
            byte red;
            byte green;
            byte blue;

            ToRgbBytes(out red, out green, out blue);
            return Color.FromArgb(red, green, blue);
        }
        #endregion
    }
}
