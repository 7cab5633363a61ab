/*
 * Models a circular arc in the XY plane by a center, a start point and an end point. Angles are
 * measured from the center, and the end angle is raised by 360 whenever it would fall below the
 * start angle, so the sweep always runs upward from start to end. Most queries reduce a point to
 * that angle: T maps it to a fraction of the sweep, and GetPoint turns an angle back into a point
 * at the start radius. Snapping, constraining, splitting, sampling and extending are all built by
 * chaining these two. Line and arc intersection solve the circle equations first and then filter
 * the candidates through T.
 */
using System;
using Sketch.Interface.Extras;
using Sketch.Utils;

namespace Sketch.Sys;

// *****************************************************************************
public struct Arc

{
    #region CONSTRUCTORS ======================================================    
    /// <summary>
    /// Flat is false here; the radius is taken from the start point, so an end point at another
    /// distance is stored as given.
    /// </summary>
    public Arc(PointD center, PointD startPt, PointD endPt)
    {
        Center = center;
        StartPt = startPt;
        EndPt = endPt;
        Flat = false;
    }
    public Arc(PointD center, PointD startPt, PointD endPt, bool flat)
    {
        Center = center;
        StartPt = startPt;
        EndPt = endPt;
        Flat = flat;
    }
    #endregion
    #region PUBLIC FIELDS ======================================================     
    public readonly PointD Center;
    public readonly PointD StartPt;
    public readonly PointD EndPt;
    public readonly bool Flat;
    #endregion
    #region PUBLIC PROPERTIES ==================================================     
    public double Radius => Center.Distance2D(StartPt);
    public double StartAngle => GetAngleFromCenter(StartPt);
    /// <summary>
    /// EndAngle comes from GetAngleFromCenterAndStart, so it is never below StartAngle and
    /// SweepAngle is never negative; a start at 300 and an end at 30 give EndAngle 390 and a sweep
    /// of 90.
    /// </summary>
    public double EndAngle => GetAngleFromCenterAndStart(EndPt);
    public double SweepAngle => EndAngle - StartAngle;
    /// <summary>
    /// Arc length is radius times sweep in radians: radius 2 with a sweep of 90 gives 2 * π/2,
    /// about 3.14.
    /// </summary>
    [SktMethodCertified]
    public double Length => Radius * Angle.DegToRad(SweepAngle);
    public PointD MidPoint => GetCenterPointOnArc();
    #endregion
    #region PUBLIC METHODS =====================================================     
    /// <summary>
    /// Uses PointD's == operator on each field, not the distance-based IsEqualByDistanceXY used
    /// elsewhere in this struct.
    /// </summary>
    public bool Equals(in Arc otherArc)
        => (Center == otherArc.Center
        && StartPt == otherArc.StartPt
        && EndPt == otherArc.EndPt
        && Flat == otherArc.Flat);
    /// <summary>
    /// Because angles always run upward from the start, swapping the ends covers the other part of
    /// the circle: start 0 and end 90 become start 90 and end 360, a sweep of 270.
    /// </summary>
    public Arc Reverse()
        => new Arc(Center, EndPt, StartPt, Flat);

    public double GetRadius(bool useStart)
    {
        double r;
        if (useStart)
        {
            r = Center.Distance2D(StartPt);
        }
        else
        {
            r = Center.Distance2D(EndPt);
        }

        return r;
    }

    public PointD GetPoint(
        Angle.Turn angle)
    {
        return GetPoint(angle, true);
    }

    /// <summary>
    /// Builds a vector of the chosen radius along +X, rotates it with RotateXY by the negated turn,
    /// and offsets it from the center.
    /// </summary>
    public PointD GetPoint(
        Angle.Turn angle,
        bool useStart)
    {
        var pt = new PointD(GetRadius(useStart), 0, 0);

        pt = pt.RotateXY(-angle);

        return Center + pt;
    }

    /// <summary>
    /// Interpolates linearly in angle, so equal steps of t give equal arc lengths; with start 30
    /// and end 120, t 0.5 gives 75 degrees. A t outside 0 to 1 gives a point on the circle beyond
    /// the ends.
    /// </summary>
    public PointD GetPointByT(double t)
    {
        double startAng = StartAngle;
        double endAng = EndAngle;
        double ang = ((endAng - startAng) * t + startAng);

        return GetPoint(ang.ToTurnDegrees());
    }

    public double T(
        PointD point)
    {
        // THIS FUNCTION EFFECTIVELY INTERPOLATES A POINT ON A CIRCULAR ARC TO
        // A VALUE FROM 0 TO 1 THAT CORRESPONDS TO THE FRACTIONAL COMPLETENESS
        // OF THE ARC FROM THE START POINT AT 0 TO THE END POINT AT 1.
        // THE RESULT WILL BE OUTSIDE THE RANGE 0 <= T <= 1 IF THE QUERY POINT
        // IS OUTSIDE THE ARC.

        double angSt = StartAngle;
        double angEnd = EndAngle;

        double ang = GetAngleFromCenterAndStart(point);

        // Need to subtract a full circle when dealing
        // with the 0 <= T < 0.5 portion of the arcs.
        if ((ang > angEnd)
            && (ang > GetOppositeArcMidAngle(angSt, angEnd)))
        {
            // A point past the end but beyond the middle of the unused part of the circle is
            // nearer the start, so it is moved back a full turn and gets a negative T. With start
            // 0 and end 90 that middle is 225: a point at 300 becomes -60, giving T -0.667, while
            // a point at 120 stays and gives T 1.333.
            ang -= 360.0;
        }

        // T depends only on the point's direction from the center, so every point on the same ray
        // gets the same value.
        return (ang - angSt) / (angEnd - angSt);
    }

    public double SnapT(PointD point)
    {
        return SnapPoint(point, out _);
    }

    /// <summary>
    /// The point is projected radially onto the circle but not clamped to the arc's ends; the
    /// returned T shows whether it falls within them.
    /// </summary>
    public double SnapPoint(
        PointD point,
        out PointD snapPt)
    {
        snapPt = GetPointOnArc(point, true);

        return T(snapPt);
    }

    public PointD SnapPoint(PointD point)
    {
        return GetPointOnArc(point, true);
    }

    public PointD GetStartPointWithDiffRadius(double radius)
    {
        return GetPointWithRadius(StartPt, radius);
    }

    public PointD GetEndPointWithDiffRadius(double radius)
    {
        return GetPointWithRadius(EndPt, radius);
    }

    public PointD GetPointWithRadius(
        PointD point,
        double radius)
    {
        PointD diffvec = GetVecFromCenter(point);
        diffvec = diffvec.ScaledVector(radius);
        PointD newPt = Center + diffvec;
        newPt = newPt.SetZ(point.Z);

        return newPt;
    }

    public PointD GetVecFromCenter(PointD point)
    {
        return PointD.VectorXY(Center, point);
    }

    public double GetAngleFromCenter(
        PointD point)
    {
        return GetVecFromCenter(point).AngleArc;
    }

    public double GetAngleFromCenterAndStart(
        PointD point)
    {
        double angle = GetAngleFromCenter(point);
        if (angle < StartAngle)
        {
            angle += 360.0;
        }

        return angle;
    }

    /// <summary>
    /// Converts an arc length at the start radius to degrees: radius 10 and distance 5 give 0.5
    /// radians, about 28.65 degrees.
    /// </summary>
    public double GetAngle(double dist)
    {
        return Angle.RadToDeg(dist / Radius);
    }

    public PointD GetCenterPointOnArc()
    {
        double startAng = StartAngle;
        double endAng = EndAngle;
        double ang = ((endAng - startAng) * 0.5) + startAng;

        return GetPoint(ang.ToTurnDegrees());
    }

    /// <summary>
    /// Keeps only the point's direction from the center, so the result may lie outside the arc's
    /// ends; the input Z is copied to it.
    /// </summary>
    [SktMethodCertified]
    public PointD GetPointOnArc(
        PointD point,
        bool useStart)
    {
        var ang = GetAngleFromCenter(point).ToTurnDegrees();

        PointD newPt = GetPoint(ang, useStart);
        newPt = newPt.SetZ(point.Z);

        return newPt;
    }

    /// <summary>
    /// Moves around the circle by an arc length, positive toward the end and negative toward the
    /// start, at the start radius; the result is not clamped to the arc.
    /// </summary>
    public PointD GetPointOnArc(
        PointD point,
        double offset)
    {
        double ang = GetAngleFromCenterAndStart(point);
        double aroff = GetAngle(offset);

        PointD newPt = GetPoint((ang + aroff).ToTurnDegrees());
        newPt = newPt.SetZ(point.Z);

        return newPt;
    }

    /// <summary>
    /// Only points past the end angle are changed, each one replaced by the nearer end as judged by
    /// the middle of the unused part. Points within the sweep are left as they are, even when they
    /// are not on the circle.
    /// </summary>
    public void ConstrainPointToArc(
        ref PointD point)
    {
        double ang = GetAngleFromCenterAndStart(point);

        if (ang > EndAngle)
        {
            if (ang > GetOppositeArcMidAngle())
            {
                point = StartPt;
            }
            else
            {
                point = EndPt;
            }
        }
    }

    /// <summary>
    /// Splits at the angular middle; offset is an arc length trimmed from each side of the split
    /// point, so the halves end up twice the offset apart.
    /// </summary>
    public void SplitArc(
        out Arc newArc0,
        out Arc newArc1,
        double offset)
    {
        PointD pt = GetCenterPointOnArc();
        SplitArcOnPoint(pt, out newArc0, out newArc1, offset);
    }

    public void SplitArcOnPoint(
        PointD pt,
        out Arc newArc0,
        out Arc newArc1,
        double offset)
    {
        newArc0 = SplitArcOnPointLeft(pt, offset);
        newArc1 = SplitArcOnPointRight(pt, offset);
    }
    private Arc SplitArcOnPointLeft(
        PointD pt,
        double offset)
    {
        PointD newPt = GetPointOnArc(pt, -offset);

        ConstrainPointToArc(ref newPt);

        return new Arc(Center, StartPt, newPt);
    }
    private Arc SplitArcOnPointRight(
        PointD pt,
        double offset)
    {
        PointD newPt = GetPointOnArc(pt, offset);

        ConstrainPointToArc(ref newPt);

        return new Arc(Center, newPt, EndPt);
    }

    /// <summary>
    /// Both points are projected onto the circle and clamped before being ordered by angle, so they
    /// may be passed in either order. The arc is cut at the lower point into a0 and a remainder,
    /// and that remainder is cut at the higher point into a1 and a2, giving three consecutive arcs.
    /// </summary>
    public void SplitArcOnPoints(
        PointD pt0,
        PointD pt1,
        out Arc a0,
        out Arc a1,
        out Arc a2)
    {
        pt0 = GetPointOnArc(pt0, true);
        pt1 = GetPointOnArc(pt1, true);

        ConstrainPointToArc(ref pt0);
        ConstrainPointToArc(ref pt1);

        double ang0 = GetAngleFromCenterAndStart(pt0);
        double ang1 = GetAngleFromCenterAndStart(pt1);
        if (ang0 > ang1)
        {
            PointD t = pt0;
            pt0 = pt1;
            pt1 = t;
        }

        SplitArcOnPoint(pt0, out a0, out Arc a3, 0);
        a3.SplitArcOnPoint(pt1, out a1, out a2, 0);
    }

    public Arc GetArcSplitOnPoints(
        PointD pt0,
        PointD pt1)
    {
        pt0 = GetPointOnArc(pt0, true);
        pt1 = GetPointOnArc(pt1, true);

        ConstrainPointToArc(ref pt0);
        ConstrainPointToArc(ref pt1);

        double ang0 = GetAngleFromCenterAndStart(pt0);
        double ang1 = GetAngleFromCenterAndStart(pt1);
        if (ang0 > ang1)
        {
            PointD t = pt0;
            pt0 = pt1;
            pt1 = t;
        }

        return SplitArcOnPointRight(pt0, 0).SplitArcOnPointLeft(pt1, 0);
    }

    public Arc GetArcWithDiffRadius(double radius)
    {
        PointD pt0 = GetStartPointWithDiffRadius(radius);
        PointD pt1 = GetEndPointWithDiffRadius(radius);

        return new Arc(Center, pt0, pt1);
    }

    public void GetPointsOnArc(double arcDivs, GeomD points)
    {
        GetPointsOnArc(arcDivs, points, null);
    }

    /// <summary>
    /// Appends points spaced by the arc length arcDivs, working outward in both directions from a
    /// pivot, which is the arc's middle unless midPoint is given. The leftover spacing therefore
    /// falls at the two ends. Every point takes StartPt's Z.
    /// </summary>
    public void GetPointsOnArc(
        double arcDivs,
        GeomD points,
        PointD? midPoint)
    {
        double aroff = GetAngle(arcDivs);
        double startAng = StartAngle;
        double endAng = EndAngle;
        PointD pivPt;

        if (!midPoint.HasValue)
        {
            pivPt = GetCenterPointOnArc();
        }
        else
        {
            pivPt = midPoint.Value;
        }

        double pivAng = GetAngleFromCenterAndStart(pivPt);

        // GET POINTS BEFORE PIVOT POINT...
        double iterAng = pivAng;
        // This first run goes from the pivot down toward the start, so it is collected backwards.
        // With start 0, end 90, a 20 degree step and a pivot at 45, it adds 45, 25 and 5.
        while (iterAng > startAng)
        {
            var newPt = GetPoint(iterAng.ToTurnDegrees());
            newPt = newPt.SetZ(StartPt.Z);
            points.AddPoint(newPt);

            iterAng -= aroff;
        }

        // INCASE THINGS STARTED TO GET WONKY...
        if (points.Count == 0) return;

        // THIS CHECK WILL CHECK IF THE LAST POINT IN POINTS IS
        // THE SAME AS THE START PT...
        PointD lp = points.LastPoint;
        // StartPt is appended unless the last sample already lies on it, so the run ends exactly
        // on the start.
        if (!lp.IsEqualByDistanceXY(StartPt))
        {
            points.AddPoint(StartPt);
        }

        // Reversing puts the first run in start-to-pivot order, for example 0, 5, 25, 45, before
        // the second run is appended.
        points.Reverse();

        // GET POINTS AFTER THE PIVOT POINT...
        iterAng = pivAng + aroff;
        // The second run begins one step past the pivot so the pivot is not added twice; in the
        // example it adds 65 and 85, and then EndPt at 90.
        while (iterAng < endAng)
        {
            PointD newPt = GetPoint(iterAng.ToTurnDegrees());
            newPt = newPt.SetZ(StartPt.Z);
            points.AddPoint(newPt);

            iterAng += aroff;
        }

        lp = points.LastPoint;
        if (!lp.IsEqualByDistanceXY(EndPt))
        {
            points.AddPoint(EndPt);
        }
    }


    /// <summary>
    /// Moves the start back and the end forward by the arc length dist on the same circle; a
    /// negative dist shortens the arc.
    /// </summary>
    public Arc Extend(double dist)
    {
        PointD start = GetPointOnArc(StartPt, -dist);
        PointD end = GetPointOnArc(EndPt, dist);

        return new Arc(Center, start, end, Flat);
    }

    /// <summary>
    /// ONARC keeps a candidate only if its arc T is in range, and ONLINE only if its parameter
    /// along pt0 to pt1 is in range; with NONE every candidate passes.
    /// </summary>
    private bool IntersectArcAndSegTest(
        PointD testPt,
        PointD pt0,
        PointD pt1,
        IntersectFlag flag)
    {
        bool intersects = true;
        if ((flag & IntersectFlag.ONARC) > 0)
        {
            intersects = (T(testPt).Range0_1());
        }

        if (intersects && (flag & IntersectFlag.ONLINE) > 0)
        {
            intersects = PointD.TValue(testPt, pt0, pt1).Range0_1();
        }

        return intersects;
    }

    public int IntersectLine(
        PointD pt0,
        PointD pt1,
        out PointD intPt0,
        out PointD intPt1)
    {
        return IntersectLine(pt0, pt1, out intPt0, out intPt1, IntersectFlag.ONARC | IntersectFlag.ONLINE);
    }

    public int IntersectLine(
        LineSeg seg,
        out PointD intPt0,
        out PointD intPt1)
    {
        return IntersectLine(seg.P0, seg.P1, out intPt0, out intPt1, IntersectFlag.ONARC | IntersectFlag.ONLINE);
    }
    /// <summary>
    /// Substitutes pt0 + t * (pt1 - pt0) into the circle equation, which gives a quadratic in t
    /// with a = |dir|², b = 2 dir·(pt0 - center) and c = |pt0 - center|² - r². With the center at
    /// the origin, radius 1 and the segment from (-2,0) to (2,0): a is 16, b is -16, c is 3 and the
    /// discriminant is 64. The roots t = 0.75 and 0.25 give (1,0) and (-1,0). Out points can hold
    /// candidates that were not counted, so only the first n are meaningful.
    /// </summary>
    [SktMethodCertified]
    public int IntersectLine(
        PointD pt0,
        PointD pt1,
        out PointD intPt0,
        out PointD intPt1,
        IntersectFlag flag)
    {
        intPt0 = PointD.Origin;
        intPt1 = PointD.Origin;

        // CONVERT THEM TO 2D POINTS...
        pt0 = pt0.NoZ();
        pt1 = pt1.NoZ();

        // DEFINE THE DIRECTION VECTOR OF THE SEGMENT...
        PointD diffVec = pt1 - pt0;

        PointD fVec = pt0 - Center;
        // DEFINE THE QUADRATIC FORMULA ELEMENTS...
        double a = diffVec.DotProduct(diffVec);
        double b = 2 * diffVec.DotProduct(fVec);
        // The expansion equals |pt0 - center|²; the Z of the center does not enter, because pt0
        // has no Z.
        double c = Center.NoZ().MagnitudeSquared + pt0.MagnitudeSquared;
        c -= 2 * Center.DotProduct(pt0);
        double rad = Radius;
        c -= (rad * rad);
        double d = 4 * a * c;

        // SOLVE THE QUADRATIC FORMULA...
        double discrim = b * b - d;
        double a2 = 2 * a;

        double t;                                       // T-VALUE.

        // ZERO RESULTS COUNTER...
        int n = 0;

        // CHECK IF THE DISCRIMIMANT IS ZERO (one result)...
        if (discrim.EQ0())
        {
            // DEFINE THE T RESULT...
            t = -b / a2;

            PointD ext = new PointD(
                pt0.X + t * diffVec.X,
                pt0.Y + t * diffVec.Y,
                0);

            if (IntersectArcAndSegTest(ext, pt0, pt1, flag))
            {
                n++;
            }

            intPt0 = ext;
        }
        // CHECK IF THE DISCRIMINAMT IS POSITIVE (two results)...         
        else if (discrim > 0)
        {
            // DEFINE THE DISCRIMINMAT COMPONMENTS...
            double sqrt = Math.Sqrt(b * b - d);

            // COMPUTE THE ROOT OF THE LINE T VALUES...
            t = (-b + sqrt) / a2;

            // GET THE FIRST LINE POINT...
            PointD l0 = new PointD(
                pt0.X + t * diffVec.X,
                pt0.Y + t * diffVec.Y,
                0);

            if (IntersectArcAndSegTest(l0, pt0, pt1, flag))
            {
                n++;
            }

            intPt0 = l0;

            // COMPUTE ROOT 2...
            t = (-b - sqrt) / a2;

            // GET THE SECOND LINE POINT...
            PointD l1 = new PointD(
                pt0.X + t * diffVec.X,
                pt0.Y + t * diffVec.Y,
                0);

            // GET THE SECOND ARC POINT...
            bool swapPoints = false;
            if (IntersectArcAndSegTest(l1, pt0, pt1, flag))
            {
                n++;
                // If only the second root passes, it is swapped into intPt0 so the counted point
                // comes first.
                swapPoints = (n == 1);
            }

            intPt1 = l1;

            if (swapPoints)
            {
                PointD swap = intPt0;
                intPt0 = intPt1;
                intPt1 = swap;
            }
            // When both are counted, the one nearer pt0 goes first; in the example above (-1,0)
            // becomes intPt0.
            if (n == 2)
            {
                if (intPt1.Distance2D(pt0) < intPt0.Distance2D(pt0))
                {
                    PointD swap = intPt0;
                    intPt0 = intPt1;
                    intPt1 = swap;
                }
            }
        }
        // ...THEN THE DISCRMINANT MUST BE SOMEWHERE BELOW ZERO (no results)...
        else
        {
            // When the line misses the circle, segment endpoints that coincide with an arc
            // endpoint are still counted as touches.
            if (StartPt.IsEqualByDistanceXY(pt0) || EndPt.IsEqualByDistanceXY(pt0))
            {
                n++;
                intPt0 = pt0;
            }
            if (StartPt.IsEqualByDistanceXY(pt1) || EndPt.IsEqualByDistanceXY(pt1))
            {
                n++;
                intPt0 = pt1;
            }

        }

        // RETURN THE COUNTER VALUE...
        return n;
    }

    public int IntersectArc(
        Arc otherArc,
        out PointD intPt0,
        out PointD intPt1)
    {
        return IntersectArc(otherArc, out intPt0, out intPt1, false);
    }
    /// <summary>
    /// Circle-circle intersection whose hits are filtered by each arc's T, unless countOff is true,
    /// in which case both circle crossings are counted.
    /// </summary>
    public int IntersectArc(
        Arc otherArc,
        out PointD intPt0,
        out PointD intPt1,
        bool countOff)
    {
        intPt0 = PointD.Origin;
        intPt1 = PointD.Origin;

        double r0 = Radius;
        double r1 = otherArc.Radius;
        double d = Center.Distance2D(otherArc.Center);

        // For concentric arcs only equal radii can meet, and only where this start touches the
        // other's end or this end touches the other's start.
        if (d.EQ0())
        {
            int n = 0;
            if (r0.EQ(r1))
            {
                if (StartPt.IsEqualByDistanceXY(otherArc.EndPt))
                {
                    intPt0 = StartPt;
                    n++;
                }

                if (EndPt.IsEqualByDistanceXY(otherArc.StartPt))
                {
                    if (n > 0)
                    {
                        intPt1 = EndPt;
                    }
                    else
                    {
                        intPt0 = EndPt;
                    }
                    n++;
                }
            }

            return n;
        }
        if (d > (r0 + r1))
        {
            return 0;
        }

        if (d < Math.Abs(r0 - r1))
        {
            return 0;
        }

        int i = 0;
        double d2 = d * d;
        double r02 = r0 * r0;
        double r12 = r1 * r1;
        // a is the distance from this center along the center line to the chord midpoint m, and
        // r02 - a² is the squared half-chord, clamped at zero so a tangent that rounds slightly
        // negative still gives a point. With centers (0,0) and (2,0) and both radii 2: a is 1, the
        // half-chord is √3 and m is (1,0), giving (1,-√3) and (1,√3).
        double a = (d2 - r12 + r02) / (2d * d);
        double r20 = Math.Max(0.0, r02 - (a * a));

        double r = Math.Sqrt(r20);
        double vx = otherArc.Center.X - Center.X;
        double vy = otherArc.Center.Y - Center.Y;

        double f = a / d;
        double g = r / d;

        PointD m = new PointD(
            Center.X + (f * vx),
            Center.Y + (f * vy),
            0);

        double dX = vx * g;
        double dY = vy * g;

        // GET INT POINT ONE...
        PointD pt = new PointD(m.X + dY, m.Y - dX, 0);

        bool isOnArc0 = (T(pt).Range0_1());
        bool isOnArc1 = (otherArc.T(pt).Range0_1());

        if ((countOff) || (isOnArc0 & isOnArc1))
        {
            i++;
        }

        intPt0 = pt;

        // GET INT POINT TWO...
        pt = new PointD(m.X - dY, m.Y + dX, 0);
        isOnArc0 = (T(pt).Range0_1());
        isOnArc1 = (otherArc.T(pt).Range0_1());

        bool doSwap = false;
        if ((countOff) || (isOnArc0 & isOnArc1))
        {
            i++;
            doSwap = (i == 1);
        }

        intPt1 = pt;

        if (doSwap)
        {
            pt = intPt0;
            intPt0 = intPt1;
            intPt1 = pt;
        }

        return i;
    }

    /// <summary>
    /// Checks only the angular range through T; the distance from the center is not tested.
    /// </summary>
    public bool IsPointOnArc(PointD pt)
    {
        return T(pt).Range0_1();
    }

    /// <summary>
    /// Middle of the part of the circle the arc does not cover: start 0 and end 90 give 90 + 270 *
    /// 0.5 = 225. T and ConstrainPointToArc use it to decide whether an outside point is nearer the
    /// start or the end.
    /// </summary>
    [SktMethodCertified]
    public double GetOppositeArcMidAngle()
    {
        double endAng = EndAngle;
        return endAng + ((StartAngle + 360 - endAng) * 0.5);
    }

    // THIS YIELDS THE MID ANGLE OF THE ARC WE DON'T USE...
    public static double GetOppositeArcMidAngle(
        double startAng,
        double endAng)
    {
        return endAng + ((startAng + 360 - endAng) * 0.5);
    }
    #endregion
    #region INTERNAL CLASSES ===================================================
    [Flags]
    public enum IntersectFlag
    {
        NONE = 0,
        ONARC = 1,
        ONLINE = 2
    }
    #endregion
}
