/*
 * Updates the objects, sectors and shapes of the walls tied to one object. A wall or roof wall is
 * updated itself, using the optional move vector. For a level vertex, each wall meeting it that is
 * not in the skip list is updated at that vertex.
 */
using Sketch.CoreInterface;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class UpdateWallObjectsProcessor
    {
        private SktID _objID;
        private SktIDs _skipWallIDs;
        /// <summary>
        /// The shorter constructors pass null here, and the vector is used only by the wall
        /// branch's sector and shape updates.
        /// </summary>
        private PointD? _moveVector;

        public UpdateWallObjectsProcessor(SktID objId)
            : this(objId, null, null)
        {
        }

        public UpdateWallObjectsProcessor(SktID objId, SktIDs skipWallIDs)
            : this(objId, skipWallIDs, null)
        {
        }

        public UpdateWallObjectsProcessor(SktID objId, SktIDs skipWallIDs, PointD? moveVector)
        {
            _objID = objId;
            _skipWallIDs = skipWallIDs;
            _moveVector = moveVector;
        }

        public ResultCodes Process(Document doc)
        {
            Base _object = doc.GetByID<Base>(_objID);
            if (_object == null)
                return ResultCodes.RC_OBJ_NOT_FOUND;

            if (_object.IsA(TypeID.Wall) || _object.IsA(TypeID.RoofWall))
            {
                WallBase wall = (WallBase)_object;
                wall.UpdateObjectsWM();
                wall.UpdateSectorsWM(_moveVector);
                wall.UpdateShapesWM(_moveVector, out Polygons dummy);
            }
            else if (_object.IsA(TypeID.LevelVertex))
            {
                LevelVertex vertex = (LevelVertex)_object;
                foreach (Wall wall in vertex.GetWalls())
                {
                    if (_skipWallIDs == null || !_skipWallIDs.Contains(wall.ID))
                    {
                        // GetEnd turns the vertex ID into the wall's end index, which
                        // UpdateObjectsVM takes, while the sector and shape updates take the
                        // vertex ID itself.
                        int end = wall.GetEnd(vertex.ID);
                        wall.UpdateObjectsVM(end);
                        wall.UpdateSectorsVM(vertex.ID);
                        wall.UpdateShapesVM(vertex.ID, out Polygons dummy);
                    }
                }
            }
            return ResultCodes.RC_OK;
        }
    }
}
