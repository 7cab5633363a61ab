/*
 * Exposes the in-room polygon of the cut owned by a parent CoveringCutSketchObject as this
 * doodad's editable control points. Reads go through Cut.PolyInRoom and writes through
 * Cut.SetInRoomPoly, so the doodad keeps no points of its own. Edit handles sit at edge midpoints,
 * and the handle on the first edge carries the default type. Its type identity comes from a static
 * list built once by chaining AddToTypeIDs.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Sys;

namespace Sketch.Busi
{
    #region CoveringCutPolyInRoomDoodad

    /// <summary>
    /// This is a little hard to follow (Cuts containing Doodads and Cuts?), but this doodad is displayed ONLY for the object getting cut.
    /// It shows where in the roomPoly the object is cut and all down it's tree
    /// </summary>
    public class CoveringCutPolyInRoomDoodad : CoveringCutDoodad
    {
        #region TypeID initialization

        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        protected static new void AddToTypeIDs(TypeIDs typeIDs)
        {
            // The base type's IDs are added before this type's own, so the list holds the whole
            // chain.
            CoveringCutDoodad.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.CoveringCutPolyInRoomDoodad);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        #endregion

        #region Construction

        public CoveringCutPolyInRoomDoodad(ObjectsContainer container, SktID objID) :
            base(container, TypeID.CoveringCutPolyInRoomDoodad, objID, _typeIDs)
        {
            Construct();
        }

        private void Construct()
        {
            _invalid = false;
            _showCut = false;
        }

        #endregion

        #region public methods

        public override GeomD GetControlPoints()
        {
            if (Parent != null && Parent.IsA(TypeID.CoveringCutSketchObject))
            {
                return ((CoveringCutSketchObject)Parent).Cut.PolyInRoom();
            }
            // Without a suitable parent, an empty polygon is returned rather than null.
            return new Polygon();
        }

        public override void SetControlPoints(GeomD pts)
        {
            // Without a CoveringCutSketchObject parent, the points are silently dropped.
            if (Parent != null && Parent.IsA(TypeID.CoveringCutSketchObject))
            {
                ((CoveringCutSketchObject)Parent).Cut.SetInRoomPoly(new Polygon(pts));
            }
        }

        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            int numPoints = GetNumControlPoints();
            // Handles stop one short of the point count. With 4 points, i runs from 0 to 2, giving
            // handles on edges 0-1, 1-2 and 2-3, and the edge from the last point back to the
            // first gets none. With fewer than 2 points, no handle is made.
            for (int i = 0; i < numPoints - 1; i++)
            {
                SKT_EH_TYPE_ID type = (i == 0) ? default(SKT_EH_TYPE_ID) : SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE;//This is the move origin
                PointD pt;
                GetEditHandlePt(dp, type, i, out pt);
                ehInfos.Add(new EditHandleInfo(this, type, i, pt));
            }
            return true;
        }

        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
            {
                pt = GetControlPoint(ehID);
                return true;
            }

            //This also serves as the origin move
            if (ehType == default(SKT_EH_TYPE_ID) || ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
            {
                if (ehType == default(SKT_EH_TYPE_ID))
                {
                    // The default type always maps to edge 0 whatever ID it carries, so the origin
                    // handle sits at the first edge's midpoint.
                    ehID = 0;
                }
                
                PointD pt0 = GetControlPoint(ehID);
                PointD pt1 = CircGetControlPoint(ehID + 1);

                pt = PointD.GetMidPoint(pt0, pt1);
                return true;
            }

            // Any other handle type sets the origin and returns false.
            pt = PointD.Origin;
            return false;
        }

        #endregion
        public override Result Validate()
        {
            // Validation is reported as not handled rather than as success or failure.
            return new Result(ResultCodes.RC_NOT_HANDLED, "");
        }
    }

    #endregion

}
