using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Converts RGB samples to CIE Lab through linear RGB and XYZ. All settings live in static
    /// fields, so every conversion uses whatever white point, RGB model, curve and adaptation were
    /// set last. Calls that set different parameters must not overlap.
    /// </summary>
    public class LabColor
    {
        #region private member variables

        // static fields

        // RGB to XYZ matrix
        private static readonly Mat4 RgbToXyz = new Mat4();
        /// <summary>
        /// Maps XYZ into a cone-response space for chromatic adaptation. It stays the identity
        /// while the adaptation is None.
        /// </summary>
        private static readonly Mat4 AdaptMat = new Mat4();     /// Color adaptation matrix

        // member private static variables
        private static float _rgbToXyz00, _rgbToXyz01, _rgbToXyz02;
        /// <summary>
        /// Row index is the RGB primary (0 red, 1 green, 2 blue) and column index is the XYZ
        /// component, matching the sums in FloatColorToXyz.
        /// </summary>
        private static float _rgbToXyz10, _rgbToXyz11, _rgbToXyz12;
        private static float _rgbToXyz20, _rgbToXyz21, _rgbToXyz22;


        // xyz to rgb matrix
        private static float _xyzToRgb00, _xyzToRgb01, _xyzToRgb02;
        private static float _xyzToRgb10, _xyzToRgb11, _xyzToRgb12;
        private static float _xyzToRgb20, _xyzToRgb21, _xyzToRgb22;
        /// <summary>
        /// Brings adapted cone responses back to XYZ. It must always be the inverse of AdaptMat, so
        /// both are set together in SetAdaptation.
        /// </summary>
        private static Mat4 _adaptInverseMat = new Mat4();
        private static Mat4 _xyzToRgb = new Mat4();

        // white point of the RGB model
        private static float _rgbWhitePointX, _rgbWhitePointY, _rgbWhitePointZ;

        /// <summary>
        /// Reference white used to normalise XYZ in XyzToLab. Y is kept at 1, so X and Z are
        /// relative to luminance.
        /// </summary>
        private static float _whitePointX;
        private static float _whitePointY;
        private static float _whitePointZ;

        /// <summary>
        /// The sign of this value selects the curve in InverseCompand: positive means a plain power
        /// law, negative means the sRGB curve, and zero means the L* curve. The starting value of 1
        /// leaves samples linear until SetGamma runs.
        /// </summary>
        private static float _gamma = 1f;

        public enum Adaptations : int { Bradford = 0, VonKries = 1, None = 2 };

        private static Adaptations _adaptation;

        #endregion

        /// set essential default parameters for color conversion
        public static void SetDefaultParams()
        {
            // Set default white point to D65, the white of the default RGB model
            SetWhitePoint(5);

            // Set default RGB model
            SetRgbModel(14);

            // Use the sRGB companding curve
            SetGamma(3);

            // No color adaptation
            SetAdaptation(Adaptations.None);
        }



        /// Set the method of color adaptation.
        private static void SetAdaptation(Adaptations adaptation)
        {
            // Resets the matrix first so that no entries from an earlier method remain.
            AdaptMat.Identity();
            _adaptation = adaptation;

            switch (adaptation)
            {
                case Adaptations.Bradford:

                    AdaptMat[0, 0] = 0.8951;
                    AdaptMat[0, 1] = 0.2664;
                    AdaptMat[0, 2] = -0.1614;
                    AdaptMat[1, 0] = -0.7502;
                    AdaptMat[1, 1] = 1.7135;
                    AdaptMat[1, 2] = 0.0367;
                    AdaptMat[2, 0] = 0.0389;
                    AdaptMat[2, 1] = -0.0685;
                    AdaptMat[2, 2] = 1.0296;
                    // The inverse is taken right after the matrix is filled, so the pair stays
                    // consistent.
                    AdaptMat.Inverse3x3(out _adaptInverseMat);
                    break;
                case Adaptations.VonKries:

                    AdaptMat[0, 0] = 0.40024;
                    AdaptMat[0, 1] = 0.7076;
                    AdaptMat[0, 2] = -0.08081;
                    AdaptMat[1, 0] = -0.2263;
                    AdaptMat[1, 1] = 1.16532;
                    AdaptMat[1, 2] = 0.0457;
                    AdaptMat[2, 0] = 0.0;
                    AdaptMat[2, 1] = 0.0;
                    AdaptMat[2, 2] = 0.91822;
                    AdaptMat.Inverse3x3(out _adaptInverseMat);
                    break;
                case Adaptations.None:
                    AdaptMat.Identity();
                    _adaptInverseMat.Identity();
                    break;
            }
        }

        /// Set the type of gamma function, the way it is
        /// constructed. The methods available are:

        /// <c>0</c> is gamma is 1.0
        /// <c>1</c> is gamma is 1.8
        /// <c>2</c> is gamma is 2.2
        /// <c>3</c> is the sRGB companding curve
        /// <c>4</c> is the L* companding curve
        private static void SetGamma(int selector)
        {

            // An unlisted selector leaves _gamma unchanged. The -2.2 and 0 values are only mode
            // flags read by InverseCompand, not exponents.
            switch (selector)
            {
                case 0:
                    _gamma = 1f;
                    break;
                case 1:
                    _gamma = 1.8f;
                    break;
                case 2:       // gamma = 2.2
                    _gamma = 2.2f;
                    break;
                case 3:
                    _gamma = -2.2f;
                    break;
                case 4:
                    _gamma = 0.0f;
                    break;
            }
        }


        /// <summary>
        /// Sets the reference white point of the CIE XYZ transformation

        /// <c>0</c> is A
        /// <c>1</c> is B
        /// <c>2</c> is C
        /// <c>3</c> is D50
        /// <c>4</c> is D55
        /// <c>5</c> is D65
        /// <c>6</c> is D75
        /// <c>8</c> is F2
        /// <c>9</c> is horizon light
        /// <c>10</c> is tungsteng bulb
        /// any other value is E, the uniform energy spectrum
        /// </summary>
        /// <param name="selector"></param>
        private static void SetWhitePoint(int selector)
        {
            // Luminance has white as 1
            _whitePointY = 1.0f;

            // X and Z are tristimulus values scaled so that Y is 1. For example, D50 gives
            // (0.96422, 1, 0.82521).
            switch (selector)
            {
                case 0: // A
                    _whitePointX = 1.09850f;
                    _whitePointZ = 0.35585f;
                    break;

                case 1: // B
                    _whitePointX = 0.99072f;
                    _whitePointZ = 0.85223f;
                    break;

                case 2: // C
                    _whitePointX = 0.98074f;
                    _whitePointZ = 1.18232f;
                    break;

                case 3: // D50
                    _whitePointX = 0.96422f;
                    _whitePointZ = 0.82521f;
                    break;

                case 4: // D55
                    _whitePointX = 0.95682f;
                    _whitePointZ = 0.92149f;
                    break;

                case 5: // D65
                    _whitePointX = 0.95047f;
                    _whitePointZ = 1.08883f;
                    break;

                case 6: // D75
                    _whitePointX = 0.94972f;
                    _whitePointZ = 1.22638f;
                    break;

                case 8: // F2
                    _whitePointX = 0.99186f;
                    _whitePointZ = 0.67393f;
                    break;

                case 9: // horizon light 
                    _whitePointX = 0.95041f;
                    _whitePointZ = 1.08747f;
                    break;

                case 10: // tungsteng bulb
                    _whitePointX = 1.00962f;
                    _whitePointZ = 0.64350f;
                    break;

                default: // Uniform Energy Spectrum, E
                    _whitePointX = 1.00000f;
                    _whitePointZ = 1.00000f;
                    break;
            }
        }

        /// <summary>
        /// Set the chromaticity coordinates of an RGB model. 

        /// These consist of red, green, blue, and neutral point values that
        /// define the space that an RGB value will be mapped to in XYZ.

        /// <c>0</c> is Apple RGB, 
        /// <c>1</c> is CIE RGB [proposed],
        /// <c>3</c> is ColorMatch RGB [proposed],
        /// <c>4</c> is Adobe RGB [1998],
        /// <c>5</c> is CIE RGB [E], 
        /// <c>6</c> is PAL/SECAM RGB, 
        /// <c>7</c> is SMPTE RGB [proposed],
        /// <c>8</c> is HDTV (ITU-R BT.709) / sRGB,
        /// <c>9</c> is S-GAMUT3,
        /// <c>10</c> is S-GAMUT3 (white point reference),
        /// <c>11</c> is ACES2065-1/lin_AP0,
        /// <c>12</c> is ACEScc/lin_AP1,
        /// <c>13</c> is wide Gamut RGB,
        /// <c>14</c> is SMPTE-C RGB / NTSC RGB,
        /// <c>15</c> is D-Gamut
        /// </summary>
        /// <param name="selector"></param>
        private static void SetRgbModel(int selector)
        {
            // Each r/g pair holds the x and y chromaticity of one primary, so z is 1 - x - y.
            float r0, g0, r1, g1, r2, g2;

            // so far only white points x and z are used.
            _rgbWhitePointY = 1.0f;

            switch (selector)
            {
                case 0: // Apple RGB
                    r0 = 0.6400f;
                    g0 = 0.3300f;
                    r1 = 0.2100f;
                    g1 = 0.7100f;
                    r2 = 0.1500f;
                    g2 = 0.0600f;
                    _rgbWhitePointX = 0.95047f;
                    _rgbWhitePointZ = 1.08883f;
                    break;

                case 1: // CIE RGB [proposed]
                    r0 = 0.62500f;
                    g0 = 0.34000f;
                    r1 = 0.28000f;
                    g1 = 0.59500f;
                    r2 = 0.15500f;
                    g2 = 0.07000f;
                    _rgbWhitePointX = 0.95047f;
                    _rgbWhitePointZ = 1.08883f;
                    break;

                case 2:
                    r0 = 0.73470f;
                    g0 = 0.26530f;
                    r1 = 0.21500f;
                    g1 = 0.77500f;
                    r2 = 0.13000f;
                    g2 = 0.03500f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 3: // ColorMatch RGB [proposed]				
                    r0 = 0.68880f;
                    g0 = 0.31120f;
                    r1 = 0.19860f;
                    g1 = 0.75510f;
                    r2 = 0.12650f;
                    g2 = 0.03520f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 4: // Adobe RGB [1998].	
                    r0 = 0.64000f;
                    g0 = 0.33000f;
                    r1 = 0.28000f;
                    g1 = 0.65000f;
                    r2 = 0.15000f;
                    g2 = 0.06000f;
                    _rgbWhitePointX = 0.95047f;
                    _rgbWhitePointZ = 1.08883f;
                    break;

                case 5: // CIE RGB [E]
                    r0 = 0.73500f;
                    g0 = 0.26500f;
                    r1 = 0.27400f;
                    g1 = 0.71700f;
                    r2 = 0.16700f;
                    g2 = 0.00900f;
                    _rgbWhitePointX = 1.00000f;
                    _rgbWhitePointZ = 1.00000f;
                    break;

                case 6: // PAL/SECAM RGB 
                    r0 = 0.63000f;
                    g0 = 0.34000f;
                    r1 = 0.29500f;
                    g1 = 0.60500f;
                    r2 = 0.15000f;
                    g2 = 0.07500f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 7: // SMPTE RGB [proposed]	
                    r0 = 0.69600f;
                    g0 = 0.30000f;
                    r1 = 0.21500f;
                    g1 = 0.76500f;
                    r2 = 0.13000f;
                    g2 = 0.03500f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 8: // HDTV (ITU-R BT.709) / sRGB	
                    r0 = 0.6700f;
                    g0 = 0.3300f;
                    r1 = 0.2100f;
                    g1 = 0.7100f;
                    r2 = 0.1400f;
                    g2 = 0.0800f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 9: // S-GAMUT3	
                    r0 = 0.69500f;
                    g0 = 0.30500f;
                    r1 = 0.26000f;
                    g1 = 0.70000f;
                    r2 = 0.11000f;
                    g2 = 0.00500f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 10: // S-GAMUT3(white point reference)
                    r0 = 0.67000f;
                    g0 = 0.33000f;
                    r1 = 0.21000f;
                    g1 = 0.71000f;
                    r2 = 0.14000f;
                    g2 = 0.08000f;
                    _rgbWhitePointX = 0.98074f;
                    _rgbWhitePointZ = 1.18232f;
                    break;

                case 11: // ACES2065-1/lin_AP0
                    r0 = 0.64000f;
                    g0 = 0.33000f;
                    r1 = 0.29000f;
                    g1 = 0.60000f;
                    r2 = 0.15000f;
                    g2 = 0.06000f;
                    _rgbWhitePointX = 0.95047f;
                    _rgbWhitePointZ = 1.08883f;
                    break;

                case 12: // ACEScc/lin_AP1
                    r0 = 0.73470f;
                    g0 = 0.26530f;
                    r1 = 0.15960f;
                    g1 = 0.84040f;
                    r2 = 0.03660f;
                    g2 = 0.00010f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                case 13: // Wide Gamut RGB
                    r0 = 0.63000f;
                    g0 = 0.34000f;
                    r1 = 0.310000f;
                    g1 = 0.59500f;
                    r2 = 0.15500f;
                    g2 = 0.07000f;
                    _rgbWhitePointX = 0.95047f;
                    _rgbWhitePointZ = 1.08883f;
                    break;

                case 14: // SMPTE-C RGB / NTSC RGB
                    r0 = 0.64000f;
                    g0 = 0.33000f;
                    r1 = 0.30000f;
                    g1 = 0.60000f;
                    r2 = 0.15000f;
                    g2 = 0.06000f;
                    _rgbWhitePointX = 0.95047f;
                    _rgbWhitePointZ = 1.08883f;
                    break;

                case 15: // D-Gamut
                    r0 = 0.73500f;
                    g0 = 0.26500f;
                    r1 = 0.11500f;
                    g1 = 0.82600f;
                    r2 = 0.15700f;
                    g2 = 0.01800f;
                    _rgbWhitePointX = 0.96422f;
                    _rgbWhitePointZ = 0.82521f;
                    break;

                default:
                    r0 = g0 = r1 = g1 = r2 = g2 = 0.0f;
                    _rgbWhitePointX = _rgbWhitePointZ = 0.0f;
                    break;
            }

            // Each row holds one primary's XYZ for Y = 1: (x/y, 1, z/y). For x = 0.64 and y =
            // 0.33, the row is (1.939, 1, 0.0909).
            Mat4 tempMat = new Mat4();
            tempMat.Identity();                             // 3x3 identity
            tempMat[0, 0] = r0 / g0;
            tempMat[1, 0] = r1 / g1;
            tempMat[2, 0] = r2 / g2;
            tempMat[0, 1] = 1.0;
            tempMat[1, 1] = 1.0;
            tempMat[2, 1] = 1.0;
            tempMat[0, 2] = (1.0 - r0 - g0) / g0;
            tempMat[1, 2] = (1.0 - r1 - g1) / g1;
            tempMat[2, 2] = (1.0 - r2 - g2) / g2;
            // Solving against the white point gives the luminance scale of each primary, so that
            // full-scale R = G = B sums to the RGB white.
            tempMat.Inverse3x3(out Mat4 transformMat);

            // The scale for each primary is the white point multiplied by the inverse matrix. The
            // results tempX, tempY and tempZ are the scales for red, green and blue.
            var tempX = _rgbWhitePointX * transformMat[0, 0] + _rgbWhitePointY * transformMat[1, 0] + _rgbWhitePointZ * transformMat[2, 0];
            var tempY = _rgbWhitePointX * transformMat[0, 1] + _rgbWhitePointY * transformMat[1, 1] + _rgbWhitePointZ * transformMat[2, 1];
            var tempZ = _rgbWhitePointX * transformMat[0, 2] + _rgbWhitePointY * transformMat[1, 2] + _rgbWhitePointZ * transformMat[2, 2];

            // Each primary's row is multiplied by its own scale. The red scale goes with row 0,
            // the green scale with row 1 and the blue scale with row 2.
            _rgbToXyz00 = (float)(tempX * tempMat[0, 0]);
            _rgbToXyz10 = (float)(tempY * tempMat[1, 0]);
            _rgbToXyz20 = (float)(tempZ * tempMat[2, 0]);

            _rgbToXyz01 = (float)(tempX * tempMat[0, 1]);
            _rgbToXyz11 = (float)(tempY * tempMat[1, 1]);
            _rgbToXyz21 = (float)(tempZ * tempMat[2, 1]);

            _rgbToXyz02 = (float)(tempX * tempMat[0, 2]);
            _rgbToXyz12 = (float)(tempY * tempMat[1, 2]);
            _rgbToXyz22 = (float)(tempZ * tempMat[2, 2]);

            RgbToXyz[0, 0] = _rgbToXyz00;
            RgbToXyz[0, 2] = _rgbToXyz02;
            RgbToXyz[0, 1] = _rgbToXyz01;
            RgbToXyz[1, 0] = _rgbToXyz10;
            RgbToXyz[1, 1] = _rgbToXyz11;
            RgbToXyz[1, 2] = _rgbToXyz12;
            RgbToXyz[2, 0] = _rgbToXyz20;
            RgbToXyz[2, 1] = _rgbToXyz21;
            RgbToXyz[2, 2] = _rgbToXyz22;
            // The Mat4 copy is transposed and inverted to give the XYZ-to-RGB direction. The float
            // fields above keep the untransposed layout.
            RgbToXyz.Transpose();
            RgbToXyz.Inverse3x3(out _xyzToRgb);

            // The inverse is cached in float fields so it can be read without going through the
            // matrix indexer.
            _xyzToRgb00 = (float)_xyzToRgb[0, 0];
            _xyzToRgb10 = (float)_xyzToRgb[1, 0];
            _xyzToRgb20 = (float)_xyzToRgb[2, 0];

            _xyzToRgb01 = (float)_xyzToRgb[0, 1];
            _xyzToRgb11 = (float)_xyzToRgb[1, 1];
            _xyzToRgb21 = (float)_xyzToRgb[2, 1];

            _xyzToRgb02 = (float)_xyzToRgb[0, 2];
            _xyzToRgb12 = (float)_xyzToRgb[1, 2];
            _xyzToRgb22 = (float)_xyzToRgb[2, 2];

        }

        /// <summary>
        /// Converting the RGB color space to a CIE LAB color space.
        /// </summary>
        /// <param name="rgbPlanes"></param>
        /// <returns></returns>
        public static float[][] RgbPlanesToLabColorPlanes(RgbPlanes rgbPlanes)
        {
            // Resets all static parameters on every call. Any earlier setting is overwritten
            // before the planes are converted.
            SetDefaultParams();
            int width = rgbPlanes.Width;
            int height = rgbPlanes.Height;
            // Each output row interleaves L, a, b per pixel, so it is width * 3 wide. Column 2
            // lands at indices 6, 7 and 8.
            var labColorPlanes = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(width * 3, height);

            for (int row = 0; row < height; row++)
            {
                var colorPlaneIndex = 0;
                for (int colIndex = 0; colIndex < width; colIndex++)
                {
                    // The planes are indexed in the order plane, row, column. Planes 0, 1 and 2
                    // are read as red, green and blue, with values in [0..1].
                    float red = rgbPlanes[0][row][colIndex];
                    float green = rgbPlanes[1][row][colIndex];
                    float blue = rgbPlanes[2][row][colIndex];

                    FloatColorToLabColor(red, green, blue,
                        out float labColorL, out float labColorA, out float labColorB);

                    labColorPlanes[row][colorPlaneIndex] = labColorL;
                    labColorPlanes[row][colorPlaneIndex + 1] = labColorA;
                    labColorPlanes[row][colorPlaneIndex + 2] = labColorB;

                    colorPlaneIndex += 3;
                }
            }

            return labColorPlanes;
        }

        /// <summary>
        /// Converting a color from RGB to Lab. 

        /// RGB color space variables are taken as being in the range [0..1.0] 
        /// </summary>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        /// <param name="outL"></param>
        /// <param name="outA"></param>
        /// <param name="outB"></param>
        public static void FloatColorToLabColor(float red, float green, float blue,
            out float outL, out float outA, out float outB)
        {
            // Relies on parameters set by an earlier SetDefaultParams or the individual setters.
            FloatColorToXyz(red, green, blue, out float outX, out float outY, out float outZ);
            XyzToLab(outX, outY, outZ, out outL, out outA, out outB);
        }



        /// <summary>
        /// Convert RGB range of [0..1.0] to XYZ
        /// </summary>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        /// <param name="outX"></param>
        /// <param name="outY"></param>
        /// <param name="outZ"></param>
        private static void FloatColorToXyz(float red, float green, float blue,
            out float outX, out float outY, out float outZ)
        {
            // uses fractional proportionality between [0..1f] rather than [0..255]
            float redInverse = InverseCompand(red);
            float greenInverse = InverseCompand(green);
            float blueInverse = InverseCompand(blue);

            // Companding must be removed first, because the matrix only applies to linear light.
            outX = redInverse * _rgbToXyz00 + greenInverse * _rgbToXyz10 + blueInverse * _rgbToXyz20;
            outY = redInverse * _rgbToXyz01 + greenInverse * _rgbToXyz11 + blueInverse * _rgbToXyz21;
            outZ = redInverse * _rgbToXyz02 + greenInverse * _rgbToXyz12 + blueInverse * _rgbToXyz22;

            // Skipped when there is no adaptation. In that case the matrix result is used
            // directly, and its white is taken as the Lab reference white.
            if (_adaptation != Adaptations.None)
            {
                // The destination and source whites are moved into cone space so they can be
                // compared channel by channel.
                var tempX = _whitePointX * AdaptMat[0, 0] + _whitePointY * AdaptMat[1, 0] + _whitePointZ * AdaptMat[2, 0];
                var tempY = _whitePointX * AdaptMat[0, 1] + _whitePointY * AdaptMat[1, 1] + _whitePointZ * AdaptMat[2, 1];
                var tempZ = _whitePointX * AdaptMat[0, 2] + _whitePointY * AdaptMat[1, 2] + _whitePointZ * AdaptMat[2, 2];

                var rgbTempX = _rgbWhitePointX * AdaptMat[0, 0] + _rgbWhitePointY * AdaptMat[1, 0] + _rgbWhitePointZ * AdaptMat[2, 0];
                var rgbTempY = _rgbWhitePointX * AdaptMat[0, 1] + _rgbWhitePointY * AdaptMat[1, 1] + _rgbWhitePointZ * AdaptMat[2, 1];
                var rgbTempZ = _rgbWhitePointX * AdaptMat[0, 2] + _rgbWhitePointY * AdaptMat[1, 2] + _rgbWhitePointZ * AdaptMat[2, 2];

                var cieXyzColorX = outX * AdaptMat[0, 0] + outY * AdaptMat[1, 0] + outZ * AdaptMat[2, 0];
                var cieXyzColorY = outX * AdaptMat[0, 1] + outY * AdaptMat[1, 1] + outZ * AdaptMat[2, 1];
                var cieXyzColorZ = outX * AdaptMat[0, 2] + outY * AdaptMat[1, 2] + outZ * AdaptMat[2, 2];

                // Each cone channel is scaled by the ratio of destination white to source white.
                // This maps the RGB white onto the Lab reference white.
                cieXyzColorX *= tempX / rgbTempX;
                cieXyzColorY *= tempY / rgbTempY;
                cieXyzColorZ *= tempZ / rgbTempZ;

                // Multiplying by the inverse adaptation matrix returns the scaled cone responses
                // to XYZ.
                outX = (float)(cieXyzColorX * _adaptInverseMat[0, 0] + cieXyzColorY * _adaptInverseMat[1, 0] + cieXyzColorZ * _adaptInverseMat[2, 0]);
                outY = (float)(cieXyzColorX * _adaptInverseMat[0, 1] + cieXyzColorY * _adaptInverseMat[1, 1] + cieXyzColorZ * _adaptInverseMat[2, 1]);
                outZ = (float)(cieXyzColorX * _adaptInverseMat[0, 2] + cieXyzColorY * _adaptInverseMat[1, 2] + cieXyzColorZ * _adaptInverseMat[2, 2]);
            }
        }



        /// <summary>
        /// Convert XYZ into Lab color values using a white reference signal
        /// </summary>
        /// <param name="cieXyzColorX"></param>
        /// <param name="cieXyzColorY"></param>
        /// <param name="cieXyzColorZ"></param>
        /// <param name="outL"></param>
        /// <param name="outA"></param>
        /// <param name="outB"></param>
        private static void XyzToLab(float cieXyzColorX, float cieXyzColorY, float cieXyzColorZ,
            out float outL, out float outA, out float outB)
        {
            // Normalising by the reference white makes that white map to L = 100 with a = b = 0.
            float tempX = cieXyzColorX / _whitePointX;
            float tempY = cieXyzColorY / _whitePointY;    // Note that _whitePointY == 1f
            float tempZ = cieXyzColorZ / _whitePointZ;

            // 0.008856452 is (6/29)^3 and 903.2963 is 24389/27, the CIE constants. Below the
            // threshold, the linear segment meets the cube root at the same value, which keeps the
            // curve continuous. For t = 0 it gives 16/116, so L = 0.
            float tempX3rd = tempX > 0.008856452f ? (float)(Math.Pow(tempX, 0.333333f)) : (903.2963f * tempX + 16f) / 116f;
            float tempY3rd = tempY > 0.008856452f ? (float)(Math.Pow(tempY, 0.333333f)) : (903.2963f * tempY + 16f) / 116f;
            float tempZ3rd = tempZ > 0.008856452f ? (float)(Math.Pow(tempZ, 0.333333f)) : (903.2963f * tempZ + 16f) / 116f;

            // For Y = 1 the cube root is 1, so L = 116 - 16 = 100. For Y = 0.18, L is about 49.5.
            outL = 116 * tempY3rd - 16f;
            // a and b are zero whenever the normalised X, Y and Z are equal, which covers every
            // neutral grey.
            outA = 500 * (tempX3rd - tempY3rd);
            outB = 200 * (tempY3rd - tempZ3rd);
        }


        /// <summary>
        /// Reverse the companding of a color component
        /// </summary>
        /// <param name="companded"></param>
        /// <returns></returns>
        private static float InverseCompand(float companded)
        {
            double nonCompanded;

            // Negative inputs are mirrored in every branch, so out-of-range values keep their sign
            // and are not turned into NaN by Math.Pow.
            if (_gamma > 0.0f)
            {
                if (companded >= 0.0f)
                {
                    nonCompanded = (float)(Math.Pow(companded, _gamma));
                }
                else
                {
                    nonCompanded = (float)(-Math.Pow(-companded, _gamma));
                }
            }
            else if (_gamma < 0.0f)
            {
                var linear = 1.0f;

                if (companded < 0.0f)
                {
                    linear = -1.0f;
                    companded = -companded;
                }

                // In the sRGB linear toe, 0.04045 / 12.92 is about 0.00313. Above the toe, 0.5
                // maps to ((0.555) / 1.055)^2.4, about 0.214.
                if (companded <= 0.04045f)
                {
                    nonCompanded = companded / 12.92f;
                }
                else
                {
                    nonCompanded = Math.Pow((companded + 0.055) / 1.055, 2.4);
                }

                nonCompanded *= linear;
            }
            else
            {
                var linear = 1.0f;

                if (companded < 0.0)
                {
                    linear = -1.0f;
                    companded = -companded;
                }

                // The L* curve treats the input as L* / 100. Below 0.08 (L* = 8) it is linear,
                // using 2700 / 24389 = 100 / (24389 / 27).
                if (companded <= 0.0800f)               //  L* companding function
                {
                    nonCompanded = 2700.0 * companded / 24389.0;
                }
                else
                {
                    // The polynomial expands to (100c + 16)^3 / 116^3, since 1560896 = 116^3. For
                    // c = 1 it gives 116^3 / 116^3 = 1.
                    nonCompanded = ((1000000 * companded + 480000) * companded + 76800) * companded + 4096;
                    nonCompanded /= 1560896.0;
                }

                nonCompanded *= linear;
            }

            return ((float)nonCompanded);
        }


    }
}
