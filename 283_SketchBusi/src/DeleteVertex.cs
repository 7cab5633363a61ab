using Sketch.Sys;
using Sketch.Interface;

namespace Sketch.Busi
{
    /// <summary>
    /// Removes a plan corner shared by exactly two walls.
    /// </summary>
    public class DeleteVertex
    {
        #region constructor

        public DeleteVertex(View view)
        {
            _view = view;
        }

        #endregion constructor

        #region public methods

        /** Deletes the vertex only if there were only two walls at the vertex and
        the walls are not antiparallel. The vertex is dragged to the midpoint of
        the other endpoints of the two walls.
	    */
        public bool Delete(LevelVertex pVert)
        {
            // Check to see if there are just two walls at the vertex.
            if (pVert.Count != 2)
                return false;

            WallBase wall1 = pVert.GetWall(0);
            WallBase wall2 = pVert.GetWall(1);
            PointD normal1 = wall1.GetNormal();
            PointD normal2 = wall2.GetNormal();

            // Parallel or opposite walls are refused: either they do not meet at a corner, or
            // moving the vertex would not remove it.
            if ((normal1.IsEqualOrOpposite(normal2)))
                return false;

            // Gets each wall's far endpoint, meaning the end that is not pVert.
            LevelVertex pVert1 = wall1.GetVertex(wall1.GetEnd(pVert.ID) == 0 ? 1 : 0);
            LevelVertex pVert2 = wall2.GetVertex(wall2.GetEnd(pVert.ID) == 0 ? 1 : 0);

            if (pVert1 == null || pVert2 == null)
                return false;

            PointD p1 = pVert1.Point;
            PointD p2 = pVert2.Point;
            PointD p = PointD.GetMidPoint(p1, p2);

            // The move is run as a full drag from the vertex's current spot to the midpoint, so
            // the normal move logic applies.
            VertexMove vertexMove = new VertexMove(pVert.Document);
            vertexMove.SetMoveVertex(pVert.ID);
            PointD pt1 = pVert.Point;
            vertexMove.BeginDrag(_view, ref pt1);
            vertexMove.DragTo(_view, ref p);
            vertexMove.EndDrag(_view, ref p);
            return true;
        }

        #endregion public methods

        #region data

        /// the view to use.
        private View _view;

        #endregion data
    }
}
