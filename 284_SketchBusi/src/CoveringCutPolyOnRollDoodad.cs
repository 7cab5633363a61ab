/*
 * Binds a covering-cut doodad to the on-roll polygon of its parent CoveringCutSketchObject.
 * Control points are read from the parent's cut, and SetControlPoints writes a copy back through
 * SetOnRollPoly. Cuts that are not Scrap or None get a single move handle at the polygon's
 * centroid. Validate checks the polygon against its material group and against the other Roll and
 * Fill cuts in that group, and sets the Invalid flag that makes the base class draw in red.
 */
using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    /// <summary>
    /// A doddad owned by CoveringCutSketchObjects that properly limits the polygon that represents the cut through the roll (not room)
    /// </summary>
    public class CoveringCutPolyOnRollDoodad : CoveringCutDoodad
    {
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            CoveringCutDoodad.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.CoveringCutPolyOnRollDoodad);
        }

        /// <summary>
        /// Built once for this type and handed to each instance through the base constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs ids = new TypeIDs();
            AddToTypeIDs(ids);
            return ids;
        }

        public CoveringCutPolyOnRollDoodad(ObjectsContainer container, SktID objID)
            : base(container, TypeID.CoveringCutPolyOnRollDoodad, objID, _typeIDs)
        {
            Construct();
        }
        /// <summary>
        /// Sets the flags again after the base constructor's own Construct, which also cleared the
        /// hole list.
        /// </summary>
        void Construct()
        {
            _invalid = false;
            _showCut = false;
        }
        /// <summary>
        /// Without a covering-cut parent, returns a new empty polygon, so edits made to it go
        /// nowhere.
        /// </summary>
        public override GeomD GetControlPoints()
        {
            if(Parent != null && Parent.IsA(TypeID.CoveringCutSketchObject))
            {
                CoveringCutSketchObject ccso = (CoveringCutSketchObject)Parent;
                return ccso.Cut.PolyOnRoll();
            }
            return new Polygon();
        }
        /// <summary>
        /// Stores a Polygon copy of pts on the parent cut; without such a parent the call is
        /// ignored.
        /// </summary>
        public override void SetControlPoints(GeomD pts)
        {
            if (Parent != null && Parent.IsA(TypeID.CoveringCutSketchObject))
            {
                CoveringCutSketchObject ccso = (CoveringCutSketchObject)Parent;
                ccso.Cut.SetOnRollPoly(new Polygon(pts));
            }
        }

        /// <summary>
        /// Offers exactly one move handle, placed by GetEditHandlePt. No handle is offered for
        /// Scrap or None cuts, for a missing parent, or for an empty polygon.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            CoveringCutSketchObject ccso = Parent as CoveringCutSketchObject;
            if (ccso == null) return false;
            if (ccso.Cut.Type == CoveringCut.CutType.Scrap || ccso.Cut.Type == CoveringCut.CutType.None) return false;

            if (GetNumControlPoints() <= 0)
                return false;

            //grip point for moving
            PointD loc;
            GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out loc);
            ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, loc));

            return true;
        }
        /// <summary>
        /// Reports PointD.Max for a missing parent or a disallowed cut type, PointD.Origin with
        /// false for any handle type other than move, and otherwise the XY centroid of the on-roll
        /// polygon.
        /// </summary>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            CoveringCutSketchObject ccso = Parent as CoveringCutSketchObject;
            if (ccso == null || ccso.Cut.Type == CoveringCut.CutType.Scrap || ccso.Cut.Type == CoveringCut.CutType.None)
            {
                pt = PointD.Max;
                return false;
            }

            pt = PointD.Origin;
            if (ehType != SKT_EH_TYPE_ID.SKT_EHT_MOVE) return false;

            Polygon poly = GetControlPointsAsPoly();
            pt = poly.GetCentroidXY();
            return true;
        }
        /// <summary>
        /// On the first failed check, marks this cut invalid and returns RC_POINT_OUTSIDE_BOUNDARY.
        /// The checks are: no material group as grandparent, an empty polygon, an XY area under
        /// 1e-3, a polygon outside the group's roll polygon, or overlap with another Roll or Fill
        /// cut. Invalid is cleared only when every check passes.
        /// </summary>
        public override Result Validate()
        {
            CoveringCutSketchObject so = Parent as CoveringCutSketchObject;
            MaterialGroupSketchObject mat = (so == null || so.Parent == null) ? null : so.Parent as MaterialGroupSketchObject;
            if (mat == null)
            {
                Invalid = true;
                return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
            }

            Polygon cutPoly = GetControlPointsAsPoly();

            //make sure that the poly is valid first
            if (cutPoly.IsEmpty())
            {
                Invalid = true;
                return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
            }
            if (cutPoly.AreaXY() < 1e-3)
            {
                Invalid = true;
                return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
            }

            //make sure that it is inside of the group
            if (!mat.Poly.IsPolyInsidePoly(cutPoly))
            {
                Invalid = true;
                return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
            }

            //make sure that it is not over any other polyonroll group
            BoundingCube cutBox = cutPoly.GetBoundingCube();
            // Gathers the on-roll doodads of every Roll and Fill cut in the group, including this
            // one, which the loop below skips by ID.
            CoveringCutPolyOnRollDoodads cuts = new CoveringCutPolyOnRollDoodads();
            foreach (CoveringCutSketchObject cc in mat.ChildrenOfType<CoveringCutSketchObject>())
            {
                CoveringCut.CutType type = cc.Cut.Type;
                if (type == CoveringCut.CutType.Fill || type == CoveringCut.CutType.Roll)
                    cuts.AddRange(cc.ChildrenOfType<CoveringCutPolyOnRollDoodad>());
            }
            SktID myID = ID;
            foreach (CoveringCutPolyOnRollDoodad cut in cuts)
            {
                if (cut.ID == myID)
                    continue;
                Polygon cutPolyCanidate = cut.GetControlPointsAsPoly();
                BoundingCube candidateBox = cutPolyCanidate.GetBoundingCube();
                // The box test with a tolerance of 1e-3 is a quick prefilter; the exact test
                // counts crossing edges or containment in either direction.
                if(BoundingCube.OverlapsXY(cutBox, candidateBox, 1e-3, false))
                {
                    if (cutPoly.IntersectXY(cutPolyCanidate) ||
                    cutPoly.IsPolyInsidePoly(cutPolyCanidate, 1e-3, false) ||
                    cutPolyCanidate.IsPolyInsidePoly(cutPoly, 1e-3, false))
                    {
                        // Both cuts are flagged, but the check stops at the first conflict, so
                        // later overlapping cuts keep whatever flag they had.
                        Invalid = true;
                        cut.Invalid = true;
                        return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
                    }
                }
            }

            Invalid = false;
            return new Result(ResultCodes.RC_OK);
        }
    }
}
