/*
 * Static numeric helpers for sketch geometry. FindRz and RecommendC start from the same terms, A
 * and B divided by R's components; the other methods build 2D transform matrices from point pairs
 * or triples, wrap circular-buffer indices, round half away from zero, and invert a three-point
 * quadratic fit.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Utils;
using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
   public static class SketchMath
   {
        /// <summary>
        /// Returns two Rz candidates, preferred first: testRz2 unless it is NaN, infinite or
        /// CouldBeLessOrEqualZero reports true, else testRz1. If both fail, both slots keep their
        /// default and T3x3 is untouched; otherwise a non-null T3x3 has its 3x3 block overwritten.
        /// </summary>
        public static DoubleEps[] FindRz(Vec2Eps R, Vec2Eps A, Vec2Eps B, Vec2Eps C, Mat4 T3x3)
        {
            DoubleEps[] rzTestVals = new DoubleEps[2];

            DoubleEps ar = A.X / R.X;
            DoubleEps az = A.Y / R.X;
            DoubleEps br = B.X / R.Y;
            DoubleEps bz = B.Y / R.Y;

            DoubleEps ar2 = ar * ar;
            DoubleEps az2 = az * az;
            DoubleEps br2 = br * br;
            DoubleEps bz2 = bz * bz;
            DoubleEps Cr2 = C.X * C.X;
            DoubleEps Cz2 = C.Y * C.Y;
            DoubleEps CrCz = C.X * C.Y;
            // Each candidate is the square root of a ratio that can have a zero denominator; the
            // flag beside it marks it unusable.
            DoubleEps diff_ar_az_br_bz = -(ar * az + br * bz);
            DoubleEps lh1 = CrCz / diff_ar_az_br_bz;
            DoubleEps testRz1 = lh1.Sqrt();
            bool testRz1_lessThanErr = double.IsNaN(testRz1.v) || double.IsInfinity(testRz1.v) || testRz1.CouldBeLessOrEqualZero();

            DoubleEps lh2 = Cr2 - Cz2;
            DoubleEps rh2 = az2 - ar2 + bz2 - br2;
            DoubleEps testRz2Sqr = lh2 / rh2;
            DoubleEps testRz2 = testRz2Sqr.Sqrt();
            bool testRz2_lessThanErr = double.IsNaN(testRz2.v) || double.IsInfinity(testRz2.v) || testRz2.CouldBeLessOrEqualZero();

            if (testRz2_lessThanErr && testRz1_lessThanErr)
                return rzTestVals;

            DoubleEps RzChosen;
            if (testRz2_lessThanErr)
            {
                rzTestVals[0] = testRz1;
                rzTestVals[1] = testRz2;
                RzChosen = testRz1;
            }
            else
            {
                rzTestVals[0] = testRz2;
                rzTestVals[1] = testRz1;
                RzChosen = testRz2;
            }

            if (T3x3 == null)
                return rzTestVals;

            // Rows one and two are (ar, br, C.X/Rz) and (az, bz, C.Y/Rz); their cross product is
            // used only to pick signs for row three.
            DoubleEps cross_x = C.X / RzChosen;
            DoubleEps cross_y = C.Y / RzChosen;

            PointD s_basis1 = new PointD(ar.v, br.v, cross_x.v);
            PointD s_basis2 = new PointD(az.v, bz.v, cross_y.v);
            PointD s_basis3 = PointD.CrossProduct(s_basis1, s_basis2);

            DoubleEps cross_x2 = cross_x * cross_x;
            DoubleEps cross_y2 = cross_y * cross_y;

            DoubleEps sum_abcr2 = ar2 + br2 + cross_x2;
            double gamma_mag_val = sum_abcr2.Sqrt().v;
            double gamma_mag_cubed = gamma_mag_val * gamma_mag_val * gamma_mag_val;

            // Row three's magnitudes come from the squared length of row one minus the squares of
            // each column pair, (ar, az), (br, bz) and (cross_x, cross_y); z stays positive while
            // the four x/y sign combinations are tried.
            DoubleEps sum_cr2_minus_a_b = sum_abcr2 - ar2 - az2;
            DoubleEps sum_abcr2_minus_b2_c2 = sum_abcr2 - br2 - bz2;
            DoubleEps sum_abcr2_minus_c2_r2 = sum_abcr2 - cross_x2 - cross_y2;

            DoubleEps t_cross_x = sum_cr2_minus_a_b.Sqrt();
            DoubleEps t_cross_y = sum_abcr2_minus_b2_c2.Sqrt();
            DoubleEps t_cross_z = sum_abcr2_minus_c2_r2.Sqrt();

            PointD[] candidate_t = new PointD[4];
            double[] dot_product = new double[4];

            candidate_t[0] = new PointD(t_cross_x.v, t_cross_y.v, t_cross_z.v);
            candidate_t[1] = new PointD(t_cross_x.v, -t_cross_y.v, t_cross_z.v);
            candidate_t[2] = new PointD(-t_cross_x.v, t_cross_y.v, t_cross_z.v);
            candidate_t[3] = new PointD(-t_cross_x.v, -t_cross_y.v, t_cross_z.v);

            for (int i = 0; i < 4; ++i)
                dot_product[i] = s_basis3.DotProduct(candidate_t[i]);

            PointD chosen_t = candidate_t[0]; /*initialize chosen_t*/
            double t_DotP = dot_product[0];
            for (int i = 1; i < 4; ++i)
            {
                // A positive dot product beats a non-positive one; between equal signs, the one
                // nearer gamma_mag_cubed, the cube of row one's length, wins. Example: products
                // -1, 2, 5, -3 with target 4 move the pick to 2, then 5 (|5-4| < |2-4|), and -3
                // changes nothing.
                if (   (t_DotP <= 0.0 && dot_product[i] > 0.0)
                        || ((t_DotP > 0.0) == (dot_product[i] > 0.0)
                            && Math.Abs(t_DotP - gamma_mag_cubed) > Math.Abs(dot_product[i] - gamma_mag_cubed)))
                {
                    chosen_t = candidate_t[i];
                    t_DotP = dot_product[i];
                }
            }

            T3x3.Set3x3Row(s_basis1, s_basis2, chosen_t);

            return rzTestVals;
        }

        /// <summary>
        /// Half away from zero: 2.5 gives 3, -2.5 gives -3.
        /// </summary>
        public static double RoundDoubleToZeroth(double d)
        {
            if (d >= 0)
                return Math.Floor(d + 0.5);
            else
                return Math.Ceiling(d - 0.5);
        }
        public static PointDs RecommendC(Vec2Eps R, Vec2Eps A, Vec2Eps B)
        {
            PointDs CRecs = new PointDs();
            DoubleEps ar = A.X / R.X;
            DoubleEps az = A.Y / R.X;
            DoubleEps br = B.X / R.Y;
            DoubleEps bz = B.Y / R.Y;

            DoubleEps ar2 = ar * ar;
            DoubleEps az2 = az * az;
            DoubleEps br2 = br * br;
            DoubleEps bz2 = bz * bz;

            // b is the negation of the denominator FindRz divides CrCz by, and c equals FindRz's
            // rh2.
            DoubleEps b = ar * az + br * bz;
            DoubleEps c = az2 - ar2 + bz2 - br2;

            // With b zero, no direction is returned if c is also zero, else the two axes.
            if (b.IsZero())
            {
                if (c.IsZero())
                    return CRecs;
                //0 + 1 r^2; 1 + 0 z^2
                CRecs.Add(new PointD(0, 1, 0));
                CRecs.Add(new PointD(1, 0, 0));
                return CRecs;
            }

            double d_a = c.v / b.v;
            double diff_d_a_2 = d_a * d_a;
            double e = Math.Sqrt(diff_d_a_2 + 4.0);

            // Both ratios solve t*t - d_a*t - 1 = 0, so they multiply to -1 and (1, t1), (1, t2)
            // are perpendicular; d_a = 0 gives t = 1 and -1.
            double cr2_slash_cz2_1 = (d_a + e) / 2.0, cr2_slash_cz2_2 = (d_a - e) / 2.0;

            PointD C1 = new PointD(1, cr2_slash_cz2_1, 0);
            PointD C2 = new PointD(1, cr2_slash_cz2_2, 0);

            PointD C1_normalized = C1.NormalizeXY();
            PointD C2_normalized = C2.NormalizeXY();

            CRecs.Add(C1_normalized);
            CRecs.Add(C2_normalized);
            return CRecs;
        }

        /// <summary>
        /// Moves srcPt0 to the origin and rotates by cosine and sine divided by the XY length of
        /// srcPt1 - srcPt0, so coincident points divide by zero.
        /// </summary>
        public static Mat4 GetRotateTranslateBackToOrigin(PointD srcPt0, PointD srcPt1)
        {
            PointD dst_vec = srcPt1 - srcPt0;
            PointD xAxis = new PointD(1, 0, 0);

            double vecLength = dst_vec.MagnitudeXY;
            double rot_cos = PointD.DotProductXY(dst_vec, xAxis) / vecLength;
            double rot_sin = PointD.CrossProductXY(dst_vec, xAxis) / vecLength;

            Mat4 rot2d = new Mat4();
            rot2d[0, 0] = rot_cos;
            rot2d[0, 1] = -rot_sin;
            rot2d[1, 0] = rot_sin;
            rot2d[1, 1] = rot_cos;

            Mat4 net1 = new Mat4();
            net1[0, 3] = -srcPt0.X;
            net1[1, 3] = -srcPt0.Y;

            Mat4 xf = new Mat4();
            Mat4.Multiply(rot2d, net1, xf);

            return xf;
        }

        public static Mat4 FindAffineTransform(PointD srcPt0, PointD srcPt1, PointD destPt0, PointD destPt1)
        {
            PointD src_vec = srcPt1 - srcPt0;
            PointD dst_vec = destPt1 - destPt0;

            // Dividing by the squared length, not the length, leaves the ratio of destination to
            // source length in the coefficients, so the result scales as well as rotates; destPt0
            // goes in the translation column.
            double vecLengthSqr = PointD.DotProductXY(src_vec, src_vec);
            double rot_cos = PointD.DotProductXY(src_vec, dst_vec) / vecLengthSqr;
            double rot_sin = PointD.CrossProductXY(src_vec, dst_vec) / vecLengthSqr;

            Mat4 rot2d = new Mat4();
            rot2d[0, 0] = rot_cos;
            rot2d[0, 1] = -rot_sin;
            rot2d[1, 0] = rot_sin;
            rot2d[1, 1] = rot_cos;
            rot2d[0, 3] = destPt0.X;
            rot2d[1, 3] = destPt0.Y;


            Mat4 net1 = new Mat4();
            net1[0, 3] = -srcPt0.X;
            net1[1, 3] = -srcPt0.Y;


            Mat4 xf = new Mat4();
            Mat4.Multiply(rot2d, net1, xf);

            return xf;
        }

        /// <summary>
        /// Each source point with z set to 1 is a row of ai_base; its inverse applied to the
        /// destination x values, then y values, yields each output row's (a, b, translation).
        /// Collinear sources make ai_base singular, and on any reported inversion failure m is
        /// returned as constructed.
        /// </summary>
        public static Mat4 FindAffineTransform(PointD srcPt0, PointD srcPt1, PointD srcPt2,
            PointD destPt0, PointD destPt1, PointD destPt2)
        {
            Mat4 m = new Mat4();

            Mat4 ai_base = new Mat4();
            PointD src_vec0 = srcPt0.SetZ(1);
            PointD src_vec1 = srcPt1.SetZ(1);
            PointD src_vec2 = srcPt2.SetZ(1);
            ai_base.Set3x3Row(src_vec0, src_vec1, src_vec2);

            if (ai_base.Inverse3x3(out Mat4 ai_base_inv))
            {
                PointD dest_x_vec = new PointD(destPt0.X, destPt1.X, destPt2.X);
                PointD dest_y_vec = new PointD(destPt0.Y, destPt1.Y, destPt2.Y);

                PointD rot2d_vec0 = ai_base_inv.Transform(dest_x_vec);
                PointD rot2d_vec1 = ai_base_inv.Transform(dest_y_vec);

                m[0, 0] = rot2d_vec0.X;
                m[0, 1] = rot2d_vec0.Y;
                m[0, 3] = rot2d_vec0.Z;

                m[1, 0] = rot2d_vec1.X;
                m[1, 1] = rot2d_vec1.Y;
                m[1, 3] = rot2d_vec1.Z;
            }

            return m;
        }

        /// <summary>
        /// C# % keeps the dividend's sign, so a negative remainder is shifted up: Modulo(-1, 5) is
        /// 4.
        /// </summary>
        public static int Modulo(int dividend, int divisor)
        {
            int mod = dividend % divisor;
            if (mod < 0)
                mod += divisor;
            return mod;
        }
        /// <summary>
        /// Shorter distance either way round the buffer: indices 1 and 9 of 10 give min(2, 8) = 2.
        /// </summary>
        public static int MinimumCircularDifference(int index1, int index2, int numPtsInCircBuffer)
        {
            int diff12 = Modulo(index1 - index2,numPtsInCircBuffer);
            int diff21 = Modulo(index2 - index1,numPtsInCircBuffer);
            return Math.Min(diff12, diff21);
        }


        public static List<double> SolveForXQuadratic(double y, double x1, double x2, double x3, double y1, double y2, double y3)
        {
            // Solve for
            //      y1 = Ax1^2 + Bx1 + C
            //      y2 = Ax2^2 + Bx2 + C
            //      y3 = Ax3^2 + Bx3 + C
            //where A, B, and C are unknown

            PointD y_vec = new PointD(y1, y2, y3);
            PointD z_vec = new PointD(1, 1, 1);
            PointD x_vec = new PointD(x1, x2, x3);
            PointD xSquared_vec = new PointD(x1 * x1, x2 * x2, x3 * x3);

            Mat4 xs = new Mat4();
            xs.Set3x3Col(xSquared_vec,x_vec,z_vec);
            // Repeated x values make the x^2, x, 1 matrix singular, giving null when Inverse3x3
            // reports failure.
            if (!xs.Inverse3x3(out Mat4 invM))
                return null;

            PointD sln = invM.TransformVector(y_vec);
            double A = sln.X;
            double B = sln.Y;
            double C = sln.Z;

            C = C - y;
            // Zero tests are exact: a linear fit gives one root, a constant fit null.
            if (A == 0)
            {
                if (B == 0)
                    return null;
                else
                    return new List<double>() { -C / B };
            }

            double disc = B * B - 4 * A * C;
            if (disc < 0)
                return null;

            double A2 = 2 * A;
            if (disc == 0)
            {
                double val0 = -B / A2;
                return new List<double>() { val0 };
            }

            double sqDisc = Math.Sqrt(disc);
            // Example: points (0,0), (1,1), (2,4) fit A = 1, B = 0, C = 0; for y = 4, C becomes
            // -4, disc = 16, and the roots are 2 then -2.
            double val1 = (-B + sqDisc) / A2;
            double val2 = (-B - sqDisc) / A2;
            return new List<double>() { val1, val2 };
        }
   }
}
