/*
 * Decides whether two 3D segments A and B lie along each other, using squared lengths, squared
 * endpoint distances, projection parameters and the squared cosine of their angle, all stored in
 * public fields. Outside code fills the fields and sets Valid, and the two evaluators only read
 * them. Each evaluator rejects invalid or zero-length input, requires at least one
 * endpoint-to-projection distance under 12 units, requires nearly parallel directions, then clamps
 * the projection parameters and requires an overlap of at least 12 units on at least one side; the
 * evaluators differ only in angle tolerance.
 */
using System;
using Sketch.Interface.Extras;
using Sketch.Interface;
using Sketch.CoreInterface;

namespace Sketch.Sys
{
    public class DataIsSegOnSeg3D
    {
        // aka IsSegmentColinearWithOtherSegment3D

        public bool Valid;

        // IN
        public double LengthAsq; // A1 - A0, multiplied by itself, dotting the vector with itself to check for 0.0000001 length.
        public double LengthBsq;
        public double DistA0B0Sq;
        public double DistA0B1Sq;
        public double DistA1B0Sq;
        public double DistA1B1Sq;
        public double DotProduct; // aDirectionVect dot bDirectionVect
        public double AngleCheckSq; // DotProduct * DotProduct;
        /// <summary>
        /// The overlap tests scale the A parameters by LengthBsq and the B parameters by LengthAsq,
        /// so each pair is read as fractions along the other segment, where 0 and 1 are its ends.
        /// </summary>
        public double A0ProjT;
        public double A1ProjT;
        public double B0ProjT;
        public double B1ProjT;
        /// <summary>
        /// Squared distances from each endpoint to its projection; both evaluators go on only when
        /// at least one of the four is below 144, which is 12 squared.
        /// </summary>
        public double A0ProjDistSq;
        public double A1ProjDistSq;
        public double B0ProjDistSq;
        public double B1ProjDistSq;

        /// <summary>
        /// Starts invalid so both evaluators return false until a caller has filled the fields and
        /// set Valid.
        /// </summary>
        public DataIsSegOnSeg3D()
        {
            Valid = false;
        }

        /// <summary>
        /// Both bounds are tested with the GT and LT extension comparisons using tolerance eps, so
        /// values within eps of 0 or 1 follow those helpers' rules.
        /// </summary>
        public static bool IsBetween0And1Exclusive(double tValue, double eps)
        {
            return ((tValue.GT(0.0, eps)) && tValue.LT(1.0, eps));
        }

        /// <summary>
        /// Values beyond either end are pulled to 0 or 1; NaN fails both comparisons and is
        /// returned unchanged.
        /// </summary>
        public static double ClampValueT(double t)
        {
            if (t < 0.0)
            {
                return 0.0;
            }

            if (t > 1.0)
            {
                return 1.0;
            }

            return t;
        }

        public bool EvaluatorShareSubFace()
        {
            #region 1.0 Legal Object
            if (!Valid)
            {
                return false;
            }

            // Only an exact zero is rejected here; a tiny nonzero length passes.
            if (LengthAsq == 0.0 || LengthBsq == 0.0)
            {
                return false;
            }

            bool s0Proj0CloseEnough = A0ProjDistSq < 12.0 * 12.0;
            bool s0Proj1CloseEnough = A1ProjDistSq < 12.0 * 12.0;
            bool s1Proj0CloseEnough = B0ProjDistSq < 12.0 * 12.0;
            bool s1Proj1CloseEnough = B1ProjDistSq < 12.0 * 12.0;

            bool IfClose2 = s0Proj0CloseEnough || s0Proj1CloseEnough || s1Proj0CloseEnough || s1Proj1CloseEnough;
            if (!IfClose2)
            {
                return false;
            }

            // AngleCheckSq is the squared dot product, which is 1 for both same and opposite
            // directions, so either direction is accepted; a dot of 0.9999995 leaves a difference
            // just under 0.000001 and passes.
            double distCheck = 1.0 - AngleCheckSq;
            const double eps = 0.000001;
            bool cond3 = (distCheck <= eps);
            if (!cond3)
            {
                return false;
            }
            #endregion

            #region 2.0 Clamp T values to [0,1]
            double sijBordClamped = ClampValueT(A0ProjT);
            double a1ProjSEffClamped = ClampValueT(A1ProjT);

            // Example: A0ProjT -0.2 and A1ProjT 0.5 clamp to 0 and 0.5, a difference of 0.5; with
            // LengthBsq 400 this gives 100, below 144, so this side fails and the result rests on
            // the B pair.
            double tDiff1 = Math.Abs(sijBordClamped - a1ProjSEffClamped);
            double tDiffLen1 = tDiff1 * tDiff1 * LengthBsq;

            bool distBtwnPairsGood12 = (tDiffLen1 >= 12.0 * 12.0);


            double sijBordClamped1 = ClampValueT(B0ProjT);
            double a1ProjSEffClamped1 = ClampValueT(B1ProjT);

            double tDiff2 = Math.Abs(sijBordClamped1 - a1ProjSEffClamped1);
            double tDiffLen2 = tDiff2 * tDiff2 * LengthAsq;

            bool distBtwnPairsGood12_2 = (tDiffLen2 >= 12.0 * 12.0);

            if (distBtwnPairsGood12 || distBtwnPairsGood12_2)
            {
                return true;
            }

            #endregion
            return false;
        }

        public bool EvaluatorOverlapping1()
        {
            // cos(1 degree) is about 0.99985, so the squared threshold is about 0.9997, a looser
            // angle test than the 0.999999 used by EvaluatorShareSubFace.
            double anglecos1 = Math.Cos(Angle.DegToRad(1.0));

            double colinearDistanceApart = 12.0;
            // Comparrison Value Preparation...
            double eqvAngleCheckSq = (anglecos1 * anglecos1);
            double colinearDistanceApartSq = (colinearDistanceApart * colinearDistanceApart);

            #region 1.0 Legal Object
            if (!Valid)
            {
                return false;
            }

            if (LengthAsq == 0.0 || LengthBsq == 0.0)
            {
                return false;
            }

            bool s0Proj0CloseEnough = A0ProjDistSq < colinearDistanceApartSq;
            bool s0Proj1CloseEnough = A1ProjDistSq < colinearDistanceApartSq;
            bool s1Proj0CloseEnough = B0ProjDistSq < colinearDistanceApartSq;
            bool s1Proj1CloseEnough = B1ProjDistSq < colinearDistanceApartSq;

            bool IfClose2 = s0Proj0CloseEnough || s0Proj1CloseEnough || s1Proj0CloseEnough || s1Proj1CloseEnough;
            if (!IfClose2)
            {
                return false;
            }

            // Comparing squares accepts segments that point the same way or opposite ways.
            bool cond3 = (AngleCheckSq >= eqvAngleCheckSq);
            if (!cond3)
            {
                return false;
            }
            #endregion

            #region 2.0 Clamp T values to [0,1]
            double sijBordClamped = ClampValueT(A0ProjT);
            double sijBordClamped1 = ClampValueT(A1ProjT);

            double tDiff1 = Math.Abs(sijBordClamped - sijBordClamped1);
            double tDiffLen1 = (tDiff1 * tDiff1) * LengthBsq;

            bool distBtwnPairsGood12 = (tDiffLen1 >= colinearDistanceApartSq);


            double sijBordClamped3 = ClampValueT(B0ProjT);
            double sijBordClamped2 = ClampValueT(B1ProjT);

            double tDiff2 = Math.Abs(sijBordClamped3 - sijBordClamped2);
            double tDiffLen2 = (tDiff2 * tDiff2) * LengthAsq;

            bool distBtwnPairsGood12_2 = (tDiffLen2 >= colinearDistanceApartSq);

            if (distBtwnPairsGood12 || distBtwnPairsGood12_2)
            {
                return true;
            }

            #endregion
            return false;
        }
    }
}
