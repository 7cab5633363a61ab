/*
 * Holds an editable shape as an ordered list of control points whose indices can wrap around, with
 * a parallel list of per-point bit flags and one object-wide flag word whose bit 0 is
 * auto-stretch. Inserts and removes go through InsertControlPoint and RemoveControlPoint, which
 * update both lists together, and Read rebuilds the flag list when a stream's counts disagree.
 * Edits set Dirty, which ShapeChanged clears. With auto-stretch on and a boundary polygon
 * available, UpdateAttachedFlags records which points and edges lie on the boundary's sides, and
 * GetNewAttachPoint moves a point onto the nearest boundary side along a direction.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{

    [Serializable]
    public class Doodad : EditableDoodad
    {
        public const int DEFAULT_POINT_FLAGS = 0;

        /// <summary>
        /// Registers the base class's type IDs before adding Doodad's own, so a derived class
        /// calling this gets the whole chain in base-first order.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            EditableDoodad.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Doodad);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Built once per process through InitTypeIDs.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        private readonly Polygon _controlPts = new Polygon();
        private uint _flags;
        /// <summary>
        /// Kept at the same length as _controlPts: entry i holds the bit flags of control point i.
        /// </summary>
        private List<uint> _pointFlags = new List<uint>();

        protected Doodad(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs) :
            base(container, objType, objID, typeIDs)
        {
        }

        public override bool InsertControlPoint(int index, PointD newPoint)
        {
            _controlPts.InsertPoint(index, newPoint);
            // New points start with no flags set.
            _pointFlags.Insert(index, DEFAULT_POINT_FLAGS);
            Dirty = true;
            // The hook runs only after both lists and Dirty are updated, so an override sees
            // consistent state.
            PointInserted(index);
            return true;
        }

        public override bool RemoveControlPoint(int index)
        {
            _controlPts.RemovePoint(index);
            _pointFlags.RemoveAt(index);
            Dirty = true;
            PointRemoved(index);
            return true;
        }

        public override void ClearControlPoints()
        {
            // Removes from the end so the indices still to be visited stay valid, and each removal
            // still runs through RemoveControlPoint and its hook.
            for (int i = _controlPts.Count - 1; i >= 0; i--)
            {
                RemoveControlPoint(i);
            }
        }

        public override bool GetBoundaryPolygon(Polygon poly)
        {
            poly.Clear();
            return false;
        }

        /// <summary>
        /// Clears Dirty, so a change to the shape is pending only until this is called.
        /// </summary>
        public override Result ShapeChanged()
        {
            Dirty = false;
            return new Result();
        }

        public override Result BoundaryChanged()
        {
            return new Result();
        }

        public override Result Validate()
        {
            Polygon boundPoly = new Polygon();

            // An empty doodad fails before any boundary test is made.
            if (GetNumControlPoints() < 1)
            {
                return new Result(ResultCodes.RC_NOT_ENOUGH_POINTS);
            }

            // The inside test runs only when a boundary polygon is reported; without one, any
            // non-empty point set passes.
            if (GetBoundaryPolygon(boundPoly) && !ValidatePtsInside(boundPoly))
            {
                return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
            }

            return new Result();
        }

        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            // The base part is copied first, so a source that is not a Doodad returns false after
            // the base state has already been copied.
            if (!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }

            if (!srcObj.IsA(TypeID.Doodad))
            {
                return false;
            }

            Doodad srcDad = (Doodad) srcObj;
            _controlPts.Set(srcDad._controlPts);
            // The flag list is copied into a new list, so the two objects do not share it.
            _pointFlags = new List<uint>(srcDad._pointFlags);
            _flags = srcDad._flags;
            Dirty = true;

            return true;
        }

        public override bool Read(InStream stream)
        {
            // State is reset before the base read, so a failed read leaves no points, no point
            // flags and zero flags.
            _controlPts.Clear();
            _pointFlags.Clear();
            _flags = 0;

            if (!base.Read(stream))
            {
                return false;
            }

            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTROL_POINTS, _controlPts);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref _flags);

            Dirty = true;
            stream.ReadField(SketchTag.ATTR_SKT_FN_POINT_FLAGS, _pointFlags);

            // Flag counts that do not match the point count, such as those from streams without
            // point flags, are replaced by default flags so every point has an entry. Any entries
            // that were already read are discarded.
            if ((int) _pointFlags.Count != GetNumControlPoints())
            {
                _pointFlags.Clear();
                for (int i = 0; i < _controlPts.Count; i++)
                {
                    _pointFlags.Add(DEFAULT_POINT_FLAGS);
                }
            }

            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTROL_POINTS, _controlPts, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_POINT_FLAGS, _pointFlags, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags, false);
        }

        /// <summary>
        /// With a source, its points replace this object's points before the transform is applied,
        /// so the result is the transformed source rather than a second transform stacked on the
        /// current shape; pSource must then be a Doodad or the cast throws.
        /// </summary>
        public override void Transform(Sketch.Sys.Transform transform, Base pSource)
        {
            if (pSource != null)
            {
                _controlPts.Set(((Doodad) pSource)._controlPts);
            }
            _controlPts.Transform(transform);

            base.Transform(transform, pSource);
        }

        public void UpdateAttachedFlags()
        {
            UpdateAttachedFlags(null);
        }

        /// <summary>
        /// For each point i, looks at the edge from point i to point i+1, wrapping past the last
        /// point. Bit 0 of the point's flags is set when the edge's start point lies on a boundary
        /// side, and bit 1 when both ends lie on the same side. When pSideNums is given, it
        /// receives the start point's side number for each point, with -1 for none.
        /// </summary>
        public void UpdateAttachedFlags(List<int> pSideNums)
        {
            Polygon boundPoly = new Polygon();
            PointD[] validVecPair = new PointD[2];
            PointD edgeVec;
            int[] sideNum = new int[2];

            if (pSideNums != null)
            {
                pSideNums.Clear();
            }

            // With auto-stretch off or no boundary polygon, both bits are cleared on every point
            // and pSideNums is left empty.
            if (!IsAutoStretch() || !GetBoundaryPolygon(boundPoly))
            {
                for (int i = 0; i < GetNumControlPoints(); i++)
                {
                    SetPointFlag(i, 0, false);
                    SetPointFlag(i, 1, false);
                }
                return;
            }

            for (int i = 0; i < GetNumControlPoints(); i++)
            {
                validVecPair[0] = GetControlPoint(i);
                validVecPair[1] = CircGetControlPoint(i + 1);
                edgeVec = PointD.NormalizedVector(validVecPair[0], validVecPair[1]);
                sideNum[0] = -1;
                sideNum[1] = -1;

                // An endpoint that coincides with boundary vertex j gets side j when EQ1 holds for
                // the absolute dot product of the unit edge vector and side j's vector, and the
                // side before it otherwise; on a four-vertex boundary, a non-matching endpoint at
                // vertex 0 gets side 3. A later matching vertex overwrites an earlier one.
                for (int j = 0; j < boundPoly.Count; j++)
                {
                    PointD boundPt = boundPoly[j];
                    for (int k = 0; k < 2; k++)
                    {
                        if (validVecPair[k].IsEqualByDistanceXY(boundPt))
                        {
                            PointD bndPolySideVec = boundPoly.GetSideVector(j);
                            if (SktMathExt.EQ1(Math.Abs(edgeVec.DotProduct(bndPolySideVec))))
                            {
                                sideNum[k] = j;
                            }
                            else
                            {
                                sideNum[k] = boundPoly.CircIndex(j - 1);
                            }
                        }
                    }
                }

                // Endpoints that match no vertex fall back to PointOnSide, which can still leave
                // -1.
                if (sideNum[0] == -1)
                {
                    sideNum[0] = boundPoly.PointOnSide(validVecPair[0]);

                }
                if (sideNum[1] == -1)
                {
                    sideNum[1] = boundPoly.PointOnSide(validVecPair[1]);
                }

                SetPointFlag(i, 0, sideNum[0] != -1);
                if (pSideNums != null)
                {
                    pSideNums.Add(sideNum[0]);
                }
                SetPointFlag(i, 1, sideNum[0] != -1 && sideNum[0] == sideNum[1]);
            }
        }

        /// <summary>
        /// When the inside test reports an index other than -1, that index is returned and pt is
        /// unchanged. Otherwise a segment is cast from pt along vec, reversed when pt is outside,
        /// and pt moves to the crossing with the smallest SnapT value; the side index is returned,
        /// or -1 if no side is crossed.
        /// </summary>
        public int GetNewAttachPoint(ref PointD pt, PointD vec, Polygon poly)
        {
            int index;
            double max = Double.MaxValue;
            int edgeIndex;
            PointD edgeVec = vec;
            bool inOutBound;

            inOutBound = poly.IsPtInside(pt, false, out index);
            if (!inOutBound)
            {
                edgeVec = -edgeVec;
            }

            if (index != -1)
            {
                return index;
            }

            // The segment is longer than the polygon's XY bounding diagonal plus 100, so it
            // crosses every side that lies in its direction.
            edgeVec = edgeVec.ScaledVector(poly.GetBoundingCube().DiagonalLengthXY + 100.0);
            PointD oppPt = pt + edgeVec;
            LineSeg testSeg = new LineSeg(pt, oppPt);
            for (edgeIndex = 0; edgeIndex < poly.Count; edgeIndex++)
            {
                LineSeg seg = poly.GetSide(edgeIndex);
                PointD isect;
                uint isects;
                bool intTouch;
                if (testSeg.IntersectsXY(seg, out isects, out intTouch, out isect))
                {
                    double t = testSeg.SnapT(isect);
                    if (SktMathExt.LT(t, max))
                    {
                        max = t;
                        index = edgeIndex;
                        pt = isect;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Returns false at the first point outside boundPoly; an empty point list passes.
        /// </summary>
        protected bool ValidatePtsInside(Polygon boundPoly)
        {
            for (int i = 0; i < GetNumControlPoints(); i++)
            {
                PointD pt = GetControlPoint(i);
                if (!boundPoly.IsPtInside(pt))
                {
                    return false;
                }
            }
            return true;
        }

        protected override void PointRemoved(int a)
        {
        }

        protected override void PointInserted(int a)
        {
        }

        public override void ProjectZToPlane(PlaneEq eq)
        {
            _controlPts.ProjectZToPlane(eq);
        }

        public override void SetZs(double zVal)
        {
            _controlPts.SetZs(zVal);
        }

        protected bool GetDoodadFlag(int flag)
        {
            // flag is a bit position: 0 tests mask 1, 3 tests mask 8.
            return SktMath.IsFlagOn(_flags, 1U << flag);
        }

        protected void SetDoodadFlag(int flag, bool value)
        {
            SktMath.AssignFlag(ref _flags, (1U << flag), value);
        }

        protected bool GetPointFlag(int ptIndex, PointFlags flag)
        {
            // The enum value is used as the mask itself, whereas SetPointFlag shifts 1 by a bit
            // position.
            return SktMath.IsFlagOn(_pointFlags[ptIndex], (uint) flag);
        }

        public void SetPointFlag(int ptIndex, int flag, bool value)
        {
            uint pointFlags = _pointFlags[ptIndex];
            SktMath.AssignFlag(ref pointFlags, 1U << flag, value);
            _pointFlags[ptIndex] = pointFlags;
        }

        // GEOMETRY OPERATIONS

        public override int GetNumControlPoints()
        {
            return (int) _controlPts.Count;
        }

        public override GeomD GetControlPoints()
        {
            // Returns the internal point list itself, so changes made through it skip Dirty and
            // the flag list.
            return _controlPts;
        }

        public override Polygon GetControlPointsAsPoly()
        {
            return new Polygon(_controlPts);
        }

        public override void SetControlPoints(GeomD pts)
        {
            _controlPts.Set(pts);
            for (int i = 0; i < _controlPts.Count; i++)
            {
                _pointFlags.Add(DEFAULT_POINT_FLAGS);
            }
        }

        public override PointD GetControlPoint(int index)
        {
            return _controlPts.GetPoint(index);
        }

        public override bool SetControlPoint(int index, PointD newPoint)
        {
            // Indices at or past the end are rejected with false and leave Dirty unchanged.
            if (index >= _controlPts.Count)
            {
                return false;
            }
            Dirty = true;
            _controlPts.SetPoint(index, newPoint);
            return true;
        }

        public override LineSeg GetEdge(int index)
        {
            return _controlPts.GetSide(index);
        }

        public override PointD GetEdgeVector(uint index)
        {
            return _controlPts.GetSideNonNormalizedVector((int) index);
        }

        public override int CircIndex(int index)
        {
            return _controlPts.CircIndex(index);
        }

        public override PointD CircGetControlPoint(int index)
        {
            return _controlPts.CircGetPoint(index);
        }

        public override bool CircSetControlPoint(int index, PointD newPoint)
        {
            // Dirty is set before the write, and the index wraps through CircSetPoint instead of
            // being range-checked.
            Dirty = true;
            _controlPts.CircSetPoint(index, newPoint);
            return true;
        }

        public bool IsAutoStretch()
        {
            return GetDoodadFlag(0);
        }

        public void SetAutoStretch(bool flag)
        {
            SetDoodadFlag(0, flag);
        }

        /// <summary>
        /// Reports false whenever auto-stretch is off, whatever the stored point flag.
        /// </summary>
        public bool IsPointAttached(int index)
        {
            return IsAutoStretch() && GetPointFlag(index, PointFlags.PTF_POINT_ATTACHED);
        }

        public bool IsEdgeAttached(int index)
        {
            return IsAutoStretch() && GetPointFlag(index, PointFlags.PTF_EDGE_ATTACHED);
        }

        public override bool AddControlPoint(PointD newPoint)
        {
            // Appends by inserting at Count, so the point flags grow along with the points.
            return InsertControlPoint(_controlPts.Count, newPoint);
        }

        public override void Reverse()
        {
            _controlPts.Reverse();
        }
    }
}
