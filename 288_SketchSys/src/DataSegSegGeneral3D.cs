using System;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    /// <summary>
    /// Data for a stationary segment A and a moving segment B. It is filled in before the
    /// evaluators run, and Valid must be set or both evaluators report no result.
    /// </summary>
    public class DataSegSegGeneral3D
    {
        public bool Valid;
        public bool LengthsAreLongEnoughForValidMath;
        public LineSeg SideA; // the STATIONARY line
        public LineSeg SideB; // the moving line
        public PointD NormalizedVectorA, NormalizedVectorB; // normalized vectors
        public PointD IntersectionPoint; //The best intersection point between the lines
        public double SnapTa;
        public double SnapTb;


        // Used to find best snapping, or if the lines are currently intersecting on the face...

        public double LengthAsq; // A1 - A0, multiplied by itself, dotting the vector with itself to check for 0.0000001 length.
        public double LengthBsq;
        public double DistA0B0Sq;
        public double DistA0B1Sq;
        public double DistA1B0Sq;
        public double DistA1B1Sq;

        public double AngleCheckSq; // DotProduct * DotProduct;
        public double DotProduct; // aDirectionVect dot bDirectionVect

        public double A0ProjT;
        public double A1ProjT;
        public double B0ProjT;
        public double B1ProjT;

        public double A0ProjDistSq;
        public double A1ProjDistSq;
        public double B0ProjDistSq;
        public double B1ProjDistSq;

        public DataSegSegGeneral3D()
        {
            Valid = false;
        }

        public class EvaluationData
        {
            public bool Error;
            public bool RemoveA;
            public bool RemoveB;
            public bool VectorsAreEqual;
            public bool VectorsAreOpposite;
            public PointD IntersectionPoint;
            public double SnapTa;
            public double SnapTb;

            public bool AreParallel
            {
                get { return (VectorsAreEqual || VectorsAreOpposite); }
            }
        }

        /// <summary>
        /// Classifies the pair as crossing, opposite-parallel or same-direction-parallel, within
        /// 1°. Only same-direction pairs set RemoveA or RemoveB: both when the squared lengths are
        /// within 1.0 of each other, otherwise the shorter segment.
        /// </summary>
        public EvaluationData EvaluationOverlapPolygon()
        {
            EvaluationData result = new EvaluationData();

            if ((!Valid) || (LengthAsq == 0.0) || (LengthBsq == 0.0))
            {
                result.Error = true;
                return result;
            }

            // NOTE: DotProductBetweenNormalizedVectors = aDirectionVect dot bDirectionVect

            double dotProductForAngleCheck = Math.Sqrt(AngleCheckSq);
            // The sign comes from DotProduct, so segments pointing opposite ways give an angle
            // near π rather than near 0.
            if (DotProduct < 0.0)
            {
                dotProductForAngleCheck = -dotProductForAngleCheck; // -1 for parallel but opposite direction, +1 for parallel in the same direction
            }

            // acos is only defined between -1 and 1

            double angleBetweenVectors = Math.Acos(dotProductForAngleCheck);

            double parallelMaxVariance = Angle.DegToRad(1.0);
            result.VectorsAreEqual = angleBetweenVectors.EQ(0.0, parallelMaxVariance);
            result.VectorsAreOpposite = angleBetweenVectors.EQ(Math.PI, parallelMaxVariance);

            if (result.VectorsAreEqual && result.VectorsAreOpposite)
            {
                result.Error = true;
                return result;
            }


            if (!result.AreParallel)
            {
                result.IntersectionPoint = IntersectionPoint;
                return result;
            }

            // ok, vectors are either equal (lines pointing the same way) or are opposite (same line nearly colinear condition)

            if (result.VectorsAreOpposite)
            {
                result.IntersectionPoint = SideA.P1;
                result.SnapTa = 1.0; // Snapping point along A is the finish or "end" of A, which is parameterized as P(0.0) -> P(1.0)
                result.SnapTb = 0.0; // Snapping point along B is the start or "initial" point of B
                return result;
            }

            // parallel vectors and identical direction: we need to figure out which of the four segment endpoints is the answer


            if (LengthAsq.EQ(LengthBsq, 1.0))
            {
                // Nearly equal segment lengths: remove both sides and take the start point of A as the intersection point
                result.RemoveA = true;
                result.RemoveB = true;
                result.IntersectionPoint = SideA.P0;
                result.SnapTa = 0.0;
                result.SnapTb = 1.0;
                return result;
            }

            // A is longer: B's end point is projected onto A to give the intersection point and
            // SnapTa.
            if (LengthAsq > LengthBsq)
            {
                result.RemoveB = true;
                result.SnapTb = 1.0;
                PointD pts = SideB.P1;
                SideA.GetProjectedPoint(pts, out result.IntersectionPoint, out result.SnapTa);
                return result;
            }

            // B is longer: A's start point is projected onto B to give the intersection point and
            // SnapTb.
            result.RemoveA = true;
            result.SnapTa = 0.0;
            PointD pts1 = SideA.P0;
            SideB.GetProjectedPoint(pts1, out result.IntersectionPoint, out result.SnapTb);

            return result;
        }

        /// <summary>
        /// Snaps B onto A. If an endpoint is within about 11.3 units of the other line (squared
        /// 127) and the directions are within 5°, an endpoint of A is chosen. Otherwise the
        /// precomputed intersection is kept. It is accepted if it lies inside both segments, or
        /// inside A with B's end point within snapDistance of it.
        /// </summary>
        public ValResultsSnap EvaluatorSnap(double snapDistance)
        {
            double snapDistSquared = snapDistance * snapDistance;
            double parallelToleranceSquared = Math.Cos(Angle.DegToRad(5.0)); // formerly 3.24, but that didn't capture two really long lines of slightly different angles under 5 degrees apart
            // Despite its name, this now holds cos²(5°) ≈ 0.99240.
            parallelToleranceSquared *= parallelToleranceSquared;

            ValResultsSnap result = new ValResultsSnap();

            if (!Valid)
                return result;

            result.SmallDistanceApart = (A0ProjDistSq < 127) || (A1ProjDistSq < 127) || (B0ProjDistSq < 127) || (B1ProjDistSq < 127); // project onto appropriate line... using fixed value for performance

            // parallel = 1.0, perpendicular =  0.0
            result.AboutParallel = AngleCheckSq >= parallelToleranceSquared;

            result.BestSnapPoint = IntersectionPoint; // good initial guess

            // then if parallel and close, CHANGE the initial guess if possible


            if (result.SmallDistanceApart && result.AboutParallel)
            {
                double sijBordClamped = DataIsSegOnSeg2D.ClampValueT(B0ProjT);
                double a1ProjSEffClamped = DataIsSegOnSeg2D.ClampValueT(B1ProjT);

                double tDiff1 = Math.Abs(sijBordClamped - a1ProjSEffClamped);
                double tDiffLen1 = tDiff1 * tDiff1 * LengthAsq;
                // Any nonzero clamped span of B's ends along A counts as overlap, however small.
                result.HadAnyColinearOverlap = tDiffLen1 > 0.0;

                result.AngleOfLineMayHaveChanged = true;

                // IntersectionPoint parameterized along AB from P0 -> P1
                // IntersectionPoint outby indices are 0 and 1 in arrays

                int IntersectionOutsByIndex = -1;


                if (result.HadAnyColinearOverlap)
                {
                    // With overlap, the end of A nearer to B0 is always chosen. Without overlap,
                    // that end must also lie within snapDistance of B0.
                    IntersectionOutsByIndex = DistA0B0Sq < DistA1B0Sq ? 0 : 1;
                }
                else if (DistA0B0Sq < DistA1B0Sq)
                {
                    if (DistA0B0Sq < snapDistSquared)
                    {
                        IntersectionOutsByIndex = 0;
                    }
                }
                else if (DistA1B0Sq < snapDistSquared)
                {
                    IntersectionOutsByIndex = 1;
                }

                if (IntersectionOutsByIndex >= 0)
                {

                    result.BestSnapPoint = SideA.GetPoint(IntersectionOutsByIndex);
                    // Index 0 or 1 is also the t value of A's start or end.
                    result.StationarySnapT = IntersectionOutsByIndex; // indices are same as t values.
                    result.MovingSnapT = SideB.SnapT(result.BestSnapPoint);
                }
                else
                {
                    result.NoAnswerBecauseTheyAreParallel = true;
                    return result;
                }

                // Note: BestSnapPoint is used to do the snap so it needs updating even if ultimately not used in the InSegment tests.
            }
            else
            {
                result.StationarySnapT = SnapTa;
                result.MovingSnapT = SnapTb;

                bool AInsideA = SnapTa >= 0.0 && SnapTa <= 1.0;
                bool AInsideB = SnapTb >= 0.0 && SnapTb <= 1.0;
                bool InSeg = AInsideA && AInsideB;
                if (!InSeg)
                {
                    // outside, but might be close to other
                    if (AInsideA)
                    {
                        PointD compare = SideB.P1;
                        double distSq = compare.DistanceSquared(IntersectionPoint);

                        if (distSq > snapDistSquared)
                        {
                            result.NoAnswerNoIntersection = true;
                        }
                    }
                    else
                    {
                        result.NoAnswerNoIntersection = true;
                    }
                }
            }

            result.FinishedEvaluation = true;
            return result;
        }

        public class ValResultsSnap
        {
            public bool FinishedEvaluation;
            public bool NoAnswerBecauseTheyAreParallel;
            public bool NoAnswerNoIntersection;

            public bool SmallDistanceApart;
            public bool AboutParallel;

            public bool HadAnyColinearOverlap;

            public PointD BestSnapPoint;
            public double StationarySnapT;
            public double MovingSnapT;
            public bool AngleOfLineMayHaveChanged;

            public bool HasValidAnswer()
            {
                return FinishedEvaluation && !NoAnswerBecauseTheyAreParallel && !NoAnswerNoIntersection;
            }
        }
    }
}
