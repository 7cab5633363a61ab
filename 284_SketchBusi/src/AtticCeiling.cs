/*
 * Models an attic ceiling that divides a room's interior polygon into a near sloped face, a far
 * sloped face and a horizontal middle face. Regenerate measures the room along Orientation, clamps
 * AtticDistance and AtticWidth, and builds plane equations for both slopes and for the horizontal
 * plane at baseElev plus AtticRise. It intersects those planes to find the two ridges, cuts the
 * room polygon along them and lifts each piece onto its plane. Area, GetFace, GetFacePolys,
 * GetFacePlaneEq and GetCeilingZVal only read the face polygons that Regenerate last built, and
 * only Regenerate fills them.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /********************************************************/
    /********** AtticCeiling declaration ********************/
    /********************************************************/
    [Serializable()]
    public class AtticCeiling : Base
    {
        /// <summary>
        /// Height of the far side's starting edge above baseElev; Regenerate raises hiPoint by it
        /// before building the far slope plane.
        /// </summary>
        public double TallWallRise { get { return _tallWallRise; } set { _tallWallRise = value; } }
        /// <summary>
        /// Height of the horizontal face above baseElev, and the height both slope planes reach at
        /// their ridges.
        /// </summary>
        public double AtticRise { get { return _atticRise; } set { _atticRise = value; } }
        /// <summary>
        /// Plan distance along Orientation from the low room point to the near ridge; a negative
        /// value means unset, and Regenerate then sets it to Run / 3.
        /// </summary>
        public double AtticDistance { get { return _atticDistance; } set { _atticDistance = value; } }
        /// <summary>
        /// Plan width of the horizontal part between the two ridges; it starts negative and
        /// Regenerate replaces it together with AtticDistance when that is unset.
        /// </summary>
        public double AtticWidth { get { return _atticWidth; } set { _atticWidth = value; } }
        /// <summary>
        /// Extent of the room measured along Orientation, recomputed by each Regenerate call.
        /// </summary>
        public double Run { get; private set; }

        public LineSeg NearRidge { get { return _nearRidge; } private set { _nearRidge = value; } }
        public LineSeg FarRidge { get { return _farRidge; } private set { _farRidge = value; } }

        /// <summary>
        /// Plan direction from the near side to the far side of the ceiling; defaults to +Y.
        /// </summary>
        public PointD Orientation { get { return _orientation; } set { _orientation = value; } }

        /// <summary>
        /// Sums every polygon of faces 0, 1 and 2, so it is 0 until Regenerate has produced faces.
        /// </summary>
        public double Area
        {
            get
            {
                double area = 0.0;
                for (uint iface = 0; iface < 3; iface++)
                {
                    foreach (Polygon poly in GetFace(iface))
                    {
                        area += poly.Area();
                    }
                }
                return area;
            }
        }


        /*Base override*/
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            typeIDs.Add(TypeID.AtticCeiling);
        }
        /// <summary>
        /// Built once per type through AddToTypeIDs and handed to the base constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            var result = new TypeIDs();
            AddToTypeIDs(result);
            return result;
        }

        /// <summary>
        /// Negative distance and width mark the dimensions as unset, so the first Regenerate
        /// derives them from the room's run.
        /// </summary>
        public AtticCeiling(ObjectsContainer container, SktID objID) : base(container, TypeID.AtticCeiling, objID, _typeIDs)
        {
            _tallWallRise = 0.0;
            _atticRise = DimDefs.DefaultAtticHeight;
            _atticDistance = -1.0;
            _atticWidth = -1.0;
            Run = 0.0;
            _nearRidge = LineSeg.Empty;
            _farRidge = LineSeg.Empty;
            _orientation = new PointD(0.0, 1.0, 0.0);
            _face0 = new Polygons();
            _face1 = new Polygons();
            _faceHorz = new Polygons();
        }


        /// <summary>
        /// face 0 and face 1 are on the sloped faces, face 2 is the horizontal ceiling part
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        /// <summary>
        /// The faces GetFace numbers, as AtticCeilingWallGrowAlgo names them: the near and far
        /// slopes (faces 0 and 1) and the main, horizontal part (any higher index, 2).
        /// </summary>
        public enum DropDownSides : uint
        {
            NEAR = 0,
            FAR = 1,
            MAIN = 2,
        }

        /// <summary>
        /// Any index other than 0 or 1 returns the horizontal face, and the returned collection is
        /// the one Regenerate clears and refills.
        /// </summary>
        public Polygons GetFace(uint face)
        {
            switch (face)
            {
                case 0:
                    return _face0;
                case 1:
                    return _face1;
                default:
                    return _faceHorz;
            }
        }


        /// <summary>
        /// When a source object is given, its orientation and ridges are taken first, and only then
        /// is the transform applied to them.
        /// </summary>
        public override void Transform(Transform transform, Base pSource)
        {
            if (pSource != null)
            {
                AtticCeiling atticSource = (AtticCeiling)pSource;

                _orientation = atticSource._orientation;
                NearRidge = atticSource.NearRidge;
                FarRidge = atticSource.FarRidge;
            }


            // The orientation is carried as a direction: the origin and a scaled copy of the
            // vector are both transformed, and their normalized difference is kept, so any
            // translation in the matrix cancels out.
            PointD orifin = PointD.Origin;//(0.0, 0.0, 0.0);
            PointD xNormal = _orientation * 127.0;
            orifin = transform.Matrix.Transform(orifin);
            xNormal = transform.Matrix.Transform(xNormal);
            _orientation = PointD.NormalizedVector(orifin, xNormal);

            // The ridges are transformed too, so they stay in line with the transformed
            // orientation without running Regenerate.
            NearRidge = NearRidge.Transform(transform);
            FarRidge = FarRidge.Transform(transform);
            
            base.Transform(transform, pSource);

        }
        /// <summary>
        /// Only the four dimensions and Orientation are read after the base data; Run, the ridges
        /// and the faces are not read here.
        /// </summary>
        public override Boolean Read(InStream stream)
        {
            if (!base.Read(stream))
            {
                return false;
            }

            stream.ReadField(SketchTag.ATTR_SKT_FN_TALL_WALL_RISE, ref _tallWallRise);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ATTIC_RISE, ref _atticRise);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ATTIC_DISTANCE, ref _atticDistance);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ATTIC_WIDTH, ref _atticWidth);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation);

            return true;
        }
        /// <summary>
        /// Writes the same tags in the same order that Read expects.
        /// </summary>
        public override void Write(OutStream stream)
        {

            base.Write(stream);

            stream.WriteField(SketchTag.ATTR_SKT_FN_TALL_WALL_RISE, _tallWallRise);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ATTIC_RISE, _atticRise);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ATTIC_DISTANCE, _atticDistance);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ATTIC_WIDTH, _atticWidth);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation);
        }

        /// <summary>
        /// The base copy runs first, and a source that is not an AtticCeiling makes the call return
        /// false; Run and the ridges are copied but the face polygons are not.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }

            if (!srcObj.IsA(TypeID.AtticCeiling))
            {
                return false;
            }

            AtticCeiling source = (AtticCeiling)srcObj;

            _tallWallRise = source._tallWallRise;
            _atticRise = source._atticRise;
            _atticDistance = source._atticDistance;
            _atticWidth = source._atticWidth;
            Run = source.Run;
            _orientation = source._orientation;
            NearRidge = source.NearRidge;
            FarRidge = source.FarRidge;

            return true;
        }
        /*************** End Base override ********************/


        /********************************
		 * Regenerate
		 * Sets up the position and dimension of the sloped faces on an Attic Ceiling object 
		 * taking into account the range of the inside ceiling area of the room
		 * if necessary, trims the object to the room shape
		 *******************************/
        public void Regenerate(Polygon roomInteriorPoly, double baseElev)
        {
            // Without a room polygon nothing is recomputed, and the previous faces and ridges stay
            // as they were.
            if (roomInteriorPoly == null)
            {
                return;
            }


            //sets the range of the inside of the room based on the orientation
            int loIdx, hiIdx;
            // loIdx and hiIdx pick the room vertices at the low and high ends along Orientation;
            // they bound the run and anchor the near and far slopes.
            roomInteriorPoly.GetMinMaxPoints(_orientation, out loIdx, out hiIdx);
            PointD loPoint = roomInteriorPoly.GetPoint(loIdx); //sets the lower range corner
            PointD hiPoint = roomInteriorPoly.GetPoint(hiIdx);//sets the upper range corner

            //calculates the room range in the "Run" distance
            Run = CalculateTotalRun(loPoint, hiPoint);
            // maxZ is the largest attic distance that still leaves the minimum width and the
            // minimum far distance; for example, with Run 9000 and both minimums 600, maxZ is
            // 7800.
            double maxZ = Run - DimDefs.MinAtticDistance - DimDefs.MinAtticWidth;
            // With unset values the run is split into thirds: Run 9000 gives a distance of 3000
            // and a width of 3000, leaving 3000 for the far slope.
            if (_atticDistance < 0)
            {
                _atticDistance = _atticWidth = Run / 3.0;
            }
            if (_atticDistance > maxZ)
            {
                _atticDistance = maxZ;
            }
            // The lower clamp comes after the upper one, so on a run too short for maxZ the
            // minimum distance wins.
            if (_atticDistance < DimDefs.MinAtticDistance)
            {
                _atticDistance = DimDefs.MinAtticDistance;
            }
            // The width is trimmed so the far slope keeps at least MinAtticDistance; with Run
            // 9000, distance 3000, width 6000 and a minimum of 600, 9000 >= 8400 gives a width of
            // 5400.
            if (_atticDistance + _atticWidth >= (Run - DimDefs.MinAtticDistance))
            {
                _atticWidth = Run - _atticDistance - DimDefs.MinAtticDistance;
            }
            // The width minimum is applied last, so on very short runs distance plus width can
            // exceed Run.
            if (_atticWidth < DimDefs.MinAtticWidth)
            {
                _atticWidth = DimDefs.MinAtticWidth;
            }


            //gets the plane equation of the attic roof
            PointD tmpOrientation = _orientation.Normalize();
            // Plan offset from the low point to the near ridge position.
            PointD vect = tmpOrientation * _atticDistance;
            loPoint = loPoint.SetZ(baseElev);
            // The near slope runs from the low point at baseElev up to baseElev + AtticRise at the
            // ridge offset.
            PlaneEq plane = CalculatePlaneEq(loPoint, vect, baseElev);//to get the ridge
            PlaneEq horzPlaneEq = new PlaneEq(0, 0, 1, -(baseElev + _atticRise)); //horizontal plane_to_intercept eq


            PointD intPoint, dir;
         
            // A zero AtticRise makes the near plane the same as the horizontal plane, so they have
            // no intersection line; a plane started 3048 lower still reaches the horizontal plane
            // exactly at the ridge offset.
            if (SktMathExt.EQ0(_atticRise))
            {
                // use a different PlaneEq to calcualte the ridge if AtticRise is 0 
                PointD loPointTmp = loPoint.SetZ(baseElev - 3048.0);
                PlaneEq planeEqTmp = CalculatePlaneEq(loPointTmp, vect, baseElev);
                planeEqTmp.CalcIntersection(horzPlaneEq, out dir, out intPoint);
            }
            else
            {
                plane.CalcIntersection(horzPlaneEq, out dir, out intPoint);
            }

            //calcs the near side ridge
            dir = dir.Normalize();
            // The near ridge is the plane intersection line, clipped to the room from wall to
            // wall.
            _nearRidge = CalculateRidge(intPoint, - dir, roomInteriorPoly);

            //calculates the far side roof area
            vect = - tmpOrientation;
            // Far slope run in plan, measured back from the high point: with Run 9000, distance
            // 3000 and width 3000 it is 3000.
            vect *= (Run - _atticDistance - _atticWidth);
            // The far slope starts at the top of the tall wall rather than at baseElev.
            hiPoint = hiPoint.SetZ(baseElev + _tallWallRise);
            PlaneEq planeFar = CalculatePlaneEq(hiPoint, vect, baseElev);
            // Equal rises make the far plane horizontal at the attic height, so the lowered start
            // point is used to find the ridge, as on the near side.
            if (SktMathExt.EQ(_tallWallRise, _atticRise))
            {
                // use a different PlaneEq to calcualte the ridge if TallWallRise equals AtticRise
                PointD hiPointTmp = hiPoint.SetZ(baseElev - 3048.0);
                PlaneEq planeEqTmp = CalculatePlaneEq(hiPointTmp, vect, baseElev);
                planeEqTmp.CalcIntersection(horzPlaneEq, out dir, out intPoint);
            }
            else
            {
                planeFar.CalcIntersection(horzPlaneEq, out dir, out intPoint);
            }

            dir = dir.Normalize();
            _farRidge = CalculateRidge(intPoint, dir, roomInteriorPoly);

            // Faces are emptied before being refilled, so each call replaces the previous
            // geometry.
            _face0.Clear();
            _face1.Clear();
            _faceHorz.Clear();
            Polygons horzFacePolys = new Polygons();

            // The first split along the near ridge puts one side into face 0 and keeps the rest in
            // horzFacePolys for the second split.
            roomInteriorPoly.LineIntersectXY(NearRidge, horzFacePolys, _face0, 0.001);

            foreach (Polygon poly in horzFacePolys)
            {
                // Each remaining piece is split along the far ridge into face 1 and the horizontal
                // face, with the same 0.001 tolerance.
                poly.LineIntersectXY(FarRidge, _face1, _faceHorz, 0.001);
            }

            // The pieces come out of the split flat; each one then takes its Z values from its own
            // plane, so face 0 uses the near plane even when the zero-rise case used a different
            // plane to find the ridge.
            foreach (Polygon poly in _face0)
            {
                poly.ProjectZToPlane(plane);
            }
            foreach (Polygon poly in _faceHorz)
            {
                poly.ProjectZToPlane(horzPlaneEq);
            }
            foreach (Polygon poly in _face1)
            {
                poly.ProjectZToPlane(planeFar);
            }
        }

        /// <summary>
        /// Extends the ridge line far in both directions, intersects it in plan with every room
        /// side, and keeps the hits with the lowest and highest parameter, so the result spans the
        /// room from wall to wall. With no hits both ends stay at the origin, and with one hit both
        /// ends are the same point.
        /// </summary>
        private LineSeg CalculateRidge(PointD ridgePt, PointD ridgeVector, Polygon roomInteriorPoly)
        {
            PointD p2 = ridgePt + (ridgeVector * 1524.0);
            LineSeg ridge = LineSeg.CreateExtended(ridgePt, p2, 15240000.0);

            double lowestT = Double.MaxValue;
            double highestT = Double.MinValue;
            PointD lowP = PointD.Origin;
            PointD highP = PointD.Origin;

            for (int iside = 0; iside < roomInteriorPoly.Count; iside++)
            {
                LineSeg wallside = roomInteriorPoly.GetSide(iside);
  
                if (ridge.IntersectsXY(wallside, out uint type, out bool swappedArgs, out PointD intpLine))
                {
                    double t = ridge.SnapT(intpLine);
                    if (t < lowestT)
                    {
                        lowP = intpLine;
                        lowestT = t;
                    }
                    if (t > highestT)
                    {
                        highP = intpLine;
                        highestT = t;
                    }
                }
            }
            return new LineSeg(lowP, highP);
        }

        /// <summary>
        /// Projects hiPoint onto the line from loPoint along Orientation and returns the plan
        /// distance; for example, lo (0,0), orientation (0,1) and hi (400,5000) snap to (0,5000),
        /// giving a run of 5000.
        /// </summary>
        private double CalculateTotalRun(PointD loPoint, PointD hiPoint)
        {
            PointD p1 = loPoint;
            PointD p2 = loPoint + (_orientation * 15240000.0);
            LineSeg ls = new LineSeg(p1, p2);
            PointD myPt = ls.SnapPointXY(hiPoint, 1e-06);
            return p1.Distance2D(myPt);
        }

        /// <summary>
        /// The three points are pt, pt stepped sideways by vec turned -90 degrees in plan, and the
        /// end of vec lifted to baseElevation + AtticRise, so the plane is level across vec and
        /// climbs along it to the attic height.
        /// </summary>
        private PlaneEq CalculatePlaneEq(PointD pt, PointD vec, double baseElevation)
        {
            PointD p1 = pt;
            PointD v1 = vec.RotateXYMinus90();
            PointD p2 = pt + v1;
            PointD p3 = pt + vec;
            p3 = p3.SetZ(baseElevation + _atticRise);
            return PlaneEq.CreateFrom3Points(p1, p2, p3);
        }

        /// <summary>
        /// The plane comes from the first polygon of the face, and PlaneEq.Empty is returned when
        /// the face has no polygons, such as before Regenerate.
        /// </summary>
        public PlaneEq GetFacePlaneEq(uint face)
        {
            Polygons polys = GetFace(face);
            if (polys.Count == 0)
            {
                return PlaneEq.Empty;
            }
            return polys[0].CalcPlaneEquation();
        }

        /// <summary>
        /// A null target is ignored; otherwise the target is emptied and then filled with the
        /// face's polygons.
        /// </summary>
        public void GetFacePolys(uint face, Polygons polys)
        {
            if (polys == null)
            {
                return;
            }
            polys.Clear();
            polys.AddRange(GetFace(face));
        }

        /// <summary>
        /// The side of each ridge that pt lies on picks the plane: not beyond the near ridge gives
        /// the near slope, beyond it but not beyond the far ridge gives the horizontal face, and
        /// beyond both gives the far slope.
        /// </summary>
        public double GetCeilingZVal(PointD pt)
        {
            double zVal;
            PlaneEq peQ0 = GetFacePlaneEq(0);
            PlaneEq peQ1 = GetFacePlaneEq(1);
            PlaneEq peQ2 = GetFacePlaneEq(2);

            bool inHighQ0 = NearRidge.PointOnSideXY(pt) > 0;
            bool inHighQ1 = FarRidge.PointOnSideXY(pt) > 0;

            PointD projectedPt;

            if (inHighQ0)
            {
                if (inHighQ1)
                {
                    projectedPt = pt.ProjectZToPlane(peQ1);
                }
                else
                {
                    projectedPt = pt.ProjectZToPlane(peQ2);
                }
            }
            else
            {
                projectedPt = pt.ProjectZToPlane(peQ0);
            }

            zVal = projectedPt.Z;

            return zVal;
        }


        private double _tallWallRise;
        private double _atticRise;
        private double _atticDistance;
        private double _atticWidth;
        /// <summary>
        /// Owned by this object and refilled only by Regenerate; the constructor creates them
        /// empty.
        /// </summary>
        private Polygons _face0, _face1, _faceHorz;
        private PointD _orientation;
        private LineSeg _nearRidge;
        private LineSeg _farRidge;
    }
}
