using System;
using System.Collections.Generic;      
using Sketch.Utils;
using Sketch.Sys;
using Sketch.Interface.Extras;


namespace Sketch.Sys
{
    /// <summary>
    /// Immutable 3D value used both as a position and as a direction vector; every operation
    /// returns a new PointD rather than changing this one.
    /// </summary>
    [Serializable]
    public struct PointD : IDumpableObject
    {                  
  #region Properties
                
        public static readonly PointD Origin = new PointD(0.0, 0.0, 0.0);
        public static readonly PointD Scale = new PointD(1, 1, 1);

        /// <summary>
        /// Bounds are built from int limits, so they sit near plus or minus 2.1e9 rather than at
        /// the double range.
        /// </summary>
        public static readonly PointD Max = new PointD(int.MaxValue, int.MaxValue, int.MaxValue);
        public static readonly PointD Min = new PointD(int.MinValue, int.MinValue, int.MinValue);

        /// <summary>
        /// All-NaN sentinel; IsError and HasNaN detect it, and == never matches it because NaN
        /// compares unequal.
        /// </summary>
        public static readonly PointD Error = new PointD(double.NaN, double.NaN, double.NaN);

        public readonly double X;
        public readonly double Y;
        public readonly double Z;

        #endregion // End Properties

        #region Constructors

        public PointD(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// A point in the XY plane (Z = 0).
        /// </summary>
        public PointD(double x, double y)
            : this(x, y, 0)
        {
        }

        /// <summary>
        /// Needs at least three values; with two or fewer the point falls back to the origin
        /// instead of throwing, and values past the third are ignored.
        /// </summary>
        public PointD(List<double> pts)
        {
            if (pts.Count > 2)
            {
                X = pts[0];
                Y = pts[1];
                Z = pts[2];
            }
            else
            {
                X = 0;
                Y = 0;
                Z = 0;
            }        
        }
  #endregion // End Constructors

  #region Public Methods


        public double Magnitude => (double) SktMath.FastLength(X, Y, Z);

        public double MagnitudeSquared => X * X + Y * Y + Z * Z;

        public double MagnitudeXY => (double) SktMath.FastLength(X, Y, 0.0);

        public double MagnitudeSquaredXY => X * X + Y * Y;

        /// <summary>
        /// Angle in degrees of this point as a vector from the origin, measured from the X axis
        /// </summary>
        public double Angle => Sketch.Sys.Angle.RadToDeg(Math.Atan2(Y, X));
        
        /// <summary>
        /// Maps the signed Atan2 range onto 0 to 360; for example -90 becomes 270.
        /// </summary>
        public double Angle360
        {
            get
            {
                double rslt = Angle;
                if (rslt < 0)
                {
                    return 360 + rslt;
                }
                return rslt;
            }
        }

        /// <summary>
        /// Clockwise angle from the X axis: -90 becomes 90 and 90 becomes 270, while 0 becomes 360
        /// rather than 0.
        /// </summary>
        public double AngleArc
        {
            get
            {
                double rslt = Angle;
                if (rslt < 0)
                {
                    rslt = -rslt;
                }
                else
                {
                    rslt = 360 + -rslt;
                }
                return rslt;
            }
        }

        /// <summary>
        /// Open bounds, so a point exactly on the limit counts as outside.
        /// </summary>
        public bool IsInsidbrimeRelBoundsXY => X < 3810000.0 &&
                                              X > -3810000.0 &&
                                              Y < 3810000.0 &&
                                              Y > -3810000.0;

        public override string ToString()
        {
            return X + " " + Y + " " + Z;
        }

        /// <summary>
        /// Equality is fuzzy per component, so the hash comes from the coordinates rounded to
        /// whole units: points that differ by rounding error hash the same unless they straddle a
        /// half-unit boundary.
        /// </summary>
        public override int GetHashCode()
        {
            return ((long)Math.Round(X)).GetHashCode() ^ (((long)Math.Round(Y)).GetHashCode() * 31) ^ (((long)Math.Round(Z)).GetHashCode() * 961);
        }

        public override bool Equals(object obj)
        {
            if (obj is PointD)
            {
                PointD pt = (PointD) obj;
                return this == pt;
            }
            return false;
        }

        /// <summary>
        /// Component-wise fuzzy comparison through EQ with its default tolerance, not an exact bit
        /// match.
        /// </summary>
        public static bool operator ==(PointD left, PointD right)
        {
            return left.X.EQ(right.X) && left.Y.EQ(right.Y) && left.Z.EQ(right.Z);
        }

        /// <summary>
        /// Written as the exact negation of ==, so the two operators must change together.
        /// </summary>
        public static bool operator !=(PointD left, PointD right)
        {
            return !left.X.EQ(right.X) || !left.Y.EQ(right.Y) || !left.Z.EQ(right.Z);
        }

        #region Dump
        public string DumpPoints()
        {
            return "[" + this + "]";
        }
        #endregion

        public bool IsZero()
        {
            return X.EQ0() && Y.EQ0() && Z.EQ0();
        }

        public bool IsZero(double eps)
        {
            return X.EQ0(eps) && Y.EQ0(eps) && Z.EQ0(eps);
        }

        public bool IsError()
        {
            return double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Z);
        }

        public bool IsEqual(PointD pt)
        {
            return X.EQ(pt.X) && Y.EQ(pt.Y) && Z.EQ(pt.Z);
        }

        public bool IsEqual(PointD pt, double eps)
        {
            return X.EQ(pt.X, eps) && Y.EQ(pt.Y, eps) && Z.EQ(pt.Z, eps);
        }

        /// <summary>
        /// is absolute distance less than or equal to 0.001
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool IsEqualByDistance(PointD pt)
        {
            return IsEqualByDistance(pt, 0.001);
        }

        public bool IsEqualByDistance(PointD pt, double eps)
        {
            // Euclidean 3D distance, unlike IsEqual which checks each axis on its own.
            return Distance(pt) <= eps;
        }

        public bool IsOpposite(PointD pt)
        {
            return (-X).EQ(pt.X) && (-Y).EQ(pt.Y) && (-Z).EQ(pt.Z);
        }

        public bool IsOpposite(PointD pt, double eps)
        {
            return (-X).EQ(pt.X, eps) && (-Y).EQ(pt.Y, eps) && (-Z).EQ(pt.Z, eps);
        }

        public bool IsEqualOrOpposite(PointD pt)
        {
            return IsEqual(pt) || IsOpposite(pt);
        }

        public bool IsEqualOrOpposite(PointD pt, double eps)
        {
            return IsEqual(pt, eps) || IsOpposite(pt, eps);
        }

        public bool HasNaN()
        {
            return (double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Z));
        }

        /// <summary>
        /// This can not tell if a vector is positive or negative parallel
        /// </summary>
        /// <param name="vec"></param>
        /// <param name="angleEps"></param>
        /// <returns></returns>
        public bool IsParallelXY(PointD vec, Angle.Turn angleEps)
        {
            //if the cross product divided by their magnitudes is 0 then the two vectors are parallel
            return (CrossProductXY(this, vec) / (MagnitudeXY * vec.MagnitudeXY)).EQ0(Math.Sin(angleEps.Radians));
        }

        public bool IsEqualXY(PointD pt)
        {
            return IsEqualXY(pt, 0.001);
        }

        public bool IsEqualXY(PointD pt, double eps)
        {
            return SktMath.DoubleEQ(X, pt.X, eps) && SktMath.DoubleEQ(Y, pt.Y, eps);
        }

        /// <summary>
        /// is squared XY distance within 0.000001
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool IsEqualByDistanceXY(PointD pt)
        {
            // Compares squared distance, so 0.000001 here matches a linear tolerance of 0.001.
            return IsEqualXYSquaredEPS(pt, 0.000001);
        }
        public bool IsEqualByDistanceXY(PointD pt, double eps)
        {
            // The tolerance is squared to match DistanceSquared2D; for example eps 0.01 gives
            // 0.0001.
            return IsEqualXYSquaredEPS(pt, eps * eps);
        }

        private bool IsEqualXYSquaredEPS(PointD pt, double squaredEps)
        {
            return DistanceSquared2D(pt).EQ0(squaredEps);
        }
      
        /// <summary>
        /// Checks out even if the vectors are not normalized
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public bool IsRightAngleTo(PointD op)
        {
            return DotProduct(op).EQ0();
        }

        /// <summary>
        /// Returns 0 if they point in the exact same direction
        /// 180 if they are opposite directions and terend to 90 if they r at right angles
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public double SubtractAngle(PointD op)
        {
            // Both angles lie in -180 to 180, so the raw difference can reach 360; folding above
            // 180 keeps the shorter way round, for example 350 becomes 10.
            double angleDiff = Math.Abs(Angle - op.Angle);

            if (angleDiff > 180)
            {
                angleDiff = 360 - angleDiff;
            }

            return angleDiff;
        }

        /// <summary>
        /// Returns the number of degrees between the 2 points given a centerpt that represents the center of an arc
        /// </summary>
        /// <param name="startPt"></param>
        /// <param name="endPt"></param>
        /// <param name="cw"></param>
        /// <returns></returns>
        public double AngularDistanceXY(PointD startPt, PointD endPt, bool cw)
        {
            return AngularDistanceXYVec(NormalizedVectorXY(this, startPt), NormalizedVectorXY(this, endPt), cw);
        }

        public static double AngularDistanceXYVec(PointD startVec, PointD endVec, bool cw)
        {
            double stAngle = startVec.Angle360;
            double enAngle = endVec.Angle360;

            // Swapping the ends lets one counter-clockwise sweep formula serve both directions.
            if (cw)
            {
                //inverse then because they will be in the wrong order
                double tempSt = stAngle;
                stAngle = enAngle;
                enAngle = tempSt;
            }

            // Equal start and end angles fall to the else branch and return 360, a full turn, not
            // 0.
            if (stAngle < enAngle)
            {
                return (enAngle - stAngle);
            }
            else
            {
                // Wraps through 0; for example start 300 and end 30 gives 30 + 60 = 90.
                return enAngle + (360 - stAngle);
            }
        }

        #region Operator overloads

        public PointD Add(PointD op)
        {
            return new PointD(X + op.X, Y + op.Y, Z + op.Z);
        }

        public PointD Subtract(PointD op)
        {
            return new PointD(X - op.X, Y - op.Y, Z - op.Z);
        }

        /// <summary>
        /// finds the arc length formed by starting at A between this pt and point given given a pt center
        /// </summary>
        public double DistanceAlongArc2D(PointD p, PointD center)
        {
            PointD a = new PointD(X, Y, 0);
            PointD b = new PointD(p.X, p.Y, 0);
            Arc ar = new Arc(center, a, b);
            return ar.Radius * (Sketch.Sys.Angle.DegToRad(ar.SweepAngle));
        }
        public double DistanceAlongVecXY(PointD pt, PointD vector)
        {
            // Builds a long segment through pt along the vector so the snap stays on the line; the
            // result is an unsigned XY distance, so it does not say which side of pt the snap lies
            // on.
            LineSeg ls = new LineSeg(pt, vector, 152400.0);

            PointD snapPoint = ls.SnapPointXY(this, 0.000001);
            return pt.Distance2D(snapPoint);
        }

        /// <summary>
        /// Returns a Distance
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public double Distance(PointD op)
        {
            return Math.Sqrt(DistanceSquared(op));
        }

        /// <summary>
        /// z distance is ignored for a distance2D
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public double Distance2D(PointD op)
        {
            return Math.Sqrt(DistanceSquared2D(op));
        }

        /// <summary>
        /// Returns a DistanceSquared
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public double DistanceSquared(PointD op)
        {
            double temp1, temp2, tmep3;
    
            temp1 = op.X - X;
            temp2 = op.Y - Y;
            tmep3 = op.Z - Z;

            temp1 = temp1 * temp1;
            temp2 = temp2 * temp2;
            tmep3 = tmep3 * tmep3;

            return (temp1 + temp2 + tmep3);
        }

        public double DistanceSquared2D(PointD op)
        {
            double temp1 = op.X - X;
            double temp2 = op.Y - Y;

            temp1 = temp1 * temp1;
            temp2 = temp2 * temp2;
            
            return (temp1 + temp2);
        }

        public PointD Normalize()
        {
            double magSq = MagnitudeSquared;

            // A zero-length vector gives the origin instead of dividing by zero and producing NaN.
            if (magSq == 0)
            {
                return PointD.Origin;
            }

            double invertedScale = 1.0 / Math.Sqrt(magSq);
            return new PointD (X * invertedScale, Y * invertedScale, Z * invertedScale);
        }

        /// <summary>
        /// The unit vector of this direction with each component moved from -1..1 into 0..1
        /// (c * 0.5 + 0.5), as the OpenGL engines store normals in a normalisation cube map.
        /// </summary>
        public PointD PackTo01()
        {
            PointD n = Normalize();
            return new PointD(n.X * 0.5 + 0.5, n.Y * 0.5 + 0.5, n.Z * 0.5 + 0.5);
        }

        /// <summary>
        /// The opposite vector.
        /// </summary>
        public PointD Negate()
        {
            return -this;
        }

        public PointD NormalizeXY()
        {
            double magSq = MagnitudeSquaredXY;

            if (magSq == 0)
            {
                return PointD.Origin;
            }

            double invertedScale = 1.0 / Math.Sqrt(magSq);
            return new PointD(X * invertedScale, Y * invertedScale, 0.0);
        }

        /// <summary>
        /// Sets the length to the scaler while keeping direction; for example (3,4,0) with 10 gives
        /// (6,8,0).
        /// </summary>
        public PointD ScaledVector(double scaler)
        {
            double magSq = MagnitudeSquared;

            if (magSq == 0)
            {
                return PointD.Origin;
            }

            double invertedScale = 1.0 / Math.Sqrt(magSq);

            return new PointD (X * invertedScale * scaler,
                               Y * invertedScale * scaler,
                               Z * invertedScale * scaler);

        }

        public PointD ScaledVectorXY(double scaler)
        {
            double magSq = MagnitudeSquaredXY;

            if (magSq == 0)
            {
                return PointD.Origin;
            }

            double invertedScale = 1.0 / Math.Sqrt(magSq);

            return new PointD (X * invertedScale * scaler,
                               Y * invertedScale * scaler,
                               0.0);
        }




        #region Multiply by Scalar

        public PointD Multiply(double op)
        {
            return new PointD(X * op,
                              Y * op,
                              Z * op);
        }

        #endregion

        public PointD RotateXY(Angle.Turn angle)
        {
            // Exact shortcuts for common angles avoid cos and sin rounding, so a 90 degree turn
            // stays exact.
            double deg = angle.Degrees;
            //these are trivial
            if (deg.EQ(-90))
            {
                return new PointD(Y, -X, Z);
            }
            if (deg.EQ(90))
            {
                return new PointD(-Y, X, Z);
            }
            if (deg.EQ(-180))
            {
                return new PointD(-X, -Y, Z);
            }
            if (deg.EQ(180))
            {
                return new PointD(-X, -Y, Z);
            }
            //these are commonly used
            if (deg.EQ(-45))
            {
                return new PointD(X * 0.7071067811865476 + Y * 0.7071067811865476, Y * 0.7071067811865476 - X * 0.7071067811865476, Z);
            }
            if (deg.EQ(45))
            {
                return new PointD(X * 0.7071067811865476 - Y * 0.7071067811865476, Y * 0.7071067811865476 + X * 0.7071067811865476, Z);
            }
            if (deg.EQ(-22.5))
            {
                return new PointD(X * 0.923879532511287 + Y * 0.38268343236509, Y * 0.923879532511287 - X * 0.38268343236509, Z);
            }
            if (deg.EQ(22.5))
            {
                return new PointD(X * 0.923879532511287 - Y * 0.38268343236509, Y * 0.923879532511287 + X * 0.38268343236509, Z);
            }
            //now we may aswell optimize against zero
            if (deg.EQ0())
            {
                return new PointD(X, Y, Z);
            }
            //and finally the general case

            double rad = Sketch.Sys.Angle.DegToRad(deg);

            // Positive degrees turn counter-clockwise in XY; Z is always kept.
            return RotateXY(Math.Cos(rad), Math.Sin(rad));
        }

        public PointD RotateXY(double cosTheta, double sinTheta)
        {
            double x = (X * cosTheta) - (Y * sinTheta);
            double y = (Y * cosTheta) + (X * sinTheta);
            return new PointD(x, y, Z);
        }


        public PointD RotateXY90()
        {
            return new PointD(-Y, X, Z);
        }

        public PointD RotateXYMinus90()
        {
            return new PointD(Y, -X, Z);
        }

        public PointD RotateXY180()
        {
            return new PointD(-X, -Y, Z);
        }

        public double DotProduct(PointD op)
        {
            double temp;
            temp = X * op.X;
            temp = temp + Y * op.Y;
            return (temp + Z * op.Z);
        }

        public double AngleBetweenXY(PointD other, bool ccw)
        {
            // XY positions that coincide within 0.001 return 0 before Atan2 runs.
            if (IsEqualByDistanceXY(other))
            {
                return 0;
            }
            //	break in inv tan up into quadrants by assiging the cross terms according
            //	to winding direction. Winding always goes in clockwise so if ccw is true we
            //	have to flip them


            double x0, y0, x1, y1;
            if (ccw)
            {
                x0 = X;
                y0 = Y;
                x1 = other.X;
                y1 = other.Y;
            }
            else
            {
                x0 = other.X;
                y0 = other.Y;
                x1 = X;
                y1 = Y;
            }

            //we constrain to forward z - angle
            double retAngle = Math.Atan2(y1, x1) - Math.Atan2(y0, x0);
            if (retAngle < 0)
            {
                retAngle = (2 * Math.PI) + retAngle;
            }
            return retAngle;
        }

        public double AngleToPointXY(PointD other)
        {
            if (IsEqualByDistanceXY(other))
            {
                return 0;
            }

            // Unlike AngleBetweenXY this is in degrees and signed, -180 to 180.
            return Sketch.Sys.Angle.RadToDeg(Math.Atan2(other.Y - Y, other.X - X));
        }

        /// <summary>
        /// The four quadrants even included the origin for some reason
        /// </summary>
        /// <returns></returns>
        public uint Quadrant()
        {

            // Even results mark points on an axis within eps and odd results mark points strictly
            // inside a quadrant, as SortValue relies on.
            return Quadrant(0.001);
        }

        public uint Quadrant(double eps)
        {
            return SktMath.VQuadrant(X, Y, eps);
        }



        /// <summary>
        /// sorts points by counter clockwise quadrant, starting at 0
        /// and integer part of value gives quadrant, the fraction orders
        /// points within the quadrant
        /// </summary>
        /// <returns></returns>
        public double SortValue()
        {
            return SortValue(0.001);
        }

        public double SortValue(double eps)
        {
            // Axis quadrants get whole numbers 0 to 3 so they sort before any point inside the
            // next quadrant.
            int q = (int)Quadrant(eps);
            switch (q)
            {
                case 0: return 0; //X axis
                case 2: return 1; //Y axis
                case 4: return 2; //-X axis
                case 6: return 3; //-Y axis
                default:
                    // Scales the point to length 0.7071 so each quadrant maps into a 0 to 1
                    // fraction added to its index; for example (1,1) gives x = y = 0.5, so 1 - x =
                    // 0.5 and SortValue = 0.5.
                    double scale = 0.7071067811865476 / Math.Sqrt(X * X + Y * Y);
                    double x = X * scale;
                    double y = Y * scale;
                    switch (q)
                    {
                        case 1: return 0 + (y < x ? y : 1 - x); //NE CCW
                        case 3: return 1 + (-x < y ? -x : 1 - y); //NW CCW
                        case 5: return 2 + (-y < -x ? -y : 1 + x); //SW CCW
                        case 7: return 3 + (x < -y ? x : 1 + y); //SE CCW
                        default: return 0;
                    }
            }
        }


        public PointD Translate(PointD vec, double distance)
        {
            // Moves exactly distance along vec whatever its length; a zero vector gives NaN
            // coordinates.
            double scalar = (distance * 1.0 / vec.Magnitude);
            return new PointD(X + (vec.X * scalar), Y + (vec.Y * scalar), Z + (vec.Z * scalar));
        }

        /// <summary>
        /// returns new pt where z comes from the plane
        /// </summary>
        /// <param name="eq"></param>
        /// <returns></returns>
        public PointD ProjectZToPlane(in PlaneEq eq)
        {
            return new PointD(X, Y, eq.GetZ(X, Y));
        }

        /// <summary>
        /// returns new pt where z comes from the plane
        /// </summary>
        /// <param name="eq"></param>
        /// <param name="minZLimit"></param>
        /// <returns></returns>
        public PointD ProjectZToPlaneMinZ(in PlaneEq eq, double minZLimit)
        {
            double z;
            z = eq.GetZ(X, Y);
            // Clamps the plane height from below, so a point never drops under minZLimit.
            z = Math.Max(z, minZLimit);
            return new PointD(X, Y, z);
        }

        public PointD SnapXToGrid(double gridSize)
        {
            // Zero or negative grid sizes leave the point unchanged.
            if (gridSize > 0)
            {
                return (new PointD(SnapToGrid(X, gridSize), Y, Z));
            }
            else
            {
                return this;
            }
        }

        public PointD SnapYToGrid(double gridSize)
        {
            if (gridSize > 0)
            {
                return (new PointD(X, SnapToGrid(Y, gridSize), Z));
            }
            else
            {
                return this;
            }
        }

        public PointD SnapZToGrid(double gridSize)
        {
            if (gridSize > 0)
            {
                return (new PointD(X, Y, SnapToGrid(Z, gridSize)));
            }
            else
            {
                return this;
            }
        }

        public PointD SnapToGrid(double gridSize)
        {
            PointD snap = SnapXToGrid(gridSize);
            snap = snap.SnapYToGrid(gridSize);
            return (snap.SnapZToGrid(gridSize));
        }

        /// <summary>
        /// Rounds to the nearest multiple with halves going away from zero; with grid 10, 15 gives
        /// 20 and -15 gives -20, while -14 gives -10.
        /// </summary>
        private static double SnapToGrid(double coord, double gridSize)
        {
            // C# remainder keeps the sign of coord, so Abs is taken and the negative branch
            // reverses the direction of the shift.
            double mod = Math.Abs(coord % gridSize);
            double rslt;

            if (coord < 0)
            {
                if (mod >= gridSize / 2)
                {
                    rslt = coord - (gridSize - mod);

                }
                else
                {
                    rslt = coord + mod;
                }
            }
            else
            {
                if (mod >= gridSize / 2)
                {
                    rslt = coord + gridSize - mod;
                }
                else
                {
                    rslt = coord - mod;
                }
            }

            return rslt;
        }

        /// <summary>creates a copy of the XY - flattening the Z to 0</summary>
        public PointD ProjectXY() 
        { 
            return new PointD(X, Y, 0); 
        }





        public double GetAngleZ(PointD pt0)
        {
            PointD vec = Sketch.Sys.PointD.NormalizedVector(pt0, this);

            double magXY = vec.MagnitudeXY;
            // A purely vertical or zero vector has no XY length; 0 is returned instead of dividing
            // by zero.
            if (magXY.EQ0())
            {
                return 0;
            }
            double rslt = Sketch.Sys.Angle.RadToDeg(Math.Atan(vec.Z / magXY));
            // Slopes within 2 degrees of level are reported as exactly 0.
            if (rslt.EQ0(2))
            {
                return 0;
            }
            
            return rslt;
        }

        #endregion // End Public Methods

  #region Static Methods

        public static PointD Vector(PointD pt0, PointD pt1)
        {
            return new PointD(pt1.X - pt0.X, pt1.Y - pt0.Y, pt1.Z - pt0.Z);
        }

        public static PointD VectorXY(PointD pt0, PointD pt1)
        {
            return new PointD(pt1.X - pt0.X, pt1.Y - pt0.Y, 0);
        }

        #region Normalizing Vectors

        /// <summary>
        /// Create a unit vector from the nPointVec coord system origin pointing to pt1
        /// </summary>
        /// <param name="p0">The origin.</param>
        /// <param name="p1">Defines the direction</param>
        /// <returns></returns>
        public static PointD NormalizedVector(PointD p0, PointD p1)
        {
            return Vector(p0, p1).Normalize();
        }

        // Normalizing disregarding the z
        // Create a unit vector from the nPointVec coord system origin pointing to pt1
        public static PointD NormalizedVectorXY(PointD p0, PointD p1)
        {
            return VectorXY(p0, p1).NormalizeXY();
        }

        #endregion

        #region Scaling Vectors

        public static PointD ScaledVector(PointD p0, PointD p1, double scale)
        {
            return Vector(p0, p1).ScaledVector(scale);
        }

        // Normalizing disregarding the z
        public static PointD ScaledVectorXY(PointD p0, PointD p1, double scale)
        {
            return VectorXY(p0, p1).ScaledVectorXY(scale);
        }

        #endregion

        #region Vector Multiplications

        /// <summary>
        /// Returns a Vector by the crossproduct rule, applied to two other vectors.
        /// The Vector parameter order matters NOT the order of this/op
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static PointD CrossProduct(PointD p1, PointD op)
        {
            double v0 = (p1.Y * op.Z) - (p1.Z * op.Y);
            double v1 = (p1.Z * op.X) - (p1.X * op.Z);
            double v2 = (p1.X * op.Y) - (p1.Y * op.X);
            return new PointD(v0, v1, v2);
        }

        /// <summary>
        /// Returns a scaler by the crossproduct rule, applied to two other vectors at Z = 0.
        /// the cross product only has a nonzero Z coord, we don't keep it since we can't effectively
        /// represent the result in 3d space
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static double CrossProductXY(PointD p1, PointD op)
        {
            return p1.X * op.Y - p1.Y * op.X;
        }

        /// <summary>
        /// Returns the dot product of p1 and op treating both as planar vectors a Z = 0.00000
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static double DotProductXY(PointD p1, PointD op)
        {
            double temp;
            temp = p1.X * op.X;
            return temp + p1.Y * op.Y;
        }

        #endregion

        public static bool IsCW(PointD vec0, PointD vec1)
        {
            // Zero cross product means collinear vectors, which also count as clockwise here.
            return CrossProduct(vec0, vec1).Z <= 0;
        }

        /// <summary>
        /// Finds the percentage along this vector where pt is, a negative value means that pt sits on the otherside of this vector
        /// </summary>
        public static double TValue(PointD pt, PointD linePt0, PointD linePt1)
        {
            // Uses fuzzy ==, so a near-zero segment returns double.MaxValue instead of dividing by
            // zero.
            if (linePt0 == linePt1)
            {
                return double.MaxValue; //return the highest posibl no assert;
            }

            PointD thisVec = PointD.Vector(linePt0, linePt1);

            // 0 at linePt0 and 1 at linePt1; values outside 0 to 1 fall beyond the ends.
            return PointD.Vector(linePt0, pt).DotProduct(thisVec) / thisVec.DotProduct(thisVec);
        }

        /// <summary>
        /// Returns a new point with X, Y, and Z be the largest of pt1 and pt2
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static PointD GetMax(PointD pt1, PointD pt2)
        {
            return new PointD(Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y), Math.Max(pt1.Z, pt2.Z));
        }

        /// <summary>
        /// Returns a new point with X, Y, and Z be the smallest of pt1 and pt2
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static PointD GetMin(PointD pt1, PointD pt2)
        {
            return new PointD(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Min(pt1.Z, pt2.Z));
        }

        public static PointD GetMidPoint(PointD p0, PointD p1)
        {
            return new PointD((.5 * (p0.X + p1.X)), (.5 * (p0.Y + p1.Y)), (.5 * (p0.Z + p1.Z)));
        }
        public static PointD GetMidPointXY(PointD p0, PointD p1)
        {
            return (new PointD((.5 * (p0.X + p1.X)), (.5 * (p0.Y + p1.Y)), 0.0));
        }
        #endregion

        #region Operator overloading

        public static PointD operator -(PointD point)
        {
            return new PointD(-point.X, -point.Y, -point.Z);
        }
        #region Add, subtract and multiply 3D pts

        public static PointD operator +(PointD p1, PointD p2)
        {
            return new PointD(p1.X + p2.X,
                              p1.Y + p2.Y,
                              p1.Z + p2.Z);
        }

        public static PointD operator -(PointD p1, PointD p2)
        {
            return new PointD(p1.X - p2.X,
                              p1.Y - p2.Y,
                              p1.Z - p2.Z);
        }

        #endregion

        #region Multiply by Scalar

        public static PointD operator *(PointD point, double op)
        {
            return new PointD(point.X * op,
                              point.Y * op, 
                              point.Z * op);
        }

        public static PointD operator /(PointD point, double op)
        {
            return new PointD(point.X / op,
                              point.Y / op, 
                              point.Z / op);
        }

        #endregion

        #endregion

        public PointD SetZ(double newZ)
        {
            return new PointD(X, Y, newZ);
        }

        public PointD NoZ()
        {
            return new PointD(X, Y, 0);
        }

        public PointD AddZ(double zAddon)
        {
            return new PointD(X, Y, Z + zAddon);
        }

        /// <summary>
        /// finds the midpoint on line BA respective to A so project(h, l)
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static PointD ProjectAontoB(PointD a, PointD b)
        {
            double aDOTb = a.DotProduct(b);
            // Perpendicular vectors return the origin early; the exact 0 test also stops a
            // zero-length b from being divided by.
            if (aDOTb == 0)
            {
                return Origin;
            }
            double bDOTb = b.DotProduct(b);
            double t = aDOTb / bDOTb;
            return (b * t);

        }

        /// <summary>
        /// finds the magntitude of the vector ProjectABontoB. Basically looking for
        /// the length of the Line Segment AB projected onto B.
        /// </summary>
        public static double ProjectAontoBMagnitude(PointD a, PointD b)
        {
            double aDOTb = a.DotProduct(b);
            if (aDOTb == 0)
            {
                return 0;
            }

            double bMag = b.Magnitude;
            return aDOTb / bMag;
        }

        /// <summary>
        /// finds the magntitude of the vector ProjectABontoB by avoiding as costly square root. Basically looking for 
        /// the length of the Line Segment AB projected onto B.
        /// </summary>
        public static double ProjectAontoBMagnitudeSquared(PointD a, PointD b)
        {
            // Returns the squared projected length, (a.b)^2 / (b.b); for example a = (3,4,0) and b
            // = (1,0,0) gives 9.
            double aDOTb = a.DotProduct(b);
            if (aDOTb == 0)
            {
                return 0;
            }
            aDOTb *= aDOTb;

            double bDOTb = b.DotProduct(b);

            return aDOTb / bDOTb;
        }

        public static PointD ProjectAontoBPerp(PointD a, PointD b)
        {
            return a - PointD.ProjectAontoB(a, b);
        }

        public static double ProjectAontoBPerpMagnitudeSquared(PointD a, PointD b)
        {
            // By Pythagoras, |a|^2 minus the squared projection is the squared perpendicular
            // distance.
            double AaDOTa = a.DotProduct(a);
            double magA = ProjectAontoBMagnitudeSquared(a, b);
            return AaDOTa - magA;
        }

        /// <summary>
        /// returns true if the points have no xy dif and a z dif
        /// </summary>
        /// <param name="pt0"></param>
        /// <param name="pt1"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool IsVertical(PointD pt0, PointD pt1, double epsilon)
        {
            //if the fuzz XY dif is > fuzz 
            if (!pt0.IsEqualByDistanceXY(pt1, epsilon))
            {
                return false;
            }
            //if the fuzz Z dif is < fuzz
            if (pt0.Z.EQ(pt1.Z, epsilon))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// returns true if the points have an xy dif and pt0's z is not above pt1's z
        /// </summary>
        /// <param name="pt0"></param>
        /// <param name="pt1"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool IsHorizontal(PointD pt0, PointD pt1, double epsilon)
        {
            // Pairs that coincide in XY are never horizontal, even when their Z values match.
            if (pt0.IsEqualByDistanceXY(pt1, epsilon))
            {
                return false;
            }
            
            return pt0.Z.LE(pt1.Z, epsilon);
        }
        #endregion // End Static Methods
    }
}
