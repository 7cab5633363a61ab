using Sketch.Interface.Extras;
using System;
namespace Sketch.Sys;

public static partial class Angle
{
    public struct Turn                                              // IS AN TURN
    {
        #region Private Fields     
        private readonly double _value;                             // ...THIS IS INTERNAL ANGLE VALUE IN DEGREES.
        private Turn(double turn) => _value = turn;                 // ...THIS IS THE PRIVATE CONSTRUCTOR.
        #endregion
        #region Public Static Readonly/Constant Fields
        public static readonly Turn Zero = new Turn(0);             // ...ANGLE WITH ZERO DEGREES.

        public static readonly Turn Deg1_0 = new Turn(1.0);         // ...ANGLE WITH 1.0 DEGREE.
        public static readonly Turn Deg2_0 = new Turn(2.0);         // ...ANGLE WITH 2.0 DEGREE.
        public static readonly Turn Deg4_0 = new Turn(4.0);         // ...ANGLE WITH 4.0 DEGREE.

        public static readonly Turn Deg22_5 = new Turn(22.5);       // ...ANGLE WITH 22.5 DEGREES.
        public static readonly Turn Deg45_0 = new Turn(45.0);       // ...ANGLE WITH 45 DEGREES.
        public static readonly Turn Deg67_5 = new Turn(67.5);       // ...ANGLE WITH 67.5 DEGREES.

        public static readonly Turn Deg90_0 = new Turn(90.0);       // ...ANGLE WITH 90 DEGREES.
        public static readonly Turn Deg112_5 = new Turn(112.5);     // ...ANGLE WITH 112.5 DEGREES.
        public static readonly Turn Deg135_0 = new Turn(135.0);     // ...ANGLE WITH 135 DEGREES.
        public static readonly Turn Deg157_5 = new Turn(157.5);     // ...ANGLE WITH 157.5 DEGREES.
        public static readonly Turn Deg180_0 = new Turn(180.0);     // ...ANGLE WITH 180 DEGREES.
        public static readonly Turn Deg202_5 = new Turn(202.5);     // ...ANGLE WITH 202.5 DEGREES.
        public static readonly Turn Deg225_0 = new Turn(225.0);     // ...ANGLE WITH 225.0 DEGREES.
        public static readonly Turn Deg247_5 = new Turn(247.5);     // ...ANGLE WITH 247.5 DEGREES.

        public static readonly Turn Deg270_0 = new Turn(270.0);     // ...ANGLE WITH 270.0 DEGREES.
        public static readonly Turn Deg292_5 = new Turn(292.5);     // ...ANGLE WITH 292.5 DEGREES.
        public static readonly Turn Deg315_0 = new Turn(315.0);     // ...ANGLE WITH 315.0 DEGREES.
        public static readonly Turn Deg337_5 = new Turn(337.5);     // ...ANGLE WITH 337.5 DEGREES.

        public static readonly Turn Neg1_0 = new Turn(-1.0);        // ...ANGLE 1.0 DEGREE AWAY.
        public static readonly Turn Neg22_5 = new Turn(-22.5);      // ...ANGLE -22.5 DEGREES AWAY.
        public static readonly Turn Neg45_0 = new Turn(-45.0);      // ...ANGLE -45 DEGREES AWAY.
        public static readonly Turn Neg90_0 = new Turn(-90.0);      // ...ANGLE -90 DEGREES AWAY.
        #endregion
        #region Public Static Methods                               // THESE ARE THE STATIC METHODS...                                              
        public static Turn InRadians(double rad)                    // ...RETURNS A TURN FROM RADIANS.
            => new Turn(rad * Angle.RAD_DEG);
        public static Turn InDegrees(double deg)                    // ...RETURNS A TURN IN DEGREES.
            => new Turn(deg);
        #endregion
        #region Public Properties                                   // THESE ARE THE TURN PROPERTIES...
        public double Radians                                       // ...RETURNS TURN IN RADIANS.
            => _value * Angle.DEG_RAD;
        public double Degrees                                       // ...RETURNS TURN IN DEGREES.
            => _value;
        #endregion
        #region Public Operator Overloads                           // THESE ARE MATH OPERATIONS...                                                
        public static Turn operator -(Turn a)                       // ...NEGATE THE ANGLE
            => new Turn(-a._value);

        public static Turn operator +(Turn a, Turn b)               // ...ADD TWO ANGLES
            => new Turn(a._value + b._value);
        #endregion
    }

    /// <summary>
    /// Wraps into range by whole turns; with allowNeg the result lies in (-360, 360), otherwise in
    /// [0, 360). Exactly -360 becomes 0 when negatives are allowed.
    /// </summary>
    public static double KeepInRange(double angle, bool allowNeg = true)
    {
        if (angle >= 360.0)
        {
            do
            {
                angle -= 360.0;

            } while (angle >= 360);
        }
        else if (allowNeg)
        {
            while (angle <= -360)
            {
                angle += 360;
            }
        }
        else
        {
            while (angle < 0)
            {
                angle += 360;
            }
        }
        return angle;
    }
    public static double CalcBearing(PointD p0, PointD p1)      // CALCULATE ANGLE BETWEEN TWO POINTS.
    {
        double dX = p1.X - p0.X;
        // Vertical segment: answer 0 when p1 lies above p0 and 180 when below. Coincident points
        // give 0.
        if (dX.EQ(0))
        {                                                       // THIS IS CALLED IF THE X DIFFERENCE (dX) IS ZERO...
            PointD p3 = p1 - p0;
            PointD p4 = new PointD(0, 1, 0);
            if (p3.DotProduct(p4) < 0)
            {
                return (180.0);
            }
            else
            {
                return (0.0);
            }
        }
        double b = Math.Atan2(p1.Y - p0.Y, dX) * 180 / Math.PI; // GET THE BEARING.
        // Converts a counter-clockwise angle from +X into a clockwise bearing from north; for
        // example atan2 of 45 gives 45, and 180 gives -90, which wraps to 270.
        double l = 90.0 - b;                                    // MAKE 0 DEG TO THE NORTH...
        if (l < 0)                                              // IF l IS LESS THAN 0...
        {
            l = 360 + l;                                        //...WRAP IT INTO 0-360 DEGREES.
        }
        return l;                                               // MAKE OUT THE RETURN VALUE...
    }
    /// <summary>
    /// Expects input above -360. An exact 180 gives 360 rather than 0, because only results above
    /// 360 are wrapped.
    /// </summary>
    public static double GetOppositeAngle(double angle)         //  THIS FUNCTION TAKES A ANGLE AND RETURNS ITS OPPOSITE, 
    {                                                           //  IN THE CORRECT TRIGONOMETRIC DIRECTION.

        if (angle < 0)                                          //  IF THE ANGLE IS NEGATIVE...
        {
            angle += 360;                                       //  ...MAKE IT POSITIVE.
        }
        double ang = angle + 180;                               // GET THE OPPOSITE ANGLE BY ADDING 180 DEGREES...
        if (ang > 360)
        {                                                       // ...AND BRING IT BACK UNDER 360 DEGREES.
            // For ang in (360, 540] this equals ang - 360; for example 300 + 180 = 480 gives 120.
            ang = Math.Abs(360 - ang);
        }
        return ang;                                             // GIVE THE OPPOSITE ANGLE...
    }
    public const double DEG_RAD = Math.PI / 180.0;              // DEGREES TO RADIANS FACTOR.
    public const double RAD_DEG = 180.0 / Math.PI;              // RADIANS TO DEGREES FACTOR.

    public static double DegToRad(double degrees)
    {
        return DEG_RAD * degrees;
    }

    public static double RadToDeg(double radians)
    {
        return RAD_DEG * radians;
    }
    /// <summary>
    /// Table of 32 steps of 11.25 degrees each, so index 8 is 90 degrees, 16 is 180 and 24 is 270.
    /// </summary>
    private static double[] GetCosLookup()
    {
        var ret = new double[32];
        for (var i = 0; i < 32; i++)
        {
            ret[i] = Math.Cos(i * 11.25 * DEG_RAD);
        }

        ret[0] = 1;
        ret[8] = 0;                                             // MAKE SURE THAT
        ret[16] = -1;                                           // COS(90) returns
        ret[24] = 0;                                            // 0 not 6.1E-17.

        return ret;
    }
    private static double[] GetSinLookup()
    {
        var ret = new double[32];
        for (var i = 0; i < 32; i++)
        {
            ret[i] = Math.Sin(i * 11.25 * DEG_RAD);
        }

        ret[0] = 0;
        ret[8] = 1;                                             // MAKE SURE THAT
        ret[16] = 0;                                            // SIN(90) returns
        ret[24] = -1;                                           // 1 not 1.2E-16.

        return ret;
    }

    /// <summary>
    /// Masking with 31 wraps any index, negative ones included, into the table; for example -2
    /// &amp; 31 = 30, which is 337.5 degrees.
    /// </summary>
    public static double QuickSin(int a)
    {
        return QS_LOOKUP[a & 31];
    }

    public static double QuickCos(int a)
    {
        return QC_LOOKUP[a & 31];
    }

    /// <summary>
    /// Rounds to the nearest 11.25 degree step, half away from zero; for example 22.5 gives 2 and
    /// -45 gives -4.
    /// </summary>
    public static int QuickAngle(double degrees)
    {
        double d = degrees / 11.25;
        return (int)(d + (d > 0 ? 0.5 : -0.5));
    }

    /// <summary>
    /// These tables must be initialised before the constants below, because static fields
    /// initialise in text order and the constants read them.
    /// </summary>
    private static readonly double[] QC_LOOKUP = GetCosLookup();
    private static readonly double[] QS_LOOKUP = GetSinLookup();

    public static readonly double COS_22_5_DEGREES = QuickCos(QuickAngle(22.5));
    public static readonly double SIN_22_5_DEGREES = QuickSin(QuickAngle(22.5));
    public static readonly double COS_45_DEGREES = QuickCos(QuickAngle(45));
    public static readonly double SIN_45_DEGREES = QuickSin(QuickAngle(45));
    public static readonly double COS_90_DEGREES = QuickCos(QuickAngle(90));
    public static readonly double SIN_90_DEGREES = QuickSin(QuickAngle(90));

    public static readonly double COS_NEG_22_5_DEGREES = QuickCos(QuickAngle(-22.5));
    public static readonly double SIN_NEG_22_5_DEGREES = QuickSin(QuickAngle(-22.5));
    public static readonly double COS_NEG_45_DEGREES = QuickCos(QuickAngle(-45));
    public static readonly double SIN_NEG_45_DEGREES = QuickSin(QuickAngle(-45));
    public static readonly double COS_NEG_90_DEGREES = QuickCos(QuickAngle(-90));
    public static readonly double SIN_NEG_90_DEGREES = QuickSin(QuickAngle(-90));

    public static Turn ToTurnDegrees(this double amount)        // EXTENSION METHOD FOR ANGLE DOUBLE...
        => Turn.InDegrees(amount);                              // ...RETURNS TURN IN DEGREES.
    public static Turn ToTurnDegrees(this float amount)         // EXTENSION METHOD FOR ANGLE FLOAT...
        => Turn.InDegrees(amount);                              // ...RETURNS TURN IN DEGREES.
    public static Turn ToTurnRadians(this double amount)        // EXTENSION METHOD FOR ANGLE IN RADIANS...
        => Turn.InRadians(amount);                              // ...RETURNS TURN FROM RADIANS.
}
