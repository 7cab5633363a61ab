using System;
using static System.Math;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
  [Serializable]
  public struct PlaneEq : IDumpableObject
  {
    public readonly double A;
    public readonly double B;
    public readonly double C;
    public readonly double D;

    public static readonly PlaneEq Empty = new PlaneEq(0.0, 0.0, 0.0, 0.0);

    public PlaneEq(double a, double b, double c, double d)
    {
      A = a;
      B = b;
      C = c;
      D = d;
    }

    public PlaneEq(PointD ptOnPlane, PointD p, PointD op)
              : this(ptOnPlane, PointD.CrossProduct(p, op))
    { }

    public PlaneEq(PointD ptOnPlane, PointD normal)
    {
      // The normal is normalized, so A, B, C form a unit vector and Eval returns a signed
      // distance.
      PointD n = normal.Normalize();
      A = n.X;
      B = n.Y;
      C = n.Z;
      D = -ptOnPlane.DotProduct(n);
    }

    // dirXY is not normalized so we cannot store it directly in the Plane EQ.
    // So we need to build the plane without calculations. bad, but should be used rarely.
    public PlaneEq(double grade, PointD pt, PointD dirXY)
    {
      // Only the XY direction matters here; the normal points against it so the plane rises along
      // dirXY.
      PointD nXY = dirXY.NormalizeXY();
      A = -nXY.X;
      B = -nXY.Y;

      // C is sized so that the XY part over C gives back the grade; with dirXY = (1,0) and grade
      // 0.5, C = 2 before normalizing.
      C = new PointD(A / grade, B / grade, 0.0).MagnitudeXY;
      PointD n = new PointD(A, B, C).Normalize();
      A = n.X;
      B = n.Y;
      C = n.Z;
      D = -pt.DotProduct(n);
    }

    public static PlaneEq CreateFrom3Points(PointD p0, PointD p1, PointD p2)
    {
      // n1 and n2 both start at p1, so the normal follows the winding p0, p1, p2; collinear points
      // give a zero cross product.
      PointD n1 = PointD.Vector(p1, p0);
      PointD n2 = PointD.Vector(p1, p2);

      PointD n = PointD.CrossProduct(n2, n1);
      n = n.Normalize();
      return new PlaneEq(n.X, n.Y, n.Z, -p0.DotProduct(n));
    }

    public string DumpPoints()
    {
      Polygon p = new Polygon();

      // The sample octagon spans plus or minus 7620 on X and Y and is placed on the plane by the
      // sample transform.
      PointD pt = new PointD(7620.0, 0.0, 0.0);
      PointD pt2 = new PointD(1524.0, 1524.0, 0.0);
      PointD pt3 = new PointD(0.0, 7620.0, 0.0);
      PointD pt4 = new PointD(-1524.0, 1524.0, 0.0);
      PointD pt5 = new PointD(-7620.0, 0.0, 0.0);
      PointD pt6 = new PointD(-1524.0, -1524.0, 0.0);
      PointD pt7 = new PointD(0.0, -7620.0, 0.0);
      PointD pt8 = new PointD(1524.0, -1524.0, 0.0);

      p.AddPoint(pt);
      p.AddPoint(pt2);
      p.AddPoint(pt3);
      p.AddPoint(pt4);
      p.AddPoint(pt5);
      p.AddPoint(pt6);
      p.AddPoint(pt7);
      p.AddPoint(pt8);

      Mat4 t1 = this.GetRotationTranslateSampleTransform();

      p.Transform(t1);
      return p.DumpPoints();
    }

    /// <summary>
    /// retunrs false if plane not set (A,B,C all zero's)
    /// </summary>
    public bool IsValid
    {
      // Empty, with all coefficients zero, is the only kind of invalid plane this property
      // detects.
      get { return A != 0.0 || B != 0.0 || C != 0.0; }
    }

    /// <summary>
    /// Retunrs true of plane has no component of normal in X or Y
    /// </summary>
    public bool IsFlat
    {
      // A horizontal plane has a normal along Z only; a zero C excludes the all-zero plane.
      get { return A.EQ0() && B.EQ0() && !C.EQ0(); }
    }

    public bool GoesThroughOrigin { get { return D.EQ0(); } }

    public bool JustSet  // set to pure X, Y, or Z.
    {
      get { return this.IsFlat && this.GoesThroughOrigin; }
    }

    /// <summary>
    /// Returns a 3space vector representation of the Plane's (A,B,C) normal.
    /// </summary>
    public PointD GetNormal()
    {
      return new PointD(A, B, C);
    }

    /// <summary>
    /// Returns a plane with A, B, C, and D negated.
    /// A Plane class can be used as an edge between a pair of faces
    /// "inside" the faces, or "outside" the faces. The same plane
    /// equation would serve for both faces, however, so we need a 
    /// function to return a Plane on the opposite side of the edge.
    /// </summary>
    public PlaneEq Negate2()
    {
      return new PlaneEq(-A, -B, -C, -D);
    }

    /// <summary>
    /// Given the (x, y) values, this function returns the z
    /// value satisfying the planar equation  (Ax + By + Cz + D = 0),
    /// or zero if C is zero.
    /// </summary>
    public double GetZ(double x, double y)
    {
      if (!C.EQ0())
      {
        // Solves Ax + By + Cz + D = 0 for z; vertical planes have no single z and give 0.
        return -(D + B * y + A * x) / C;
      }
      return 0.0;
    }

    /// <summary>
    /// Returns the ratio of the Vector componnt in the XY plane to the
    /// magnitude of the Z component, with the sign of the slope,
    /// meant to be >0 for upward slope and <0 for downward slope.
    /// Thsi value is a unitless grade, not a scalar factor, and
    /// multiplication or dividation by a scalar factor shouild
    /// not affect the value presmably being a ratio to a fixedvalue.
    /// Value may be infinity
    /// </summary>
    double GetGrade()
    {
      // A zero C means a vertical plane with infinite grade; NaN is returned only when the plane
      // is not set at all.
      if (C == 0.0)
      {
        if (A == 0.0 && B == 0.0)
          return double.NaN;
        else
          return double.PositiveInfinity;
      }
      // Grade is the rise over the run, |(A,B)| / |C|; for a normal of (0.6, 0, 0.8) it is 0.75.
      // Scaling the coefficients leaves it unchanged.
      return new PointD(-A / C, -B / C, 0.0).MagnitudeXY;
    }

    /// <summary>
    /// Returns the number of skus true rise over the true run for this plane.
    /// </summary>
    public double GetSlopeSKU()
    {
      // The grade times a run of 1524; a grade of 0.5 gives 762.
      return this.GetGrade() * 1524.0;
    }

    /// <summary>
    /// Returns the number of inches true rise over the true run for this plane.
    /// </summary>
    public double GetSlopeInches()
    {
      // The grade times a run of 12; a grade of 0.5 gives 6 inches of rise per 12 of run.
      return this.GetGrade() * 12.0;
    }

    /// <summary>
    /// Returns the angle, in degrees, of the plane in respect to the XY plane.
    /// </summary>
    public double GetSlopeDegrees()
    {
      return Angle.RadToDeg(Math.Atan(this.GetGrade()));
    }

    /// <summary>
    /// Returns a 3space vector representation of the Z-component member
    /// of the Plane's (A,B,C) normalized and 
    /// ensured to be pointing "upwards" (+ve Z-axis).
    /// </summary>
    public PointD GetVectorXY()  // upwards.
    {
      // The sign is chosen from C so the returned XY direction always points uphill, whichever way
      // the normal faces.
      if (C < 0.0)
      {
        return new PointD(A, B, 0.0).NormalizeXY();
      }
      else
      {
        return new PointD(-A, -B, 0.0).NormalizeXY();
      }
    }

    /// <summary>
    /// Returns a basis (set of two orthogonal vectors, downSlopeX, downSlopY)
    /// referencing the upSlopeNormal. These vectors never pointing "upwards" (+ve Z-axis).
    /// These vecotrors can be used to construct an orthognal ortho of the "downhill"
    /// plane, with rise may be negative.  SO carefulyl use rise with direction when
    /// combining this with a plane normal to form an orthoganal basis.
    /// </summary>
    public void GetVectorUpSlopeBasis(out PointD basisX, out PointD basisY)
    {
      if (this.IsFlat)
      {
        basisX = new PointD(1.0, 0.0, 0.0);
        basisY = new PointD(0.0, 1.0, 0.0);
        return;
      }
      if (C.EQ0())
      {
        // On a vertical plane basisX is horizontal within the plane and basisY is straight up.
        basisX = PointD.CrossProduct(new PointD(0.0, 0.0, 1.0), this.GetNormal());
        basisY = new PointD(0.0, 0.0, 1.0);
        return;
      }
      PointD upSlopeNormal = this.GetNormal();
      if (upSlopeNormal.Z < 0.0)
      {
        // The normal is flipped to point up so basisY comes out the same for a plane and its
        // negation.
        upSlopeNormal = -upSlopeNormal;
      }
      PointD slopeXY = this.GetVectorXY();
      // basisX is the uphill direction turned 90 degrees in XY, so it runs level along the plane.
      basisX = new PointD(slopeXY.Y, -slopeXY.X, 0.0);
      basisY = PointD.CrossProduct(upSlopeNormal, basisX);
    }

    public bool CalcIntersection(PlaneEq otherPlane, out PointD l, out PointD interPt)
    {
      PointD pn = new PointD(A, B, C);
      PointD opn = new PointD(otherPlane.A, otherPlane.B, otherPlane.C);
      // The line direction is perpendicular to both normals; it is zero when the planes are
      // parallel or either one is unset.
      l = PointD.CrossProduct(pn, opn);

      double absx = Math.Abs(l.X);
      double absy = Math.Abs(l.Y);
      double absz = Math.Abs(l.Z);
      if (absx == 0.0 && absy == 0.0 && absz == 0.0)
      {
        interPt = PointD.Origin;
        return false;
      }
      // The point is solved with the coordinate on the largest axis of l set to zero, which keeps
      // the divisor as large as possible.
      if (absx >= absy && absx >= absz)
      {
        interPt = new PointD(0,
        (((C * otherPlane.D) - (otherPlane.C * D)) / l.X),
        (((B * otherPlane.D) - (otherPlane.B * D)) / -l.X));
      }
      else if (absy >= absx && absy >= absz)
      {
        interPt = new PointD(
        (((C * otherPlane.D) - (otherPlane.C * D)) / -l.Y),
        0,
        (((A * otherPlane.D) - (otherPlane.A * D)) / l.Y));
      }
      else
      {
        interPt = new PointD(
        (((B * otherPlane.D) - (otherPlane.B * D)) / l.Z),
        (((A * otherPlane.D) - (otherPlane.A * D)) / -l.Z),
        0);
      }
      return true;
    }

    /// <summary>
    /// Given the Line determined by a direction vector and a point on line,
    /// Calculates point of intersection with this plane.
    /// </summary>
    /// <param name="lineDirection"> The dirct (vector) of the line </param>
    /// <param name="linePoint"> A point on the line. </param>
    /// <param name="intersectPt">The out param of the point of intersection.</param>
    // There are no special checks for IsValid, but using a valid plane is encouraged.
    public bool LineIntersect(PointD lineDirection, PointD linePoint, out PointD intersectPt, double epsilon = 0)
    {
      PointD pN = this.GetNormal();
      double dotPNandLD = pN.DotProduct(lineDirection);
      // A direction parallel to the plane has no single intersection; epsilon sets how close to
      // parallel still counts.
      if (dotPNandLD.EQ0(epsilon))
      {
        intersectPt = PointD.Origin; // whats a reaosnable return point?
        return false;
      }
      // Solves N·(P + tL) + D = 0 for t; the formula assumes no unit normal.
      double scale = (-linePoint.DotProduct(pN) - this.D) / dotPNandLD;
      PointD intersection = (lineDirection * scale) + linePoint;
      intersectPt = intersection;
      return true;
    }

    /// <summary>
    /// Given the Line determined by a direction vector and a point on line,
    /// Calculates parameter for point of intersection with this plane.
    /// </summary>
    /// <param name="lineDirection"> The direction (vector) of the line </param>
    /// <param name="linePoint"> A point on the line. </param>
    /// <param name="tIntersect"> The line parameter for intersection where tIntersect*lineDirection + linePoint intersects this plane.</param>
    // There are no special checks for IsValid, but using a valid plane is encouraged.
    // You must still test the result against your Ray bounds.
    public bool LineIntersect(PointD lineDirection, PointD linePoint, out double tIntersect)
    {
      PointD pN = this.GetNormal();
      double normLnDirection = pN.DotProduct(lineDirection);
      // Exact zero test only, so a nearly parallel line gives a very large t instead of false.
      if (normLnDirection == 0)
      {
        tIntersect = 0.0; // whats a reaosnable return point?
        return false;
      }
      tIntersect = ((-linePoint.DotProduct(pN) - this.D) / normLnDirection);
      return true;
    }

    public double RayIntersectT(PointD ptOnPlane, PointD nearPt, PointD rayVec)
    {
      // -1 is returned when the ray runs parallel to the plane, so callers treating negative t as
      // a miss reject it.
      double param = -1;
      PointD normal = this.GetNormal();
      double dotProd = rayVec.DotProduct(normal);
      if (!dotProd.EQ0())
      {
        param = PointD.Vector(nearPt, ptOnPlane).DotProduct(normal) / dotProd;
      }
      return param;
    }

    public double Eval(PointD pt)
    {
      return (pt.X * A) + (pt.Y * B) + (pt.Z * C) + D;
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool AreEqualSets(PlaneEq eq0, PlaneEq eq1)
    {
      return AreEqualSets(eq0, eq1, 1.0 / 1000.0, 1.0 / 1000.0);
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool AreEqualSets(PlaneEq eq0, PlaneEq eq1, PointD testpoint)
    {
      return AreEqualSets(eq0, eq1, 1.0 / 1000.0, 1.0 / 1000.0, testpoint);
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool AreEqualSets(PlaneEq eq0, PlaneEq eq1, double epsSinAngle, double epsDist)
    {
      return AreEqualSets(eq0, eq1, epsSinAngle, epsDist, PointD.Origin);
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool AreEqualSets(PlaneEq eq0, PlaneEq eq1, double epsSinAngle, double epsDist, PointD testpoint)
    {
      PointD pt0 = new PointD(eq0.A, eq0.B, eq0.C).Normalize();
      PointD pt1 = new PointD(eq1.A, eq1.B, eq1.C).Normalize();
      // The length of the cross product of unit normals is the sine of their angle; any
      // non-parallel pair fails here.
      double sign = PointD.CrossProduct(pt0, pt1).Magnitude;
      if (!sign.EQ0(epsSinAngle))
        return false;

      // Opposite normals still describe the same plane, so the distance sign is flipped to compare
      // them.
      bool flip = (pt0.DotProduct(pt1) < 0.0);

      double pt0dist = eq0.Eval(testpoint);
      double pt1dist = eq1.Eval(testpoint);
      if (flip) pt1dist = -pt1dist;

      return (pt0dist.EQ(pt1dist, epsDist));
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool Coplanar(PlaneEq eq0, PlaneEq eq1)
    {
      return Coplanar(eq0, eq1, 1.0 / 1000.0, 1.0 / 1000.0);
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool Coplanar(PlaneEq eq0, PlaneEq eq1, double epsABC, double epsD)
    {
      return Coplanar(eq0, eq1, epsABC, epsD, false);
    }

    /// <summary>
    /// Returns true if the two planes contain the same points.
    /// </summary>
    static public bool Coplanar(PlaneEq eq0, PlaneEq eq1, double epsABC, double epsD, bool useRatio)
    {
      if (useRatio)
        return PlaneEq.CoplanarRatioD(eq0, eq1, epsABC);

      return eq0.A.EQ(eq1.A, epsABC)
      && eq0.B.EQ(eq1.B, epsABC)
      && eq0.C.EQ(eq1.C, epsABC)
      && eq0.D.EQ(eq1.D, epsD);
    }
    /// <summary>
    /// This check if the plane coefs are the same, other than for a common scale factor.
    /// </summary>
    static public bool CoplanarRatioD(PlaneEq eq0, PlaneEq eq1, double epsABC)
    {
      if (eq0.A.EQ(eq1.A, epsABC) && eq0.B.EQ(eq1.B, epsABC) && eq0.C.EQ(eq1.C, epsABC))
      {
        double ratio = 1;
        // With either D zero the ratio is left at 1, so when both D are zero only A, B, C are
        // compared.
        if (eq0.D != 0.0)
        {
          ratio = eq1.D / eq0.D;
        }
        else if (eq1.D != 0.0)
        {
          ratio = eq0.D / eq1.D;
        }
        if (ratio.EQ1())
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Given three planes, calculation intersection Point
    /// </summary>
    /// <param name="p1"> First Plane </param>
    /// <param name="p2"> Second Plane </param>
    /// <param name="p3"> Thrid Plane </param>
    /// <returns> Point of intersection if success. </returns>
    static public PointD? GetIntersection(PlaneEq p1, PlaneEq p2, PlaneEq p3)
    {
      PointD n1 = p1.GetNormal();
      PointD n2 = p2.GetNormal();
      PointD n3 = p3.GetNormal();

      PointD c1 = PointD.CrossProduct(n2, n3);
      PointD c2 = PointD.CrossProduct(n3, n1);
      PointD c3 = PointD.CrossProduct(n1, n2);

      double d = n1.DotProduct(c1);
      // A zero triple product means at least two of the normals are parallel, so there is no
      // single point.
      if (d == 0.0)
      {
        return null;
      }

      PointD pm1 = c1 * (-p1.D);
      PointD pm2 = c2 * (-p2.D);
      PointD pm3 = c3 * (-p3.D);

      PointD pm = pm1 + pm2 + pm3;
      // Cramer's rule: the sum of -D times cross products over the triple product n1·(n2×n3).
      return pm * (1.0 / d);
    }

    /// <summary>
    /// Returns this plane translated by the given vector.
    /// </summary>
    public PlaneEq Translate2(PointD translateVec)
    {
      PointD nor = new PointD(A, B, C);
      double a = nor.DotProduct(translateVec);
      // Only D changes; moving the plane by a vector along the normal takes N·t away from D.
      return new PlaneEq(A, B, C, (D - a));
    }

   
    public PlaneEq Transform(Transform t)
    {
      if (t == null)
        return default(PlaneEq);
      return this.Transform(t.Matrix);
    }

    /// <summary>
    /// Encapsulates a Mat4 transform in the result (may not preserve A, B, C in all situations!)
    /// </summary>
    public PlaneEq Transform(Mat4 t)
    {
      if (t == null)
        return default(PlaneEq);

      PointD pU, pV;
      // Three points on the plane are pushed through the matrix, then the plane is rebuilt from
      // their images, which also handles non-rigid matrices.
      GetVectorUpSlopeBasis(out pU, out pV);

      PointD pO = ProjectPointToPlane(PointD.Origin);
      PointD pOpN = pO + pV;
      PointD pOpNX = pO + pU;

      pO = t.Transform(pO);
      pOpN = t.Transform(pOpN);
      pOpNX = t.Transform(pOpNX);

      // The cross product of the basisX and basisY images follows the upward normal, so it is
      // negated when C is below the EQ0 tolerance (the basis flipped the normal up), keeping the
      // normal on its original side.
      PlaneEq res = new PlaneEq(pO, pOpNX - pO, pOpN - pO);
      return C.LT0() ? res.Negate2() : res;
    }

    /// <summary>
    /// Works with non unit normal (A, B, C), unlike Distance between Plane() and Vector() functoin.
    /// </summary>
    public double Distance(PointD pt)
    {
      // This is the true distance only when (A,B,C) has unit length; otherwise it is scaled by
      // that length.
      return Abs(A * pt.X + B * pt.Y + C * pt.Z + D);
    }

    /// <summary>
    /// Returns the point in this plane that is closest to the specified point.
    /// </summary>
    public PointD ProjectPointToPlane(PointD p)
    {
      PointD pN = this.GetNormal();
      // -D·N lies on the plane only when N has unit length.
      PointD pOnPln = pN * (-this.D);
      PointD pPp = PointD.ProjectAontoB(p - pOnPln, pN);
      return p - pPp;
    }

    /// <summary>
    /// Returns true if this plane intersects the specified figure.
    /// Result is false if plane is coplanar with any polygon.
    /// </summary>
    /// <param name="poly">the polygon to check for intersection with</param>
    /// <param name="touchEpsilon">
    /// any points within this distance of a plane are considered touching,
    /// plane is considered intersecting with polygon in that instance.
    /// </param>
    public bool IntersectsPolygon(Polygon poly, double touchEpsilon)
    {
      int negsign;
      return IntersectsPolygon(poly, out negsign, touchEpsilon);
    }

    /// <summary>
    /// Returns true if this plane intersects the specified figure.
    /// Result is false if plane is coplanar with any polygon.
    /// </summary>
    /// <param name="poly">the polygon to check for intersection with</param>
    /// <param name="side">0, or negative or positive side of plane when all points are the same.</param>
    /// <param name="touchEpsilon">
    /// any points within this distance of a plane are considered touching,
    /// plane is considered intersecting with polygon in that instance.
    /// </param>
    public bool IntersectsPolygon(Polygon poly, out int side, double touchEpsilon)
    {
      side = 0;
      if (!IsValid || poly == null) // No plane, no testing
        return false;

      side = 0;
      int cnt = poly.Count;
      if (cnt <= 0)
        return false;

      int sign = 0; // unknwon sign at start.
      for (int i = 0; i < cnt; i++)
      {
        // Points within touchEpsilon are skipped, so a polygon lying wholly in the plane reports
        // no intersection and side 0.
        double dist = this.Eval(poly[i]);
        if (!dist.EQ0(touchEpsilon))
        {
          if (dist > 0.0)
          {
            if (sign == 0)
            {
              sign = 1;
              continue;
            }
            if (sign != 1)
            {
              // Points found strictly on both sides mean the plane cuts the polygon; the result
              // returns at the first such change.
              return true; // point is + dist. and some sign is known(not 0) and is different.
            }
          }
          else
          {
            if (sign == 0)
            {
              sign = -1;
              continue;
            }
            if (sign != -1)
            {
              return true; // point is - dist. and some sign is known(not 0) and is different.
            }
          }
        } // else ignore anything within epsilon of 0.
      }
      // With no crossing, side reports which side every off-plane point lay on, or 0 if all were
      // within epsilon.
      side = sign;
      return false; 
    }

    public Mat4 GetRotationTranslateSampleTransform()
    {
      // Get the plane's normal vector.
      var n = GetNormal();

      var crossp = PointD.CrossProduct(new PointD(0.0, 0.0, 1.0), n).Normalize();
      // A normal along Z leaves no horizontal axis; a downward normal is handled by a half-turn
      // about Y.
      if (crossp.Magnitude == 0.0)
      {
        // If the normal is yaw direction.
        if (n.Z > 0.0)
          return new Mat4();
        var trsfrrot = new Mat4();
        trsfrrot.RotateXZ(Angle.Turn.Deg180_0);
        return trsfrrot;
      }
      var crosspy = PointD.CrossProduct(crossp, n).Normalize();

      // The translation is the normal scaled by -D.
      PointD pOnPln = n * (-D);

      // Build a transformation matrix from the two in-plane axes, the normal and the translation.
      var trsfr = new Mat4();
      // The columns are the two in-plane axes, the normal and a point on the plane, mapping local
      // XY onto this plane.
      trsfr.Set3x4Col(crosspy, crossp, n, pOnPln);

      return trsfr;
    }


    public bool BuildCenteredPolygon(PointD someNearPoint, double radius, out Polygon poly)
    {
      poly = new Polygon();
      if (!IsValid)
        return false;

      PointD n = GetNormal(); // we need two "distinct" vectors for cross product of n.
      PointD v, d;
      PointD A;
      {
        v = PointD.CrossProduct(n, new PointD(1.0, 0.0, 0.0));
        d = PointD.CrossProduct(n, new PointD(0.0, 1.0, 0.0));
        A = PointD.CrossProduct(n, new PointD(0.0, 0.0, 1.0));

        double p = v.MagnitudeSquared;
        double pA = d.MagnitudeSquared;
        double pv = A.MagnitudeSquared;

        // Chooses the largest of the three cross products, avoiding the axis nearest the normal
        // whose product would be near zero.
        if (p > pA)
        {
          if (p <= pv)
            v = A;
        }
        else
        {
          if (pA > pv)
            v = d;
          else
            v = A;
        }
      }
      v = v.Normalize();
      PointD pu = PointD.CrossProduct(n, v).Normalize(); // cross gives separate vector from n.
      v = v * radius;
      d = pu * radius;
      PointD pln0 = this.ProjectPointToPlane(someNearPoint);
      PointD p1 = pln0 - v - d;
      PointD p2 = pln0 + v - d;
      PointD p3 = pln0 + v + d;
      PointD p4 = pln0 - v + d;
      // Corners step by plus or minus v and d around the projected centre, so each side is 2 *
      // radius long.
      poly.SetAsQuad(p1, p2, p3, p4);
      return true;
    } // BuildCenteredPoly.
  } // struct PlaneEq.
} // ns Sketch.Sys.
