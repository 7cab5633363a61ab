using Sketch.CoreEnumerations; 
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    [Serializable]
    public class EditPrimitive
    {
        public delegate bool IsOrthoConstrainDelegate();

        public delegate bool IsArrowKeyMoveDelegate();

        public delegate bool ShowToolTipDelegate( string toolTip, int duration );

        /// <summary>
        /// Bit flags that pick the validation tests to run. TF_ALL is -1, so every bit is set,
        /// including ones that no test reads.
        /// </summary>
        [Flags]
        public enum ValidationFlags : long
        {
            TF_NONE = 0,
            TF_ALL = -1,
            TF_DISTANCE_VALIDATE_VERTS = 1,
            TF_INTERSECT_VALIDATE_WALLS = 2,
            TF_TEMP_ROOM_INSIDE_ROOM = 4,
            TF_ROOM_INSIDE_TEMP_ROOM = 8,
            TF_ROOM_INSIDE_OUT = 16,
            TF_INTERSECT_VALIDATE_IN_TEMP = 32,
            TF_DISTANCE_VALIDATE_IN_TEMP = 64,
            TF_TEMP_SECTOR_IN_ROOM = 128,
            TF_SECTOR_IN_TEMP_ROOM = 256,
            TF_ROOM_OVER_REF = 512,
            TF_WALL_ELEVATION = 1024,
            TF_REF_POINT_VALIDATE = 2048,
            TF_SIMPLE_POINT_VALIDATE = 4096,
            TF_OBJECT_BUILDER_VALIDATE = 8192,
            TF_NOT_TOO_SMALL = 16384,
            TF_REF_LINE_VALIDATE = 32768,
            TF_ROOM_OVER_ROOM = 65536,
            TF_FREE_WALL_TOO_SMALL = 131072,
            TF_VERT_WRAP = 262144,
            TF_ZERO_THICK_WALL = 524288,
            TF_INTERSECT_3RDPARTY_ROOF = 1048576,
            TF_WALL_WALL_TOO_CLOSE = 2097152,
            /// <summary>
            /// This flag skips a step rather than running a test: when it is on, the temp level's
            /// surfaces are not updated before validation.
            /// </summary>
            TF_DONT_UPDATE_SURFACES = 4194304,
            /// <summary>
            /// When this flag is on, the sector-inside-wall-opening test is skipped.
            /// </summary>
            TF_VALID_SCOPE = 8388608,
            TF_CUTS_ON_ROLL = 16777216,
            TF_ROOM_TOO_SMALL = 33554432,
            TF_SHAPE_OVERLAPS_WALL = 67108864,
            TF_SHAPE_OUTSIDE_CONTAINER = 134217728,
            TF_ROOF_WIREFRAME_OVERLAP = 268435456,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            // Their values are assigned here: the tree holds them nowhere. Each gets a bit of its own from
            // 1 << 29 on (the enum is long so that they all fit); no test of the validation reads them yet.
            CHECK_SECTOR_WALL_THICKNESS = 1L << 29,
            CHECK_WALL_THICKNESS = 1L << 30,
            CHECK_SECTOR_SIZE = 1L << 31,
            CHECK_WALL_LENGTH = 1L << 32,
            CHECK_ZERO_LENGTH_WALLS = 1L << 33,
            INVALID_INTERSECTION = 1L << 34,
            CHECK_SELF_INTERSECTING = 1L << 35,
            CHECK_AIRSPACE_INTERSECTION = 1L << 36,
            CHECK_EQUIPMENT_INTERSECTION = 1L << 37,
            CHECK_CONSTRAINT = 1L << 38,
            CHECK_RESTRACKING = 1L << 39,
            CHECK_NES_SURFACE = 1L << 40,
            CHECK_ROOM_EXIST = 1L << 41,
            CHECK_SNAP_ONLY_RANGE = 1L << 42,
            CHECK_SNAP_ONLY_DISTANCES = 1L << 43,
            CHECK_OBJECT_INTERSECTION = 1L << 44,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            ALL_OPENINGS = 1L << 45,
            CHECK_WALL_ARC_OFFSET = 1L << 46,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            // VertexMove sets and clears them; each gets a bit of its own, assigned here.
            INVALID_STAIR = 1L << 47,
            INVALID_STAIRWAY = 1L << 48,
            INVALID_POOL = 1L << 49,
            INVALID_WALL = 1L << 50,
            INVALID_MASSING = 1L << 51,
            INVALID_ROOF = 1L << 52,
            INVALID_EXTRUSION = 1L << 53,
            INVALID_SLOPEDLID = 1L << 54,
            INVALID_PEAKEDLID = 1L << 55,
            INVALID_VERTEX = 1L << 56,
            INVALID_LEVEL = 1L << 57,
            INVALID_MEASUREMENT = 1L << 58,
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            // EditOp clears it outside plan view, where pitch values are unreliable.
            VALIDATE_PITCHES = 1L << 59
        }

        public event BusiToUINotifyDelegate BusiToUINotifyEvent;

        public event IsOrthoConstrainDelegate IsOrthoConstrainEvent;

        public event IsArrowKeyMoveDelegate IsArrowKeyMoveEvent;

        public event ShowToolTipDelegate ShowToolTipEvent;

        protected readonly Document _doc;

        /// <summary>
        /// Wall bounds for the destination level. DoValidation fills this only when it is null, so
        /// later calls reuse the first level's cubes. DoValidationRegularDoc always refills it.
        /// </summary>
        protected Dictionary<SktID, BoundingCube> _cachedDestWallBoundCubes = null;

        private readonly SKT_EP_TYPE _editType;

        protected Document _tempDoc;

        protected Level tempLev;

        protected ValidationFlags testFlags;

        /// <summary>
        /// Room ids for the inside-out test, copied in by SetInsideOutRoomIDs. Both entry points
        /// skip that test when this list is empty.
        /// </summary>
        protected SktIDs ISORooms;

        /// <summary>
        /// Rooms being dragged or edited. The room-in-room tests ignore these so a room is never
        /// compared against itself.
        /// </summary>
        protected SktIDs affectedRooms;

        //	these arrays are parallel to each other and hold
        //	the elements of the container table.  The container
        //	table is a table that keeps track of the objects
        //	that are contained inside of other objects for the
        //	purposes of validation.
        //	An element of the first array holds the containing
        //	object's id.
        //	An element of the second array holds the contained
        //	object's id.
        //	An element of the third array holds the containing
        //	wall's id.
        //	An element of the fourth array holds the contained
        //	wall object's id.
        //	An element of the fifth array holds the containing
        //	wall's surface id.
        //	An element of the sixth array holds the contained
        //	surface object's id.
        protected SktIDs containerObjects;
        protected SktIDs containedObjectObjs;
        protected SktIDs containerWalls;
        protected SktIDs containedWObjs;
        protected List<int> containerSurfaces;
        protected SktIDs containedSObjs;
        protected List<SktFaceID> containerRoofFaces;

        /// <summary>
        /// When this holds ids, RegularDocNotTooSmallTest checks only those rooms. When it is null
        /// or empty, every room is checked.
        /// </summary>
        protected SktIDs _tooSmallRooms = null;              //when set, test only these rooms

        protected bool _updateDimFlag;
        protected Measurements _measurements;
        protected bool _isMetric;

        protected SKT_EH_TYPE_ID _ehType;                //just remember measure or edit state
        protected Selections _curSels;                   //object selections states at time of measure/edit request

        /// <summary>
        /// Passed to RoomISOValidate so that it can skip its minimum-area check.
        /// </summary>
        protected bool _skipMinRoomAreaCheck;

        /// <summary>
        /// Every test starts enabled, and callers then clear the flags they do not want. The metric
        /// setting is read once here, so DimDefs and the opening deflation in WallOpeningOnWallTest
        /// keep the units the document had at construction.
        /// </summary>
        public EditPrimitive(SKT_EP_TYPE type, Document document)
        {
            _editType = type;
            _doc = document;
            testFlags = ValidationFlags.TF_ALL;
            _updateDimFlag = true;
            ISORooms = new SktIDs();
            affectedRooms = new SktIDs();
            containerObjects = new SktIDs();
            containedObjectObjs = new SktIDs();
            containerWalls = new SktIDs();
            containedWObjs = new SktIDs();
            containerSurfaces = new List<int>();
            containedSObjs = new SktIDs();
            containerRoofFaces = new List<SktFaceID>();
            _tooSmallRooms = null;
            _measurements = new Measurements();

            _isMetric = _doc.GetIsMetric();
        }


        public virtual void BeginDrag( View view, ref PointD point )
        {
        }


        public virtual void DragTo( View view, ref PointD point )
        {
        }


        public virtual bool IsValidPointForDrag( PointD point )
        {
            return false;
        }


        public virtual bool EndDrag( View view, ref PointD point )
        {
            return false;
        }


        public virtual void DisplayDrag( DisplayParams dp )
        {
        }

        public virtual bool UpdateMeasurement( View view, Measurement pMsr, double newValue, bool is3D, bool trial )
        {
            return false;
        }

        public virtual bool SelectMeasurements( DisplayParams dp, PointD pt, Measurements mmts, out List<bool> selected3ds )
        {
            return _measurements.Select( dp, pt, mmts, out selected3ds );
        }

        public virtual bool IsOrthoConstrain()
        {
            // Returns false when no handler is attached, so a missing UI never forces ortho
            // constraint.
            return IsOrthoConstrainEvent != null && IsOrthoConstrainEvent();
        }

        public bool? IsArrowKeyMove()
        {
            // Returns null, not false, when no handler is attached, so callers can tell "no
            // answer" apart from "not an arrow-key move".
            return IsArrowKeyMoveEvent?.Invoke();
        }

        public bool ShowToolTip( string toolTip, int duration )
        {
            return ShowToolTipEvent != null && ShowToolTipEvent( toolTip, duration );
        }

        public void SendBusiToUINotification( BusiNotifyID msgID, object data )
        {
            if (BusiToUINotifyEvent != null)
            {
                BusiToUINotifyEvent( msgID, data );
            }
        }


        /// <summary>
        /// Builds the temp document with a caller-chosen id inside a new temp container. The
        /// overload without a parameter lets the manager pick the id.
        /// </summary>
        protected internal SktID InitTempDoc( SktID docID )
        {
            Document tempDoc = _doc.Manager.CreateTempContainer().CreateObject<Document>( docID );
            return InitTempDocShared( tempDoc );
        }


        protected SktID InitTempDoc()
        {
            Document tempDoc = _doc.Manager.CreateTempObject<Document>( TypeID.Document );
            return InitTempDocShared( tempDoc );
        }


        /// <summary>
        /// Clones the internal working view with new ids so the temp document has the same view
        /// without sharing ids with the real document. A fresh ValidateInfo is attached, so ignore
        /// lists left from an earlier edit do not carry over.
        /// </summary>
        private SktID InitTempDocShared( Document tempDoc )
        {
            _tempDoc = tempDoc;
            SktID viewID = _tempDoc.GenerateDefView();

            View extView = _doc.GetView( "--Internal Working View--" );

            if (extView != null)
            {
                extView.CloneWithNewIDs<View>( null ).MoveUnder( _tempDoc );
            }

            ValidateInfo valInfo = new ValidateInfo();
            _tempDoc.SetValidateInfo( valInfo );
            return viewID;
        }


        protected void SetTempLev( SktID levID )
        {
            tempLev = _tempDoc.GetByID<Level>( levID );
        }

        protected Level TempLev
        {
            get
            {
                return tempLev;
            }
            set
            {
                tempLev = value;
            }
        }

        protected void ClearContainers()
        {
            containerObjects.Clear();
            containedObjectObjs.Clear();
            containerWalls.Clear();
            containedWObjs.Clear();
            containerSurfaces.Clear();
            containedSObjs.Clear();
            containerRoofFaces.Clear();
        }

        /// <summary>
        /// Returns the elevation-space polygons of the wall surface shown in the view. The list is
        /// empty when the view has no elevation wall on this level.
        /// </summary>
        protected Polygons GetSurfacePolys( Level pLevel, View view )
        {
            //get the polys for the surface object is being viewed on
            Polygons polysRet = new Polygons();
            WallBase baseWall = pLevel.GetByID<WallBase>( view.ElevationWallID );
            if (baseWall == null)
            {
                return polysRet;
            }

            RoofWall roofWall = baseWall as RoofWall;

            if (roofWall != null)
            {
                polysRet = roofWall.GetSurfacePolys( view.ElevationWallSurface );

                Transform transRT = roofWall.ElevationTrans;
                polysRet.Transform( transRT );
            }
            else
            {
                if (baseWall.IsArcedWall)
                {
                    polysRet = baseWall.GetSurfacePolys( view.ElevationWallSurface );
                }
                else
                {
                    Polygon poly = baseWall.GetSurfacePoly( view.ElevationWallSurface );
                    polysRet.Add( new Polygon( poly ) );
                }

                Transform transWall = baseWall.ElevationTrans;
                polysRet.Transform( transWall );
            }

            return polysRet;
        }


        /// <summary>
        /// check if flag is turned on
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        protected bool IsValidationFlagOn( ValidationFlags flag )
        {
            return (testFlags & flag) == flag;
        }


        /// <summary>
        /// when the user creates a small closed footprint inside of one
        /// that is already on the page, this is not caught by the regular
        /// room-in-room test
        /// </summary>
        /// <param name="tempDoc"></param>
        /// <param name="pTempLevel"></param>
        /// <param name="pDestLevel"></param>
        /// <returns></returns>
        protected bool ValidateRoomWrappingOnSelf( Document tempDoc, Level pTempLevel, Level pDestLevel )
        {
            //We only want to do this when the temp doc is temporarily being walked around inside of a regular doc.
            //OR when the user is wandering around. In this situation the other room's walls are in the temp doc
            //and the walls of the wrapped room (we are testing for) are composited into the Document.
            if (pTempLevel == null || pDestLevel == null)
            {
                return false;
            }

            //get compsite walls
            Walls compRooms = new Walls( pDestLevel.ChildrenOfType<Wall>() );
            Walls tmpRooms = new Walls( pTempLevel.ChildrenOfType<Wall>() );
            int szValWall = compRooms.Count;
            int tmpSz = tmpRooms.Count;
            Walls sharedWalls = new Walls();

            //get all shared walls
            for (int i = 0; i < tmpSz; i++)
            {
                Wall tmpWa = tmpRooms[i];

                for (int j = 0; j < szValWall; j++)
                {
                    Wall compWa = compRooms[j];
                    if (compWa.ID == tmpWa.ID)   // shared wall
                    {
                        LineSeg compBandAL = compWa.GetCenterLine();
                        LineSeg tmpBandAL = tmpWa.GetCenterLine();

                        if (!compBandAL.IsEqualOrOpposite( tmpBandAL ) && !sharedWalls.Contains( compWa ))
                        {
                            sharedWalls.Add( compWa );
                        }
                    }
                }
            }

            //we should only have three shared walls, this will not be the case if what we just walked through was not a wrap
            if (sharedWalls.Count != 3)
            {
                return false;
            }

            SktID indenID = 0, indoutID = 0, surroundID = 0;
            Wall indent0Wall = null, indent1Wall = null, surroundWall = null;
            SktIDs allRoomIDs = new SktIDs();

            //get room ids
            for (int i = 0; i < sharedWalls.Count; i++)
            {
                Wall shdWa = sharedWalls[i];

                if (shdWa.IsZeroLength())
                {
                    indenID = shdWa.Room0;
                    indoutID = shdWa.Room1;
                    indent0Wall = shdWa;
                }

                allRoomIDs.AppendUnique( shdWa.Room0 );
                allRoomIDs.AppendUnique( shdWa.Room1 );
            }

            //if we see three unique ids, this is invalid as we should be talking about just
            //one composited room in a tempDoc walking around inside the doc by a Move Level
            //operation which case we have a max of two unique ids
            if (allRoomIDs.Count > 3)
            {
                return false;
            }

            //get the last id of the room that surrounds us
            for (int i = 0; i < allRoomIDs.Count; i++)
            {
                SktID currentID = allRoomIDs[i];

                if (currentID != indenID && currentID != indoutID)
                {
                    surroundID = currentID;
                }
            }

            for (int i = 0; i < sharedWalls.Count; i++)
            {
                Wall shdWa = sharedWalls[i];

                if (shdWa == indent0Wall)
                {
                    continue;
                }

                if (shdWa.Room0 == indenID && shdWa.Room1 == surroundID)
                {
                    indent1Wall = shdWa;
                }
                else if (shdWa.Room1 == indenID && shdWa.Room0 == surroundID)
                {
                    indent1Wall = shdWa;
                }
                else
                {
                    surroundWall = shdWa;
                }
            }

            // All three roles must be filled, or the pattern is incomplete and the test passes.
            if (surroundWall == null || indent1Wall == null || indent0Wall == null)
            {
                return false;
            }

            // get the surroundings of the shared wall
            foreach (Room room in pDestLevel.GetRooms( false ))
            {
                if (room.ID == surroundID)
                {
                    LevelVerts lv = room.GetVerts();
                    foreach (LevelVertex vert in lv)
                    {
                        PointD ptVert = vert.Point;

                        PointD ptStart = indent0Wall.GetBaseLineEndPoint( 0 );
                        PointD ptEnd = indent0Wall.GetBaseLineEndPoint( 1 );

                        // When user steps into tiny closed-room, we would expect a wall vertex at one of the
                        // indent wall's two endpoints if he/she created the room through clever vertex manipulation.
                        // Ignore the test if its legit.
                        if (ptVert.IsEqualByDistanceXY( ptStart, 127 ) || ptVert.IsEqualByDistanceXY( ptEnd, 127 ))
                        {
                            // get the walls surrounding that vert for the surrounding room
                            Walls wals = new Walls(vert.GetWalls());
                            foreach (Wall w in wals)
                            {
                                // check that they aren't all the parts of this test or the wrap is invalid
                                if (w != surroundWall && w != indent1Wall && w != indent0Wall)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    // Only the first room with the surrounding id is examined.
                    break;
                }
            }

            return false;
        }


        /// <summary>
        /// methods that can be called during validation to do specific tests
        /// </summary>
        protected bool TempRoomInRoomTest( Document regDoc, Document tempDoc, SktID tempLevelID, SktID destLevelID, ValidateInfo pValInf, SktIDs ignoreRoomIDs, Document validationDoc )
        {
            GeomD verts = new GeomD();
            SktIDs vertItems = new SktIDs();
            // Pasting keeps every vertex. Other edits drop vertices where lines turn back in the
            // opposite direction.
            bool ignoreHorizAndVertVerts = true;        //ignore any verts of lines that connect to lines going in the opposite direction
            if (GetEPType() == SKT_EP_TYPE.SKT_EPT_PASTE)
            {
                ignoreHorizAndVertVerts = false;
            }

            //get the points in the moving room boundary
            Level tempLevel = tempDoc.GetByID<Level>( tempLevelID );
            if (tempLevel != null)
            {
                tempLevel.GetTempRIRVertices( verts, vertItems, ignoreRoomIDs, ignoreHorizAndVertVerts );
            }

            //if paste convert verts items to regular items
            if (pValInf != null && !ignoreHorizAndVertVerts)
            {
                SktIDs convertIDs = new SktIDs();
                GeomD pvts = new GeomD();
                int dsz = vertItems.Count;

                for (int i = 0; i < dsz; i++)
                {
                    SktID id = vertItems[i];

                    if (id.IsValid() && !pValInf.IsTempIgnoreVert( id ))
                    {
                        PointD pt = verts[i];
                        convertIDs.Add( id );
                        pvts.AddPoint( pt );
                    }
                }

                verts.Set( pvts );
                vertItems.CopyFrom( convertIDs );
            }

            SktIDs dragngMov = new SktIDs( affectedRooms );
            bool valid = false;

            // validate the dragging room verts against the executing room
            Level regLevel = regDoc.GetByID<Level>( destLevelID );

            if (regLevel != null)
            {
                valid = regLevel.RIRValidateTempVertexPoints( validationDoc, verts, vertItems, dragngMov, ignoreHorizAndVertVerts, true );
            }

            return valid;
        }


        /// <summary>
        /// Returns true when any temp room's interior polygon overlaps a destination room that is
        /// not a sector, and records a RoomsOverlap error on the temp document. Neither level is
        /// null-checked.
        /// </summary>
        protected bool RoomOverRoomTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevelID )
        {
            //Polys are used for their ability to overlap bounding boxes, making comparison easier
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );
            Level regLevel = regDoc.GetByID<Level>( destLevelID );

            //Build a list of room vertex polys for the destination room in half-open state
            List<RoomBounds> roomBounds = new List<RoomBounds>();

            foreach (Room kWD in regLevel.GetRoomsNoSectors())
            {
                RoomBounds newBounds = new RoomBounds( kWD.InteriorPolygon );
                roomBounds.Add( newBounds );
            }

            // get the internal verts of the tmp room
            int destSz = roomBounds.Count;

            // iterate through all temp rooms
            foreach (Room kT in tempLev.ChildrenOfExactType<Room>())
            {
                Polygon newPoly = kT.InteriorPolygon;
                BoundingCube rb = newPoly.GetBoundingCube();

                for (int i = 0; i < destSz; i++)
                {
                    RoomBounds tmpBnd = roomBounds[i];
                    BoundingCube pb = tmpBnd.Bounds;

                    // The bounding-box overlap is tested in both directions, and a pair is skipped
                    // only when both say no. This cheap check runs before the polygon
                    // intersection.
                    if (!rb.OverlapsXY( ref pb ) && !tmpBnd.Bounds.OverlapsXY( ref rb ))
                    {
                        continue;
                    }

                    Polygons intPolys = new Polygons( 0 );
                    if ((tmpBnd.Poly.IntersectXY( newPoly, intPolys, intPolys, intPolys )))
                    {
                        Polygons dispPolys = new Polygons() {newPoly, roomBounds[i].Poly};
                        ValidationErrorDisplayInfo.Add( tempDoc, ValidationErrorType.RoomsOverlap, dispPolys, RS.VALIDATION_ERROR_ROOMS_OVERLAP );
                        return true;
                    }
                    else
                    {
                        PointD pt1 = newPoly.P0;
                        PointD pt2 = tmpBnd.Poly.P0;

                        if (newPoly.IsPtInside( pt2, true ) || tmpBnd.Poly.IsPtInside( pt1, true ))
                        {
                            Polygons dispPolys = new Polygons() {newPoly, roomBounds[i].Poly};
                            ValidationErrorDisplayInfo.Add( tempDoc, ValidationErrorType.RoomsOverlap, dispPolys, RS.VALIDATION_ERROR_ROOMS_OVERLAP );
                            return true;
                        }                        
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when a roof footprint overlaps a third-party roof footprint on the regular
        /// level. If the level has no third-party roofs, no footprint tests run.
        /// </summary>
        protected bool RoofOn3rdPartyRoof( StdRoof2 tmpRoof, Level pTmpLevel, Level pRegLevel )
        {
            //Checks if any footprint in a new, imported, or moved building is within the bounding box of a roof footprint.
            if (pRegLevel == null || (tmpRoof == null && pTmpLevel == null))
            {
                return false;
            }

            // Create a list of all existing third party roofs. If none are found, increase efficiency by skipping the bigger check.
            List<RoomBounds> existingThirdPartyRoofs = new List<RoomBounds>();
            bool hasThirdPartyRoof = false;

            foreach (StdRoof2 existingRoof in pRegLevel.ChildrenOfType<StdRoof2>())
            {
                if (existingRoof.ThirdParty)
                {
                    hasThirdPartyRoof = true;

                    RoomBounds bounds = new RoomBounds( existingRoof.GetFPPoly() );
                    existingThirdPartyRoofs.Add( bounds );
                }
            }

            if (!hasThirdPartyRoof)
            {
                return false;
            }

            // If tmpRoof exists we're in a new roof operation
            if (tmpRoof != null)
            {
                return RoofOverlapsRoomBounds( tmpRoof, existingThirdPartyRoofs );
            }

            // If tmpRoof is null, we're in an import or a move building operation in which we must iterate through all fp in the level 
            // to enusre none are intersecting with a third party roof.
            foreach (StdRoof2 roof in pTmpLevel.ChildrenOfType<StdRoof2>())
            {
                if (RoofOverlapsRoomBounds( roof, existingThirdPartyRoofs ))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Checks the destination level's vertices against the temp level. dragngMov is rebuilt to
        /// hold every destination room that is not affected, plus ignoreRoomIDs, and that list goes
        /// to RIRValidateVertexPoints. Returns false when either level is missing.
        /// </summary>
        public bool RoomInTempRoomTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID, ValidateInfo pValInf, SktIDs ignoreRoomIDs, Document validationDoc )
        {
            GeomD verts = new GeomD();
            SktIDs vertItems = new SktIDs();
            bool ignoreHorizAndVertVerts = true;        //ignore any verts of lines that connect to lines going in the opposite direction
            if (GetEPType() == SKT_EP_TYPE.SKT_EPT_PASTE)
            {
                ignoreHorizAndVertVerts = false;
            }

            SktIDs dragngMov = new SktIDs( affectedRooms );
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            if (regLevel == null)
            {
                return false;
            }
            
            regLevel.GetRIRVertices( verts, vertItems, dragngMov, ignoreHorizAndVertVerts );

            //if paste convert verts items to regular items
            if (pValInf != null && !ignoreHorizAndVertVerts)
            {
                SktIDs convertIDs = new SktIDs();
                GeomD pvts = new GeomD();
                int dsz = vertItems.Count;
                for (int i = 0; i < dsz; i++)
                {
                    SktID id = vertItems[i];
                    if (id.IsValid() && !pValInf.IsIgnoreVert( id ))
                    {
                        PointD pt = verts[i];
                        convertIDs.Add( id );
                        pvts.AddPoint( pt );
                    }
                }

                verts.Set( pvts );
                vertItems.CopyFrom( convertIDs );
            }

            // build an array of room ids to ignore i.e. the temp room and any
            // other excluded roomIDS
            // get rid of any we were dragging so they don't screw things up
            //
            dragngMov.Clear();
            foreach (Room validRoom in regLevel.GetRooms( true ))
            {
                if (!affectedRooms.Contains( validRoom.ID ))
                {
                    dragngMov.Add( validRoom.ID );
                }
            }

            dragngMov.AppendSetUnique( ignoreRoomIDs ); // copy ignorerm ids into dragngMove.

            // validate the dragging room verts against the executing room
            //
            bool valid = false;

            Level tempLevel = tempDoc.GetByID<Level>( tempLevID );
            if (tempLevel != null)
            {
                valid = tempLevel.RIRValidateVertexPoints( verts, vertItems, destLevID, regDoc, dragngMov, ignoreHorizAndVertVerts, validationDoc );
            }

            return valid;
        }

        /// <summary>
        /// Returns true when a vertex of a non-vertical destination sector lies inside a temp room,
        /// or a temp room vertex lies inside such a sector. A SectorOverlapsRoom error is recorded
        /// on the temp document.
        /// </summary>
        protected bool RoomOverSectorTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            // get the dragging level sector polygons
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );
            Level regLevel = regDoc.GetByID<Level>( destLevID );


            // iterate through the temp rooms to overvalidate 
            foreach (Room kT in tempLev.GetRoomsNoSectors())
            {
                Polygon newPoly = kT.GetRoomPolygon( true, false );

                // iterate the executing sectors to see if a point of the dragging room
                // lies inside
                foreach (Sector sector in regLevel.GetSectors())
                {
                    Polygon sectPoly = sector.InteriorPolygon;
                    foreach (PointD pt in sectPoly)
                    {
                        if (sector.IsVertical == false && newPoly.IsPtInside( pt, true ))
                        {
                            Polygons polys = new Polygons() {newPoly, sectPoly};
                            ValidationErrorDisplayInfo.Add( tempDoc, ValidationErrorType.SectorOverlapsRoom, polys,
                                RS.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM );
                            return true;
                        }
                    }

                    // also test the other way around
                    foreach (PointD pt in newPoly)
                    {
                        if (sector.IsVertical == false && sectPoly.IsPtInside( pt, true ))
                        {
                            Polygons polys = new Polygons() {newPoly, sectPoly};
                            ValidationErrorDisplayInfo.Add( tempDoc, ValidationErrorType.SectorOverlapsRoom, polys,
                                RS.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM );
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Returns true when a point of a destination room falls inside a temp sector, or inside
        /// one of the larger sector polygons built against the regular level. No error display is
        /// recorded here.
        /// </summary>
        protected bool SectorOverRoomTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            // local closure to avoid repeated code
            bool TestLevelRooms( Level level, Polygon sectorPoly )
            {
                foreach (Room kWD in level.GetRoomsNoSectors())
                {
                    foreach (PointD pt in kWD.InteriorPolygon)
                    {
                        if (sectorPoly.IsPtInside( pt, true ))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            // get the dragging level sector polygons
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            // iterate through the temp sectors to overvalidate 
            foreach (Sector tempSector in tempLev.GetSectors())
            {
                // if we're dragging a vertical sector we don't need to check this
                // since it's impossible to hit a room with a vertical sector

                // This method builds the sectors room polygon by building it
                // from the same points as the sector itself.  That returns the
                // polygon that actually contains the sector, no the polygon
                //shown on screen
                if (tempSector.IsVertical == false)
                {
                    Polygon moveSectorPolygon = tempSector.InteriorPolygon;
                    if (TestLevelRooms( regLevel, moveSectorPolygon ))
                    {
                        return true;
                    }
                }
            }

            // when the first sector of the regular level is vertical, walk the temp level sectors,
            // otherwise the regular level sectors
            Sector firstRegSector = regLevel.GetFirstChildOfType<Sector>();
            Level sectorLevel = (firstRegSector != null && firstRegSector.IsVertical) ? tempLev : regLevel;

            // iterate through the sectors
            foreach (Sector sector in sectorLevel.GetSectors())
            {
                if (!sector.IsVertical)
                {
                    // build a larger polygon by walking through the real level and getting any verts
                    // connected to the sector
                    Polygon moveSectorPolygon;
                    tempLev.GetRoomInteriorPolygon( out moveSectorPolygon, sector.ID, regLevel, false );

                    if (TestLevelRooms( regLevel, moveSectorPolygon ))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when any corner of a destination wall's plan polygon lies inside a
        /// non-vertical temp sector, using the epsilonEPSOFW tolerance.
        /// </summary>
        protected bool SectorOverFreeWall( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );
            Level compLev = regDoc.GetByID<Level>( destLevID );

            // build the bounds list for the free walls
            Polygons boundsList = new Polygons();

            foreach (Wall wall in compLev.GetWalls( false ))
            {
                Polygons polys = new Polygons();
                wall.GetPlanPolys( polys );
                boundsList.AddRange( polys );
            }

            // iterate through all sectors
            foreach (Sector tempSector in tempLev.GetSectors())
            {
                // iterate through the set of free wall bounds
                foreach (Polygon poly in boundsList)
                {
                    foreach (PointD pt in poly)
                    {
                        int site;
                        if (tempSector.IsVertical == false &&
                            tempSector.InteriorPolygon.IsPtInside( pt, true, out site, SysCore.epsilonEPSOFW ))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when a corner of a free-standing destination wall lies inside a temp deck.
        /// Polygons are added to iswPolys on every pass and never cleared, so walls seen earlier
        /// are checked again.
        /// </summary>
        protected bool DeckOverFreeWall( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            Polygons iswPolys = new Polygons();
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );
            Level compLev = regDoc.GetByID<Level>( destLevID );

            foreach (Deck kD in tempLev.GetDecks())
            {
                foreach (Wall kW in compLev.ChildrenOfExactType<Wall>())
                {
                    if (kW.IsFreeStanding())
                    {
                        kW.GetPlanPolys( iswPolys );
                        foreach (Polygon plga in iswPolys)
                        {
                            foreach (PointD pt in plga)
                            {
                                if (kD.InteriorPolygon.IsPtInside( pt, true ))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Passes the vertices of the destination level's non-vertical sectors that sit directly in
        /// the level to RIRValidateVertexPoints, run on the temp level.
        /// </summary>
        protected bool WallDragOverSectorTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID, Document validationDoc )
        {
            Level regLevel = regDoc.GetByID<Level>( destLevID );
            if (regLevel == null)
            {
                return false;
            }

            // save off the verts of the sectors into the structure
            // GeomD's to pass to the RIRvalidation

            GeomD verts = new GeomD();
            SktIDs vertItems = new SktIDs();
            SktIDs ignoreRoomIDs = new SktIDs();

            foreach (Sector sector in regLevel.GetSectors())
            {
                if (!sector.IsVertical && sector.GetContainGroup().IsA( TypeID.Level ))
                {
                    LevelVerts lverts = sector.GetVerts();
                    for (int i = 0; i < lverts.Count; i++)
                    {
                        PointD pt = lverts[i].Point;
                        // Points are appended so they stay in step with vertItems across
                        // every sector.
                        verts.AddPoint( pt );
                        vertItems.Add( lverts[i].ID );
                    }
                }
            }

            //convert the first argument walls to points and vertIDs
            Level tempLevel = tempDoc.GetByID<Level>( tempLevID );
            if (tempLevel == null)
            {
                return false;
            }

            // try to overvalidate the pts on the wall to the destination
            // sector vertex pts
            // return the results of this test
            return tempLevel.RIRValidateVertexPoints( verts, vertItems, destLevID, regDoc, ignoreRoomIDs, true, validationDoc );
        }


        //this method checks openings for walls
        bool WallOpeningOnWallTest( Document tempDoc, SktID tempID, WallBase pWall )
        {
            WallBase tempWall;
            int surface = 0;
            bool isRoofWall = pWall.IsA( TypeID.RoofWall );
            Base tempBase = tempDoc.GetByID<Base>( tempID );

            // A free-standing wall has no room on surface 0, so the other surface is used.
            if (pWall.GetRoomID( surface ).IsNone())
            {
                surface = surface.Other();       // handle free standing
            }

            Transform elevTrans = pWall.ElevationTrans;
            Polygons parentPolys = pWall.GetSurfacePolys( surface );
            parentPolys.Transform( elevTrans );

            // The surface polygons are worked out before this type check. When the temp object is
            // not a wall, the test passes.
            if (!tempBase.IsA( TypeID.WallBase ))
            {
                return false;
            }

            tempWall = (WallBase)tempBase;

            Polygon wallPoly = new Polygon();

            // First deflate the wall by end distance if not a roof wall.
            // Roof wall openings can defy that, so don't deflate those.
            // Then check for intersection with the wall.
            if (!isRoofWall)
            {
                wallPoly.Set( parentPolys[0] );
                BusiCore.SetWallPolyForDoorsAndWindows( wallPoly, _isMetric );
            }
            else
            {
                foreach (Polygon tmppl in parentPolys)
                {
                    // Shrinking each roof-wall polygon in place keeps openings at least
                    // MinDistOpeningFromWall away from the edges.
                    tmppl.DeflateXY( DimDefs.MinDistOpeningFromWall );
                }
            }

            // iterate through wall openings
            foreach (WallOpening wallOpening in tempWall.GetWallOpenings())
            {
                Polygon openingPoly = wallOpening.GetCenterPoly();   // v5.6.4

                // Openings other than doors have to lie inside the wall poly
                // set up for doors and windows; doors have to lie inside the
                // surface poly of the wall
                bool isDoor = wallOpening.OpeningType == WOPTypeID.SKT_WOP_DOOR;
                if (!isRoofWall)
                {
                    foreach (PointD pt in openingPoly)
                    {
                        if (!isDoor)
                        {
                            if (wallPoly.IsPtInside( pt ))
                            {
                                continue;
                            }

                            return true;
                        }

                        if (!parentPolys[0].IsPtInside( pt ))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // for roof walls, it is okay for openings to be positioned as long as they overlap and are positioned ON the wall.
                    bool openingOnWall = false;
                    for (int p = 0; p < parentPolys.Count && openingOnWall == false; ++p)
                    {
                        openingOnWall = parentPolys[p].IsPolyInsidePoly( openingPoly );
                    } 

                    if (!openingOnWall)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when any temp opening overlaps an opening already on the wall: edges cross,
        /// or one first vertex lies inside the other polygon. Openings that reach the top of the
        /// wall are compared by their surface polygon instead of their center polygon.
        /// </summary>
        bool OpeningOverlapTest( Document tempDoc, SktID tempID, WallBase pWall )
        {
            Base tempBase = tempDoc.GetByID<Base>( tempID );
            if (!tempBase.IsA( TypeID.WallBase ))
            {
                return false;
            }

            WallBase tempWall;
            tempWall = (WallBase)tempBase;

            // build list of openings
            foreach (WallOpening base2 in tempWall.GetWallOpenings())
            {
                Polygon poly1 = base2.GoesToTopOfWall ? base2.GetSurfacePoly2( pWall ) : base2.GetCenterPoly();

                PointD ptFirst = poly1.P0; 
                
                foreach (WallOpening wallOpening in pWall.GetWallOpenings())
                {
                    Polygon poly2 = wallOpening.GoesToTopOfWall ? wallOpening.GetSurfacePoly2( pWall ) : wallOpening.GetCenterPoly();
                    PointD ptSecond = poly2.P0;

                    if (poly1.IntersectXY( poly2 ) || poly1.IsPtInside(ptSecond, true) || poly2.IsPtInside( ptFirst, true))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when any temp opening is narrower or shorter than 762 in either dimension.
        /// </summary>
        bool WallOpeningWidthTest( Document tempDoc, SktID tempID, WallBase pWall )
        {
            Base tempBase = tempDoc.GetByID<Base>( tempID );
            if (!tempBase.IsA( TypeID.WallBase ))
            {
                return false;
            }

            WallBase tempWall;
            tempWall = (WallBase)tempBase;

            // build list of openings
            foreach (WallOpening base2 in tempWall.GetWallOpenings())
            {
                double width = base2.Width;
                double height = base2.Height;

                if ((width.LT( 762 ) || height.LT( 762 )))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when the reference line's control points are partly inside a roof or
        /// wireframe face. Points that are all in or all out do not fail.
        /// </summary>
        protected bool RefLineCrossesRoof( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            // get the destination level for the ref line
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            // get the temp level where the ref line is
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );

            // get the temp level ref line
            RefLine tmpLine = tempLev.GetFirstChildOfType<RefLine>();
            if (tmpLine != null)
            {
                GeomD controls = tmpLine.GetControlPoints();

                // check the temp line points against the roof vertices
                // see if any points are inside any roof bounds

                List<PointsInPoly> hits = PtInPoly.AllPointsInRoofOrWireFrameFace( regLevel, controls );

                bool some = false;
                foreach (var hit in hits)
                {
                    if (hit == PointsInPoly.SOME_IN_POLY)
                    {
                        some = true;
                        break;
                    }
                }

                if (some)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when any control point of the temp reference line is outside every surface
        /// polygon of the viewed elevation wall. With no reference line, the test passes.
        /// </summary>
        protected bool RefLineLeavesWallBounds( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID, View view )
        {
            // get the destination level for the ref line
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            // get the temp level where the ref line is
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );

            // get the temp level ref line - if it doesn't exist, validation passes
            RefLine tmpLine = tempLev.GetFirstChildOfType<RefLine>();
            if (tmpLine != null)
            {
                GeomD pts = tmpLine.GetControlPoints();

                // check the temp line points against wall boundary points
                // see if ALL the points are inside
                Polygons boundArr = GetSurfacePolys( regLevel, view );

                foreach (PointD pt in pts)
                {
                    bool inAWall = false;
                    foreach (Polygon poly in boundArr)
                    {
                        if (poly.IsPtInside( pt ))
                        {
                            inAWall = true;
                            break;
                        }
                    }

                    if (!inAWall)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when every interior point of a temp sector lies inside the center polygon
        /// of one opening that overlaps the wall.
        /// </summary>
        protected bool SectorInsideWallOpeningTest( Document tempDoc, SktID tempID, WallBase pWall )
        {

            // build a list of available openings for the wall
            WallOpenings activeOpenings = new WallOpenings( pWall.GetAllOverlappingWallOpenings() );

            // get the temp object holding the sectors
            Base tempBase = tempDoc.GetByID<Base>( tempID );

            // iterate through the temporary sectors
            foreach (Sector sector in tempBase.ChildrenOfType<Sector>())
            {
                foreach (WallOpening opening in activeOpenings)
                {
                    Polygon opPoly = opening.GetCenterPoly();
                    bool contained = true;
                    foreach (PointD pt in sector.InteriorPolygon)
                    {
                        if (!opPoly.IsPtInside( pt ))
                        {
                            contained = false;
                            break;
                        }
                    }

                    if (contained)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Checks the first temp sector's P3 point. On a wall elevation it must fall on a viewed
        /// surface polygon; in plan it must fall inside a room. When it is placed, the container
        /// tables record the match and the method returns false. When it is not placed, the temp
        /// level is recorded as the container and the method returns true.
        /// </summary>
        protected bool PointInPolygon( Document regDoc, Document tempDoc, SktID tempLevID,
            SktID destLevID, View view )
        {
            SktID wallID = view.ElevationWallID;

            ClearContainers();

            // get the destination level
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            // get the temporary level
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );

            // get the temp level ref point
            Sector sector = tempLev.GetFirstChildOfType<Sector>();
            if (sector == null)
            {
                return false;
            }

            PointD pt = sector.InteriorPolygon.P3;

            // do we have a ref point in a wall
            WallBase wall = regLevel.GetByID<WallBase>( wallID );
            if (wall != null)
            {
                int surf = 0;
                Transform trans = new Transform();
                if (wall.GetRoomID( surf ).IsNone())
                {
                    surf = surf.Other();       // handle free standing
                }

                wall.GetElevationTransforms( trans, null, wall.ViewedSurface );
                Polygons allSectors = wall.GetSurfacePolys( wall.ViewedSurface );
                foreach (Polygon poly in allSectors) // poly
                {
                    poly.Transform( trans );
                    if (poly.IsPtInside( pt ))
                    {
                        containerObjects.Add( wall.GetRoomID( surf ) );   // wall reference
                        containedObjectObjs.Add( sector.ID );
                        containerWalls.Add( wall.ID );
                        containedWObjs.Add( sector.ID );
                        containerSurfaces.Add( wall.ViewedSurface );
                        containedSObjs.Add( sector.ID );
                        return false;
                    }
                }
            }
            else
            {
                // Display flag 4 picks the pairing. When the flag is on, only staircases may
                // contain the point; when it is off, only rooms that are not staircases.
                bool currExtDisplayOn = view.IsDisplayFlagOn( 4u );

                //Iterate through all rooms
                foreach (Room kRo in regLevel.GetRoomsNoSectors())
                {
                    bool isSurrounded = kRo.InteriorPolygon.IsPtInside( pt );
                    bool isStairs = kRo.IsA( TypeID.Staircase );

                    if (isSurrounded && ((currExtDisplayOn == false && isStairs == false) || (currExtDisplayOn && isStairs)))
                    {
                        //Parent room
                        containerObjects.Add( kRo.ID ); // v5.6.4
                        containedObjectObjs.Add( sector.ID );
                        return false;
                    }
                }
            }

            // add an active object
            containerObjects.Add( tempLev.ID );

            return true;
        }


        /// <summary>
        /// Returns true when a plan shape that is not an affected area, not on a roof face and not
        /// vertical meets a wall. Destination walls are taken from the cached dictionary, and temp
        /// walls from tmpCachedWallBoundCubes. Only the dictionary keys are used, not the cubes.
        /// </summary>
        protected bool ShapesOverlapWallsTest( Document regDoc, Level tmpLevel, Level destLevel, Dictionary<SktID, BoundingCube> tmpCachedWallBoundCubes )
        {
            List<Shape> shapes = new List<Shape>();

            if (tmpLevel != null)
            {
                shapes.AddRange( tmpLevel.GetShapes() );
            }

            if (destLevel != null)
            {
                shapes.AddRange( destLevel.GetShapes() );
            }

            foreach (Shape shape in shapes)
            {
                if (!shape.IsA( TypeID.AffectedArea ) && !shape.FaceID.IsValid() && !shape.IsVertical())
                {
                    Polygon shapePoly = shape.GetPolygon();
                    shape.GetBoundingCube();

                    // iterate through the set of wall bounds cubes
                    PolygonIntersect.PolyIntFlag flag;
                    foreach (var key in _cachedDestWallBoundCubes)
                    {
                        Wall wall = destLevel.GetByID<Wall>( key.Key );
                        if (wall != null)
                        {
                            Polygon wallPoly = wall.CreateValidationPoly();

                            if (wall.IsMissing())
                            {
                                    if (ShapesOverlapMissingWallTest(wallPoly, shapePoly, regDoc))
                                    {
                                        return true;
                                    }
                            }
                            else
                            {
                                if (shapePoly.IntersectXY( wallPoly, out flag ))
                                {
                                    Polygons dispPolys = new Polygons() { shapePoly, wallPoly };
                                    ValidationErrorDisplayInfo.Add( regDoc, ValidationErrorType.SectorOverlapsRoom, dispPolys,
                                        RS.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM );
                                    return true;
                                }
                            }
                        }
                    }

                    //check if it's with the model
                    if (tmpCachedWallBoundCubes != null)
                    { 
                        foreach (var key in tmpCachedWallBoundCubes)
                        {
                            // This reads the tempLev field, not the tmpLevel parameter, so the
                            // temp walls come from whatever level was last stored by SetTempLev.
                            Wall wall = tempLev.GetByID<Wall>( key.Key );
                            if (wall != null)
                            {
                                Polygon wallPoly = wall.CreateValidationPoly();

                                if (wall.IsMissing())
                                {
                                    if (ShapesOverlapMissingWallTest( wallPoly, shapePoly, regDoc ))
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                 
                                    if (shapePoly.IntersectXY( wallPoly, out flag ))
                                    {
                                        Polygons dispPolys = new Polygons() { shapePoly, wallPoly };
                                        ValidationErrorDisplayInfo.Add( regDoc, ValidationErrorType.SectorOverlapsRoom, dispPolys, RS.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM );
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Returns true when a side of the missing wall has an endpoint or midpoint inside the
        /// shape, or properly crosses a shape side. Flag 0 from IntersectsXY is taken as a proper
        /// crossing.
        /// </summary>
        private bool ShapesOverlapMissingWallTest( Polygon wallPoly, Polygon shapePoly, Document regDoc)
        {
            if (!wallPoly.OverlapsBoundsXY( shapePoly, false, SktMath.DBL_EPSILON ))
            {
                return false;
            }

            foreach (LineSeg wall in wallPoly.GetSides())
            {
                if (shapePoly.IsPtInside( wall.P0, true ) || shapePoly.IsPtInside( wall.P1, true ) || shapePoly.IsPtInside( wall.GetMidPoint(), true ))
                {
                    Polygons polys = new Polygons { shapePoly, wallPoly };
                    ValidationErrorDisplayInfo.Add( regDoc, ValidationErrorType.SectorOverlapsRoom, polys, RS.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM );
                    return true;
                }

                foreach (LineSeg shapeSide in shapePoly.GetSides())
                {
                    PointD intPt;
                    bool onASeg;
                    uint inter;
                    if (shapeSide.IntersectsXY( wall, out inter, out onASeg, out intPt ))
                    {
                            if (inter == 0)
                            {
                                Polygons polys = new Polygons { shapePoly, wallPoly };
                                ValidationErrorDisplayInfo.Add( regDoc, ValidationErrorType.SectorOverlapsRoom, polys, RS.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM );
                                return true;
                            }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Finds the polygons a shape must stay inside: its surface, its containing group, or the
        /// whole destination level. Returns null when nothing usable is found, and the caller then
        /// skips the shape.
        /// </summary>
        protected Polygons GetSafeShapeContainerPolys( Shape shape, Level tmpLevel, Level destLevel )
        {
            if (shape == null || tmpLevel == null || destLevel == null)
            {
                return null;
            }

            Polygons containerPolys = null;

            if (shape.SurfaceID.IsValid())
            {
                Base surfCont = tmpLevel.GetSafeChildByID<Base>( shape.SurfaceID, destLevel );
                if (surfCont != null)
                {
                    IHasPolygon surfContHasPoly = surfCont as IHasPolygon;
                    if (surfContHasPoly != null)
                    {
                        Polygon poly = surfContHasPoly.GetPolygon();
                        containerPolys = new Polygons { poly };
                    }
                    else
                    {
                        RoofWall rWall = surfCont as RoofWall;
                        if (rWall != null)
                        {
                            containerPolys = rWall.GetPolys();
                        }
                        else
                        {
                            StdRoof2 roof = surfCont as StdRoof2;
                            if (roof != null)
                            {
                                Polygon poly = new Polygon();
                                // A roof face that cannot be resolved through the surface id
                                // returns null at once. Through the containing group, it leaves
                                // the result null instead.
                                if (!roof.GetFacePolygon( shape.FaceID, poly ))
                                {
                                    return null;
                                }
                                containerPolys = new Polygons() { poly };
                            }
                        }
                    }
                }
            }
            else if (shape.ContainGroupID.IsValid())
            {
                Base contGroup = tmpLevel.GetSafeChildByID<Base>( shape.ContainGroupID, destLevel );
                if (contGroup != null)
                {
                    IHasPolygon contGroupHasPoly = contGroup as IHasPolygon;
                    if (contGroupHasPoly != null)
                    {
                        Polygon poly = contGroupHasPoly.GetPolygon();
                        containerPolys = new Polygons { poly };
                    }
                    else
                    {
                        StdRoof2 roof = contGroup as StdRoof2;
                        if (roof != null)
                        {
                            Polygon poly = new Polygon();
                            if (roof.GetFacePolygon( shape.FaceID, poly ))
                            {
                                containerPolys = new Polygons() { poly };
                            }
                        }
                        else
                        {
                            RoofWireFrameGroup wf = contGroup as RoofWireFrameGroup;
                            if (wf != null)
                            {
                                RoofWireFace face = wf.GetFaces().Where( f => f.FaceID == shape.FaceID ).FirstOrDefault();
                                if (face != null)
                                {
                                    containerPolys = new Polygons() { face.GetPolygon() };
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                containerPolys = new Polygons() { destLevel.GetPolygon() };
            }

            return containerPolys;
        }


        /// <summary>
        /// Returns true when a temp shape does not fit inside every polygon of its container. Both
        /// polygons are first flattened into XY with the container's matrix, so shapes on sloped
        /// faces are compared in their own plane.
        /// </summary>
        protected bool ShapesNotWithinContainerBoundsTest( Document regDoc, Level tmpLevel, Level destLevel )
        {
            if (tmpLevel == null)
            {
                return false;
            }

            //Iterate through all shapes in the current level being placed down
            foreach (Shape shape in tmpLevel.ChildrenOfType<Shape>())
            {
                Polygons containerPolys = GetSafeShapeContainerPolys( shape, tmpLevel, destLevel );

                if (containerPolys != null)
                {
                    foreach (Polygon containerPoly in containerPolys)
                    {
                        Polygon containerPolyWorking = new Polygon( containerPoly );
                        Polygon shapePoly = shape.GetPolygon();

                        Mat4 group, surf;
                        containerPolyWorking.GetFlopXYMatrix( out group, out surf );
                        containerPolyWorking.Transform( group );
                        shapePoly.Transform( group );

                        if (!containerPolyWorking.IsPolyInsidePoly( shapePoly, 0.001, false, false ))
                        {
                            Polygons dispPolys = new Polygons() { containerPoly, shape.GetPolygon() };
                            ValidationErrorDisplayInfo.Add( regDoc, ValidationErrorType.SectorOverlapsRoom, dispPolys,
                                RS.VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM );
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when a free-standing, non-arced destination wall fails ValidateFreeWallMove
        /// against the temp walls.
        /// </summary>
        protected bool FreeWallIntersect( Document pTempDoc, Level pTempLevel, Level pDestLevel, Document validationDoc )
        {
            if (pTempLevel == null || pDestLevel == null)
            {
                return false;
            }

            Walls tempWalls = new Walls( pTempLevel.ChildrenOfType<Wall>() );

            //get all free wall in the regular doc
            foreach (Wall destWall in pDestLevel.ChildrenOfType<Wall>())
            {
                if ((destWall.IsFreeStanding() && !destWall.IsArcedWall))
                {
                    if (!ValidateFreeWallMove(destWall, tempWalls, 0, validationDoc))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns true when the wall can stay, and false after recording a WallsIntersect,
        /// WallsOverlap or RoomInsideRoom error. Walls with the same id, or connected to this wall,
        /// are skipped. The snap argument is not read.
        /// </summary>
        public static bool ValidateFreeWallMove(Wall wall, IEnumerable<Wall> walls, SktID snap, Document validationDoc)
        {
            LineSeg tmpBandAL;
            SktID wID = wall.ID;
            LineSeg bandAL = wall.GetCenterLine();
            double wThick = wall.Thickness;
            PointD surfPt00 = wall.GetSurfacePt( 0, 0 ), surfPt01 = wall.GetSurfacePt( 0, 1 ), surfPt10 = wall.GetSurfacePt( 1, 0 ), surfPt11 = wall.GetSurfacePt( 1, 1 );

            Level destLevel = null;

            foreach (Wall tmpBandW in walls)   // test to see if temp band crosses any free bands in new level...
            {
                if ((tmpBandW.ID != wID) && !tmpBandW.IsConnectedToWall( wID ))
                {
                    if (destLevel == null)
                    {
                        destLevel = wall.GetLevel();
                    }
                    double tmpThick = tmpBandW.Thickness;
                    if (tmpBandW.IsArcedWall)
                    {
                        PointD ipt1 = bandAL.P0;
                        PointD ipt2 = bandAL.P1;
                        Arc tmpArc = tmpBandW.GetArcInfo();

                        PointD pt1, pt2;
                        // For an arc, the straight centerline of this wall is intersected with the
                        // arc. Two intersection points more than 1 apart are rejected as an
                        // overlap.
                        int ptCnt = tmpArc.IntersectLine( ipt1, ipt2, out pt1, out pt2 );

                        if (ptCnt > 0)
                        {
                            // check for overlap
                            if ((ptCnt > 1) && (!pt1.IsEqualByDistanceXY( pt2, 1 )))
                            {
                                Polygons dispPolys = new Polygons();
                                Polygons arcPolys = new Polygons();
                                wall.GetPlanPolys( dispPolys );
                                tmpBandW.GetPlanPolys( arcPolys );
                                dispPolys.AddRange( arcPolys );
                                ValidationErrorDisplayInfo.Add( validationDoc,
                                    ValidationErrorType.WallsIntersect, dispPolys, RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                                return false;
                            }

                            // check for too close (prevent the free band from endPoint and other bands coincide at endPoint)
                            if ((!pt1.IsEqualByDistanceXY( ipt1 )) && (!pt1.IsEqualByDistanceXY( ipt2 )))
                            {
                                Polygons dispPolys = new Polygons();
                                Polygons arcPolys = new Polygons();
                                wall.GetPlanPolys( dispPolys );
                                tmpBandW.GetPlanPolys( arcPolys );
                                dispPolys.AddRange( arcPolys );
                                ValidationErrorDisplayInfo.Add( validationDoc,
                                    ValidationErrorType.WallsIntersect, dispPolys, RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                                return false;
                            }

                            // check for partial overlay (auxBandAL and bandAL are not perpendicular to each other)
                            if (!pt1.IsEqualByDistanceXY( tmpArc.StartPt ) && !pt1.IsEqualByDistanceXY( tmpArc.EndPt ))
                            {
                                PointD tpt1 = tmpBandW.GetArcSurfacePt( 0, 0 );
                                PointD tpt2 = tmpBandW.GetArcSurfacePt( 1, 0 );
                                PointD tpt3 = tmpBandW.GetArcSurfacePt( 0, 1 );
                                PointD tpt4 = tmpBandW.GetArcSurfacePt( 1, 1 );

                                double width = tpt1.Distance2D( tpt2 );
                                double height = tpt3.Distance2D( tpt4 );

                                double widthA = Math.Max( pt1.Distance2D( tpt1 ), pt1.Distance2D( tpt2 ) );
                                double heightA = Math.Max( pt1.Distance2D( tpt3 ), pt1.Distance2D( tpt4 ) );

                                if ((widthA < width) || (heightA < height))
                                {
                                    Polygons dispPolys = new Polygons();
                                    Polygons arcPolys = new Polygons();
                                    wall.GetPlanPolys( arcPolys );
                                    dispPolys.AddRange( arcPolys );
                                    tmpBandW.GetPlanPolys( arcPolys );
                                    dispPolys.AddRange( arcPolys );

                                    ValidationErrorDisplayInfo.Add( validationDoc,
                                        ValidationErrorType.WallsIntersect, dispPolys, RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                                    return false;
                                }


                                Polygons tmpPolys = new Polygons();
                                wall.GetPlanPolys( tmpPolys );

                                for (int j = 0; j < tmpPolys.Count; j++)
                                {
                                    Polygon poly = tmpPolys[j];
                                    if (poly.IsPtInside( tpt1 ) || poly.IsPtInside( tpt2 ) || poly.IsPtInside( tpt3 ) || poly.IsPtInside( tpt4 ))
                                    {
                                        Polygons dispPolys = new Polygons();
                                        Polygons arcPolys = new Polygons();

                                        dispPolys.AddRange( tmpPolys );
                                        tmpBandW.GetPlanPolys( arcPolys );
                                        dispPolys.AddRange( arcPolys );

                                        ValidationErrorDisplayInfo.Add( validationDoc,
                                            ValidationErrorType.WallsIntersect, dispPolys, RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        tmpBandAL = tmpBandW.GetCenterLine();
                        bool bndsOverlap;

                        // test for "crossing(partial overlap)" - separated "piece" is too small
                        uint ipFlags;
                        bool onASeg;
                        PointD ipPt;
                        bndsOverlap = bandAL.IntersectsXY( tmpBandAL, out ipFlags, out onASeg, out ipPt );

                        // is there an outright crossing?
                        if (bndsOverlap && ipFlags == 0)
                        {
                            Document doc = validationDoc;
                            int type = (int)ValidationErrorType.WallsIntersect;
                            Sketch.Sys.LineSegs dispSegs = new Sketch.Sys.LineSegs();
                            dispSegs.Add( bandAL );
                            dispSegs.Add( tmpBandAL );

                            ValidationErrorDisplayInfo.Add( doc, (ValidationErrorType)type, dispSegs,
                                    RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                            return false;    // too close to free wall to being with
                        }

                        // is there an end point on point crossing?
                        if (onASeg)
                        {
                            if ((!ValidateWallsColinear( bandAL, tmpBandAL ))
                                || (!ValidateWallsColinear( tmpBandAL, bandAL )))
                            {
                                Document doc = validationDoc;
                                int type = (int)ValidationErrorType.WallsIntersect;
                                Sketch.Sys.LineSegs dispSegs = new Sketch.Sys.LineSegs();
                                dispSegs.Add( bandAL );
                                dispSegs.Add( tmpBandAL );

                                ValidationErrorDisplayInfo.Add( doc, (ValidationErrorType)type, dispSegs,
                                        RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                                return false;
                            }
                        }
                        else if (bndsOverlap)
                        {
                            bool match = false;
                            PointD interPt = PointD.Origin;

                            // Flag bit 1 or 2 names which end of this wall touched the other line.
                            if (SktMath.IsFlagOn( ipFlags, 1 ))
                            {
                                interPt = bandAL.P1;
                                match = true;
                            }
                            else if (SktMath.IsFlagOn( ipFlags, 2 ))
                            {
                                interPt = bandAL.P0;
                                match = true;
                            }

                            if (match)
                            {
                                PointD result;
                                double t1 = tmpBandAL.SnapPoint( interPt, out result );
                                // That end counts as a partial overlap when it snaps strictly
                                // within the other wall's span and lies closer than half the sum
                                // of the two thicknesses. For example, thicknesses of 100 and 150
                                // give a limit of 125.
                                if (t1.GT0() && t1.LT1() && interPt.Distance( result ) < tmpThick * .5 + wThick * .5)   // is a partial overlap
                                {
                                    if ((destLevel != null) && (validationDoc != null))
                                    {
                                        Document doc = validationDoc;
                                        int type = (int)ValidationErrorType.WallsIntersect;
                                        Sketch.Sys.LineSegs dispSegs = new Sketch.Sys.LineSegs();
                                        dispSegs.Add( bandAL );
                                        dispSegs.Add( tmpBandAL );

                                        ValidationErrorDisplayInfo.Add( doc, (ValidationErrorType)type, dispSegs,
                                                RS.VALIDATION_ERROR_INVALID_INTERSECTION );
                                    }
                                    return false;    // too close to free wall to being with
                                }
                            }
                        }

                        // Zero-thickness walls have no plan area, so the surface-corner checks
                        // apply only when both walls have thickness.
                        if ((wThick > 0) && (tmpThick > 0)) // test room vertex insidness
                        {
                            // test free wall surfaces against regular doc walls
                            Polygons tmpWallPolys = new Polygons();
                            tmpBandW.GetPlanPolys( tmpWallPolys );
                            foreach (Polygon tmpPoly in tmpWallPolys)
                            {
                                bool[,] pt_in_poly = new bool[2,2];
                                pt_in_poly[0, 0] = tmpPoly.IsPtInside( surfPt00, true );
                                pt_in_poly[0, 1] = tmpPoly.IsPtInside( surfPt01, true );
                                pt_in_poly[1, 0] = tmpPoly.IsPtInside( surfPt10, true );
                                pt_in_poly[1, 1] = tmpPoly.IsPtInside( surfPt11, true );

                                // Both corners at one end inside the other wall means that end is
                                // buried in it.
                                if ((pt_in_poly[0, 0] && pt_in_poly[0, 1]) || (pt_in_poly[1, 0] && pt_in_poly[1, 1]))
                                {
                                    // points in the dragging band are in the regular doc band
                                    Polygons dispPolys = new Polygons();
                                    wall.GetPlanPolys( dispPolys );
                                    dispPolys.AddRange( tmpWallPolys );
                                    ValidationErrorDisplayInfo.Add( validationDoc, ValidationErrorType.WallsIntersect, dispPolys,
                                        RS.VALIDATION_ERROR_WALLS_INTERSECT );
                                    return false;
                                }
                                else
                                {
                                    // When only one corner is inside, the opposite corner at the
                                    // same end is measured against the other wall's centerline.
                                    // Less than half that wall's thickness counts as an overlap.
                                    PointD? checkPt = null;
                                    if (pt_in_poly[0, 0])
                                    {
                                        checkPt = surfPt01;
                                    }
                                    else if (pt_in_poly[0, 1])
                                    {
                                        checkPt = surfPt00;
                                    }
                                    else if (pt_in_poly[1, 0])
                                    {
                                        checkPt = surfPt11;
                                    }
                                    else if (pt_in_poly[1, 1])
                                    {
                                        checkPt = surfPt10;
                                    }

                                    if (checkPt != null)
                                    {
                                        // check to see if point is within some walls width of center line  v5.6.5
                                        double limit = tmpThick * .5;   
                                        PointD pt = checkPt.Value;
                                        if (tmpBandAL.SnapPointXY( pt ).Distance2D( pt ) < limit)
                                        {
                                            Polygons dispPolys = new Polygons();
                                            wall.GetPlanPolys( dispPolys );
                                            dispPolys.AddRange( tmpWallPolys );
                                            ValidationErrorDisplayInfo.Add( validationDoc, ValidationErrorType.WallsIntersect, dispPolys,
                                                RS.VALIDATION_ERROR_WALLS_INTERSECT );
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //if free wall doesn't have a level, it is being imported, so don't catch it with a level to run validation.
            Level level = wall.GetLevel();
            // A wall with no level is being imported, so the room checks below are skipped and it
            // passes.
            if (level == null)
            {
                return true;
            }

            //Check for room sector deck intersect
            TypeIDs types = new TypeIDs( new[] { TypeID.Sector, TypeID.Deck, TypeID.Staircase } );
            foreach (Room room in level.ChildrenOfExactTypes<Room>( types ))
            {
                Polygon roomPoly = room.InteriorPolygon;
                if (roomPoly.IsPtInside( surfPt00, true ) || roomPoly.IsPtInside( surfPt01, true ) || roomPoly.IsPtInside( surfPt10, true ) || roomPoly.IsPtInside( surfPt11, true ))
                {
                    Polygons polys = new Polygons();
                    wall.GetPlanPolys( polys );
                    polys.Add( roomPoly );
                    ValidationErrorDisplayInfo.Add( validationDoc, ValidationErrorType.WallsOverlap, polys, RS.VALIDATION_ERROR_WALLS_OVERLAP );
                    return false;
                }

                // test if the sector and sector band/dec intersect
                if (room.IsA( TypeID.Sector ))
                {
                    LineSeg line11 = new LineSeg( surfPt00, surfPt01 );
                    LineSeg line12 = new LineSeg( surfPt10, surfPt11 );

                    Polygons poly1 = new Polygons();
                    Polygons poly2 = new Polygons();
                    Polygons poly3 = new Polygons();
                    Polygons poly4 = new Polygons();

                    if (roomPoly.LineSegIntersectXY( line11, poly1, poly2, true ) || roomPoly.LineSegIntersectXY( line12, poly3, poly4, true ))
                    {
                        Polygons polys = new Polygons();
                        wall.GetPlanPolys( polys );
                        Document doc = validationDoc;
                        int type = (int)ValidationErrorType.WallsOverlap;
                        Sketch.Sys.LineSegs dispSegs = new Sketch.Sys.LineSegs();
                        dispSegs.Add( line11 );
                        dispSegs.Add( line12 );
                        ValidationErrorDisplayInfo.Add( doc, (ValidationErrorType)type, polys, dispSegs, RS.VALIDATION_ERROR_WALLS_OVERLAP );
                        return false;
                    }
                }
            }

            //check for room in room
            Rooms rooms = new Rooms( level.GetRooms( false ) );
            int sz = rooms.Count;
            for (int i = 0; i < sz; i++)
            {
                Polygon actPoly = rooms[i].InteriorPolygon;
                for (int j = i + 1; j < sz; j++)
                {
                    Polygon adjPoly = rooms[j].InteriorPolygon;

                    if (actPoly.IsPolyInsidePoly( adjPoly ) || adjPoly.IsPolyInsidePoly( actPoly ))
                    {
                        Polygons polys = new Polygons() { actPoly, adjPoly };
                        ValidationErrorDisplayInfo.Add( validationDoc, ValidationErrorType.RoomInsideRoom, polys, RS.VALIDATION_ERROR_ROOM_INSIDE_ROOM );
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Returns false when seg1 overlaps seg2's interior or matches it end to end, and true when
        /// they only touch at ends or do not overlap.
        /// </summary>
        public static bool ValidateWallsColinear( LineSeg seg1, LineSeg seg2 )
        {
            PointD pt0 = seg1.P0, pt1 = seg1.P1;
            double t0 = seg2.SnapTXY( pt0 ), t1 = seg2.SnapTXY( pt1 );

            //check for overlap
            if ((t0.GT0() && t0.LT1()) || (t1.GT0() && t1.LT1()) ||       //either pt0 or pt1 is inside segment2 or
                ((t0.EQ0() && t1.EQ1()) || (t0.EQ1() && t1.EQ0())))      //both points of segment1 are the ends of segment2
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns true when a straight temp wall fails ValidateFreeWallMove against the walls of
        /// the rooms on its sides. A railing wall checks only surface 0. Walls on the ignore list
        /// are left out.
        /// </summary>
        protected bool WallIntersect( Document pTempDoc, Level pTempLevel, Level pDestLevel, ValidateInfo valInfo, Document validationDoc )
        {
            if (pTempLevel == null || pDestLevel == null)
            {
                return false;
            }

            Walls thisWalls = new Walls();

            //Iterate through the walls on the level being placed down
            foreach (Wall tmpWall in pTempLevel.ChildrenOfType<Wall>())
            {
                if (!tmpWall.IsArcedWall)
                {
                    thisWalls.Clear();

                    // get all the walls in rooms surrounding this wall that aren't being ignored
                    int numSurfToCheck = tmpWall.IsA( TypeID.RailingWall ) ? 1 : 2;
                    for (int j = 0; j < numSurfToCheck; ++j)
                    {
                        Room room = pDestLevel.GetByID<Room>( tmpWall.GetRoomID( j ) );
                        if (room != null)
                        {
                            foreach (Wall nextWall in room.GetWalls())
                            {
                                if (!valInfo.IsIgnore( nextWall.ID ))
                                {
                                    thisWalls.Add( nextWall );
                                }
                            }
                        }
                    }

                    //check free walls only
                    SktID fsSD = 0;
                    if (!ValidateFreeWallMove( tmpWall, thisWalls, fsSD, validationDoc ))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        protected bool RoomInsideOutTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID, Document validationDoc )
        {
            // get the destination level for new vertices
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            // get the temporary level
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );

            if (tempLev == null || regLevel == null)
            {
                return false;
            }

            // Returns the result of RoomISOValidate on the ISORooms list, run on the temp level
            // against the regular level.
            return tempLev.RoomISOValidate( validationDoc, ISORooms, regLevel, _skipMinRoomAreaCheck );
        }


        protected bool RoomTooSmallTest( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID, Document validationDoc )
        {
            //Get the destination level
            Level regLevel = regDoc.GetByID<Level>( destLevID );

            //Get the temporary level
            Level tempLev = tempDoc.GetByID<Level>( tempLevID );
            if (tempLev == null || regLevel == null)
            {
                return false;
            }

            //Iterate through the rooms
            foreach (SktID roomID in ISORooms)
            {
                Room tmpRoom = tempLev.GetSafeChildByID<Room>( roomID, regLevel );

                if (tmpRoom != null)
                {
                    //Build the structure to test this room
                    Polygon rPoly;
                    bool result = tempLev.GetRoomInteriorPolygon( out rPoly, tmpRoom.ID, regLevel, true );

                    // test if area is too small
                    double psinc = tmpRoom.IsA( TypeID.Sector ) ? 127 : 1524;

                    if (result && rPoly.AreaXY() < (psinc * psinc))
                    {
                        ValidationErrorDisplayInfo.Add( validationDoc, ValidationErrorType.RoomTooSmall, new Polygons { rPoly },
                            RS.VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING );
                        return true;
                    }
                }
            }

            return false;
        }

        public Polygons GetRoomPolygons( Document regDoc, SktID destLevID )
        {
            Polygons polys = new Polygons();
            Level regLevel = regDoc.GetByID<Level>( destLevID );
            foreach (Staircase flLV in regLevel.ChildrenOfType<Staircase>())
            {
                // Staircase polygons are used for the reference checks under staircases.
                Polygon polygon = flLV.GetRoomPolygon( false, false, true, true, null );
                polys.Add( polygon );
            }

            return polys;
        }


        /// <summary>
        /// Returns true when the temp reference line is not fully inside one room. With no
        /// reference line, it passes.
        /// </summary>
        private bool RefLineCrossesRoomsUnderStaircase( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            // get the temp level ref line
            RefLine tmpLine = tempDoc.GetByID<Level>( tempLevID ).GetFirstChildOfType<RefLine>();
            if (tmpLine != null)
            {
                // get the destination level for the ref line
                Level regLevel = regDoc.GetByID<Level>( destLevID );
                GeomD pts = tmpLine.GetControlPoints();
                SktID roomID;
                if (PtInPoly.AllPointsInRoom( regLevel, pts, out roomID, true ))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method returns true when the point is placed validly, the opposite of the other
        /// tests. It is true when there is no point, or when the point lies inside a staircase
        /// polygon.
        /// </summary>
        private bool RefPointInRoomsUnderStaircase( Document regDoc, Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            RefPoint tmpPoint = tempDoc.GetByID<Level>( tempLevID ).GetFirstChildOfType<RefPoint>();
            if (tmpPoint != null)
            {
                PointD ptTemp = tmpPoint.Position;

                Polygons rmPolys = GetRoomPolygons( regDoc, destLevID );

                foreach (Polygon poly in rmPolys)
                {
                    if (poly.IsPtInside( ptTemp, false ))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        // We have requirements that we can only place objects on levels, rooms under levels, and roof wireframes. 
        // We test that these objects are over a room, not that they are ON a room, and must override how to test Room vs GroundLevel
        private bool RefPointCanBePlacedOnGround( Document tempDoc, SktID tempLevID )
        {
            //Get the temp ref point
            RefPoint tmpPoint = tempDoc?.GetByID<Level>( tempLevID )?.GetFirstChildOfType<RefPoint>();
            return tmpPoint == null || tmpPoint.IsValidObjOnGroundValbenixItems();
        }

        private bool RefPointCanBePlacedOnRoom( Document tempDoc, SktID tempLevID, SktID destLevID )
        {
            Level tempLev = tempDoc?.GetByID<Level>( tempLevID );
            // The destination level comes from _doc, not from the regDoc used by the other tests.
            Level regLevel = _doc.GetByID<Level>( destLevID );
            RefPoint tmpPoint = tempLev?.GetFirstChildOfType<RefPoint>();

            if (tmpPoint != null)
            {
                IEnumerable<Room> destLevelRooms = regLevel.GetRoomsNoSectors();

                var pt = tmpPoint.Position;
                foreach (var room in destLevelRooms)
                {
                    //Polys are not valid when coincident on border -- use the bounds first for an early reject and then use poly as final determinant.
                    if (room.GetBoundsOfInteriorPolygon().IsPtInsideXY(pt, 0.000001) && room.InteriorPolygon.IsPtInside( pt ))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool RefPointIsOnRoofWireFace( Document tempDoc, SktID tempLevID , SktID destLevID )
        {
            Level tempLev = tempDoc?.GetByID<Level>( tempLevID );
            Level regLevel = _doc.GetByID<Level>( destLevID );

            if (tempLev == null || regLevel == null)
            {
                return false;
            }

            //Get the temp ref point.
            RefPoint tmpPoint = tempLev.GetFirstChildOfType<RefPoint>();

            if (tmpPoint != null)
            {
                PointD pt = tmpPoint.Position;

                //Get all roofs groups for the gable wireframe test.
                foreach (var roof in regLevel.GetRoofWireFrameGroups())
                {
                    //First do a quick sniff on the bounds
                    if (!roof.GetBoundingCube().IsPtInsideXY( pt ))
                    {
                        continue;
                    }

                    //Now go further with actual face testing.
                    foreach (var face in roof.RWF2.ChildrenOfType<RoofWireFace>())
                    {
                        if (face.GetPoly().IsPtInside( pt, false ))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Given a free wall this will traverse the level and verify that it is either at least
        /// the minimum free wall length if it is the only wall, or at least the minimum free wall
        /// length plus 1/2 the wall thickness otherwise.
        /// </summary>
        /// <param name="pTempLevel"></param>
        /// <param name="pDestLevel"></param>
        /// <returns></returns>
        protected bool FreeWallNotTooSmallTest( Level pTempLevel, Level pDestLevel )
        {
            Document actDoc = pTempLevel.Document;

            // Counting stops at two, since the test only needs to know whether this is the only
            // wall.
            int wallCount = 0;
            foreach (Wall tmpWall in pTempLevel.GetWalls( true ))
            {
                wallCount++;

                // In case of one wall in docuemtn, we don't need more
                if (wallCount > 1) break;
            }

            //Free standing walls are not part of sketchdocs so use both docs to find the walls from the temp ids
            //Iterate through the walls on the level
            foreach (Wall tmpWall in pTempLevel.GetWalls( true ))
            {
                LevelVertex v0 = pTempLevel.GetSafeChildByID<LevelVertex>( tmpWall.V0, pDestLevel );
                LevelVertex v1 = pTempLevel.GetSafeChildByID<LevelVertex>( tmpWall.V1, pDestLevel );

                if (v0 != null && v1 != null)
                {
                    PointD v0Pt = v0.Point;
                    PointD v1Pt = v1.Point;

                    //determine the distance along the centerline
                    double distance = v0Pt.Distance2D( v1Pt );

                    // For an unconnected free wall the minimum length is half the wall's thickness plus
                    // the minimum free wall length. When it is the only wall, the minimum free wall
                    // length alone applies, so a free standing wall never has zero length.
                    bool isOnlyWall = (wallCount == 1);

                    //Connected bands may be shorter than free bands; determine if the verts are connected to anything
                    if (v0.Count == 1 || v1.Count == 1)
                    {
                        if (distance.LT( isOnlyWall ? DimDefs.MinFreeWallLength : (tmpWall.Thickness * .5 + DimDefs.MinFreeWallLength) ))
                        {
                            Polygons polys = new Polygons();
                            tmpWall.GetPlanPolys( polys );
                            ValidationErrorDisplayInfo.Add( actDoc, ValidationErrorType.WallTooSmall, polys, RS.VALIDATION_ERROR_FREE_WALL_TOO_SMALL );
                            return true;
                        }
                    }
                }
            }
             
            return false;
        }

        /// <summary>
        /// Returns an error string when the polygon's bounding box is narrower than the minimum for
        /// its type, null when it passes, and null for an empty polygon. Rooms that are not decks
        /// or sectors skip the check during a paste.
        /// </summary>
        protected string BoundingCubeTooSmallHelper(Polygon roomCenterPoly, TypeID roomSketchType, bool isPasteOp)
        {
            if (Polygon.NullOrEmpty(roomCenterPoly))
            {
                return null;
            }

            BoundingCube bb = roomCenterPoly.GetBoundingCube();
            double width = bb.DeltaX;
            double height = bb.DeltaY;

            if (roomSketchType == TypeID.Deck)
            {
                if (width.LT(DimDefs.MinDeckSize) || height.LT(DimDefs.MinDeckSize))
                {
                    return RS.VALIDATION_ERROR_DECK_TOO_SMALL;
                }
            }
            else if (roomSketchType == TypeID.Sector)
            {
                if (width.LT(DimDefs.MinSectorLength) || height.LT(DimDefs.MinSectorLength))
                {
                    return RS.VALIDATION_ERROR_SECTOR_TOO_SMALL;
                }
            }
            else
            {
                //dont run check for paste operation
                if (!isPasteOp && (width.LT(DimDefs.MinRoomSize) || height.LT(DimDefs.MinRoomSize)))
                {
                    return RS.VALIDATION_ERROR_ROOM_TOO_SMALL;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true and records an error for the first room or roof footprint below its minimum
        /// size. Vertical sectors are skipped. Roofs with empty footprints are skipped.
        /// </summary>
        protected bool RegularDocNotTooSmallTest( Level pTestLevel, bool isPasteOp )
        {
            Document actDoc = pTestLevel.Document;

            // rooms must be at least 24" wide
            Rooms rooms = new Rooms( pTestLevel.GetRooms( true ) );

            // if we only know the rooms that were too small, end them all but those
            if (_tooSmallRooms != null && _tooSmallRooms.Count > 0)
            {
                int numRooms = rooms.Count;
                for (int i = numRooms - 1; i >= 0; i--)
                {
                    if (!_tooSmallRooms.Contains( rooms[i].ID ))
                    {
                        rooms.RemoveAt( i );
                    }
                }
            }

            foreach (Room room in rooms)
            {
                if (!room.IsA( TypeID.Sector ) || (!((Sector)room).IsVertical))
                {
                    Polygon rCp = new Polygon();
                    pTestLevel.GetRoomCenterPolygon( room.ID, pTestLevel, rCp );
                    string type = BoundingCubeTooSmallHelper(rCp, room.SketchType, isPasteOp);
                    if (type != null)
                    {
                        ValidationErrorDisplayInfo.Add( actDoc, ValidationErrorType.RoomTooSmall, new Polygons { rCp }, type );
                        return true;
                    }
                }
            }

            // roof fps must be at least 24" in x and y
            foreach (StdRoof2 stdRoof in pTestLevel.GetStdRoof2s())
            {
                Polygon fp = stdRoof.GetFPPoly();
                //When a Custom Roof was altered and no longer had points they would
                //cause an exception. Here we should just skip them as they have no poly.
                if (fp.Count > 0)
                {
                    var bb = fp.GetBoundingCube();
                    if (bb.DeltaX.LT( DimDefs.MinRoofWidthHeight ) || bb.DeltaY.LT( DimDefs.MinRoofWidthHeight ))
                    {
                        ValidationErrorDisplayInfo.Add( actDoc, ValidationErrorType.RoofTooSmall, new Polygons { fp }, RS.VALIDATION_ERROR_ROOF_TOO_SMALL );
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when a vertex that is not attached to a wall on a wall, not attached to a
        /// sector wall in a room, and not attached only to a free wall lies inside a room,
        /// staircase or deck on the same level. This includes the room's own vertices, if they fall
        /// under these rules.
        /// </summary>
        protected bool RegularDocRoomInRoomTest( Level pLevel )
        {
            // Get the destination level
            Document actDoc = pLevel.Document;

            //Generate verts list from valid doc
            // inside wise we must test the points of the verts against the other rooms in the following cases:
            // 
            // (1) if it is connected to a sector and it is not an ISO vert then it is probably okay (it will collapse)...
            //     it will be okay until the temp level is compared for ISO verts right before save which will catch those cases
            // (2) if it is connected to a freewall, that wall may one day be connected to another free wall
            // (3) disconnected verts we have to test just to make sure they ARE disconnected - they could have started connected

            PointDs wVs = new PointDs();
            TypeIDs types = new TypeIDs( new[] { TypeID.Room, TypeID.Staircase, TypeID.Deck } );
            foreach (LevelVertex vert in pLevel.GetVerts())
            {
                if (!vert.IsConnectedToWallOnWall() && !vert.IsConnectedToSectorWallInRoom() && !vert.IsOnlyConnectedToFreeWall())
                {
                    wVs.Add( vert.Point );
                }
            }

            // iterate through the comparing rooms to see if any vert points are within them
            foreach (Room kWD in pLevel.ChildrenOfExactTypes<Room>( types ))
            {
                Polygon valPoly;
                pLevel.GetRoomInteriorPolygon( out valPoly, kWD.ID, null, true );

                // get the tmp room and see if it's points are in this room
                foreach (PointD point in wVs)
                {
                    if (valPoly.IsPtInside( point, true ))
                    {
                        Polygons polys = new Polygons() { valPoly };
                        PointDs errorPts = new PointDs() { point };
                        ValidationErrorDisplayInfo.Add( actDoc, ValidationErrorType.RoomInsideRoom, polys, null, errorPts, RS.VALIDATION_ERROR_ROOM_INSIDE_ROOM );
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when any pair of rooms, staircases or decks intrudes into each other by
        /// more than 0.000001. Only pairs whose bounds overlap are measured.
        /// </summary>
        protected bool RegularDocRoomOverRoomTest( Level pLevel )
        {
            if (pLevel == null)
            {
                return false;
            }

            Document actDoc = pLevel.Document;

            //Polys are used to overlap bounding boxes, making comparison easier
            List<RoomBounds> roomBounds = new List<RoomBounds>();
            TypeIDs types = new TypeIDs( new[] { TypeID.Room, TypeID.Staircase, TypeID.Deck } );

            // Build a list of room vertex polys for the destination room in half-open state
            foreach (Room r in pLevel.ChildrenOfExactTypes<Room>( types ))
            {
                RoomBounds newBounds = new RoomBounds( r.InteriorPolygon ); 
                roomBounds.Add( newBounds );
            }

            // Remove any duplicate polys - toss dups - get the rooms
            int dsz = roomBounds.Count;
            for (int i = 0; i < dsz; i++)
            {
                RoomBounds testBounds = roomBounds[i];                          // testBounds v0 may shrink as we overlap with other rooms

                // now overlap the tmp room with the comparing rooms
                for (int j = i + 1; j < dsz; j++)
                {
                    RoomBounds vs = roomBounds[j];           // valp v0 local pt array of the destination polygon
                    BoundingCube bnds = vs.Bounds;
                    BoundingCube tbnds = testBounds.Bounds;

                    if (!bnds.OverlapsXY( ref tbnds ) && !testBounds.Bounds.OverlapsXY( ref bnds ))  // bounds overlap?
                    {
                        continue;   // no polygons overlap visually a-priori
                    }

                    // Note: Routine will erode testBounds part boolean-wise to avoid false positives caused by nibbles along an edge
                    if (testBounds.Poly.GetLargestAmountOfIntrusionWithOtherPolyXY( vs.Poly ).GT( 0.000001 ))
                    {
                        Polygons polys = new Polygons() { testBounds.Poly, vs.Poly };
                        ValidationErrorDisplayInfo.Add( actDoc, ValidationErrorType.RoomsOverlap, polys, RS.VALIDATION_ERROR_ROOMS_OVERLAP );
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the enabled tests in a fixed order and stops at the first failure, returning true.
        /// Cheaper and more basic tests run first, so the error shown is the first one in this
        /// order. destLevel is not null-checked.
        /// </summary>
        public bool DoValidation( Document regDoc, Document tempDoc, SktID tempID, SktID destID, View view, PointD? pMoveVec, bool multiWallMove, bool isPasteOp = false)
        {
            ValidateInfo newValinfo = new ValidateInfo();  // just in case we lose the val info

            //Get the level to validate in both docs
            Base cobjTmp = tempDoc.GetByID<Base>( tempID );
            Level tmpLevel = null;
            if (cobjTmp != null && cobjTmp.IsA( TypeID.Level ))
            {
                tmpLevel = (Level)cobjTmp;
            }

            Level destLevel = regDoc.GetByID<Level>( destID );


            //get the surfaces only once
            if (_cachedDestWallBoundCubes == null) 
            {
                _cachedDestWallBoundCubes = destLevel.GetWallsBoundingCubes(true);
            }

            Dictionary<SktID, BoundingCube> tmpCachedWallBoundCubes = new Dictionary<SktID, BoundingCube>();
            if (tmpLevel != null)
            {
                tmpCachedWallBoundCubes = tmpLevel.GetWallsBoundingCubes(true);
            }

            // If the temp document has lost its ValidateInfo, a new empty one stands in, so
            // nothing is ignored.
            ValidateInfo valInfo = tempDoc.GetValidateInfo() ?? newValinfo;

            //Update the surfaces of the temp level to make sure they are correct before testing walls ( make sure the test are valid )
            if (tmpLevel != null && !IsValidationFlagOn( ValidationFlags.TF_DONT_UPDATE_SURFACES ))
            {
                tmpLevel.UpdateSurfaces();
            }

            //Validation for all walls, both in temp and dest levels
            if (IsValidationFlagOn( ValidationFlags.TF_INTERSECT_VALIDATE_WALLS ))
            {
                //Walls in general
                IValidateWallIntersection algo = AlgorithmFactory.NewValidateWallIntersection( valInfo, tmpLevel, destLevel, multiWallMove );
                if (algo.Validate( tmpCachedWallBoundCubes, _cachedDestWallBoundCubes, tempDoc ))
                {
                    return true;
                }

                if (FreeWallIntersect( tempDoc, tmpLevel, destLevel, tempDoc ))
                {
                    return true;
                }
            }


            //Zero thick wall intersection test
            if (IsValidationFlagOn( ValidationFlags.TF_ZERO_THICK_WALL ) && WallIntersect( tempDoc, tmpLevel, destLevel, valInfo, tempDoc ))
            {
                return true;
            }


            //Regular doc free standing wall test
            if (tmpLevel != null && IsValidationFlagOn( ValidationFlags.TF_FREE_WALL_TOO_SMALL ) && FreeWallNotTooSmallTest(tmpLevel, destLevel))
            {
                return true;
            }

            //Regular doc test for thin bands and too-small rooms
            if (tmpLevel != null && IsValidationFlagOn( ValidationFlags.TF_NOT_TOO_SMALL ) && RegularDocNotTooSmallTest( tmpLevel, isPasteOp ))
            {
                return true;
            }

            // retRoomIDs is passed down as the ignore list. It is cleared after each room test so
            // one test's additions do not affect the next.
            SktIDs retRoomIDs = new SktIDs();
            //compare rooms in the temp to rooms in the dest
            if (IsValidationFlagOn( ValidationFlags.TF_TEMP_ROOM_INSIDE_ROOM ))
            {
                if (TempRoomInRoomTest( regDoc, tempDoc, tempID, destID, valInfo, retRoomIDs, tempDoc ))
                {
                    return true;
                }

                retRoomIDs.Clear();
            }

            //Compare rooms in the temp level to rooms in itself... as take place during a roll
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_OVER_ROOM ))
            {
                if (RoomOverRoomTest( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }

                retRoomIDs.Clear();	// repopulated by next function
            }


            //Compare rooms from destination level against the bounds of the temp level at an index to allow excepted rooms (dragging rooms)
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_INSIDE_TEMP_ROOM ) && RoomInTempRoomTest( regDoc, tempDoc, tempID, destID, valInfo, retRoomIDs, tempDoc ))
            {
                return true;
            }

            //Test rooms on levels for isolation (dragging rooms for isolation in temp level being tested against active!)
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_INSIDE_OUT ) && ISORooms.Count > 0 && RoomInsideOutTest( regDoc, tempDoc, tempID, destID, tempDoc ))
            {
                return true;
            }


            // the Ref tests
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_OVER_REF ))
            {
                if (RoomOverSectorTest( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }
                else if (WallDragOverSectorTest( regDoc, tempDoc, tempID, destID, tempDoc )) // test if wall drag over sector point
                {
                    return true;
                }
                else if (SectorOverRoomTest( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }
                else if (SectorOverFreeWall( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }
                else if (DeckOverFreeWall( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }
            }


            //Test sectors on levels (like room isolation, compare temp level shapes against non-temp rooms)
            if (IsValidationFlagOn( ValidationFlags.TF_TEMP_SECTOR_IN_ROOM ))
            {
                IValidateTempSectorInRoom algo = AlgorithmFactory.NewValidateTempSectorInRoom( valInfo, tmpLevel, destLevel, !(GetEPType() == SKT_EP_TYPE.SKT_EPT_PASTE), retRoomIDs );
                
                // The sector algorithm runs twice: once with the display flag and no roof faces,
                // then with roof faces and the flag off.
                bool currExtDisplayOn = view.IsDisplayFlagOn( 4u );
                if (algo.Validate( containerObjects, containedObjectObjs, null, currExtDisplayOn ))
                {
                    return true;
                }

                if (algo.Validate( containerObjects, containedObjectObjs, containerRoofFaces, false ))
                {
                    return true;
                }
            }

            // this block is also used in the regular doc validation since all the shapes are one level
            if ((IsValidationFlagOn( ValidationFlags.TF_INTERSECT_VALIDATE_IN_TEMP )) && AlgorithmFactory.NewValidateWallIntersection( valInfo, tmpLevel, destLevel, multiWallMove ).ValidateSelf( tmpCachedWallBoundCubes, _cachedDestWallBoundCubes, tempDoc ))
            {
                return true;
            }

            if ((IsValidationFlagOn( ValidationFlags.TF_DISTANCE_VALIDATE_IN_TEMP )) && AlgorithmFactory.NewValidateDistance( valInfo, tmpLevel, destLevel ).Validate())
            {
                return true;
            }

            //Test "room too small" condition for single interior polygon sectors on temp level
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_TOO_SMALL ) && RoomTooSmallTest( regDoc, tempDoc, tempID, destID, tempDoc ))
            {
                return true;
            }


            // there are ceritain validation conditions that require a wall Base class object (Openings, wall refpoints)
            if (cobjTmp != null && IsValidationFlagOn( ValidationFlags.TF_WALL_ELEVATION ))
            {
                SktID wallID = view.ElevationWallID;

                // The container tables are cleared so the sector and reference-point results for
                // this wall are not mixed with earlier entries.
                ClearContainers();

                WallBase wall = destLevel.GetByID<WallBase>( wallID );
                if (wall != null && wall.ViewedInElevation)
                {
                    // NO sectors on top of refpoints
                    foreach (Sector sector in cobjTmp.ChildrenOfType<Sector>())
                    {
                        // Any sector that is a reference object fails the edit on a wall
                        // elevation.
                        if (sector.IsRefObject)
                        {
                            return true;
                        }
                    }

                    //Check for sector as it is placed on walls
                    IValidateSectorOnWall sectorAlgo = AlgorithmFactory.NewValidateSectorOnWall( valInfo, cobjTmp.GetLevel(), destLevel, !(GetEPType() == SKT_EP_TYPE.SKT_EPT_PASTE), retRoomIDs );
                    if (sectorAlgo.Validate( containerObjects, containedObjectObjs, containerWalls, containedWObjs, containerSurfaces, containedSObjs, wallID ))
                    {
                        return true;
                    }

                    // test for sector inside a wall opening
                    if (!IsValidationFlagOn( ValidationFlags.TF_VALID_SCOPE ) && SectorInsideWallOpeningTest( tempDoc, tempID, wall ))
                    {
                        return true;
                    }

                    // test for wall openings on top of walls
                    if (WallOpeningOnWallTest( tempDoc, tempID, wall ))
                    {
                        return true;
                    }

                    // test for wall openings over each other
                    if (OpeningOverlapTest( tempDoc, tempID, wall ))
                    {
                        return true;
                    }

                    // test the opening size for overlap (is for PB only)
                    if (WallOpeningWidthTest( tempDoc, tempID, wall ))
                    {
                        return true;
                    }

                    //Test Reference Lines/Non-eye level Reference Points (elevation walls)
                    if (wall.IsA( TypeID.WallBase ))
                    {
                        if (AlgorithmFactory.NewValidateRefPoint( valInfo, cobjTmp.GetLevel(), destLevel, !(GetEPType() == SKT_EP_TYPE.SKT_EPT_PASTE), retRoomIDs ).Validate( containerObjects, containedObjectObjs, containerWalls, containedWObjs, containerSurfaces, containedSObjs, view, wallID ))
                        {
                            return true;
                        }
                    }
                }
            }

            //Test Reference Points
            if (cobjTmp != null && IsValidationFlagOn( ValidationFlags.TF_REF_POINT_VALIDATE ))
            {
                IValidateRefPoint refPointAlgo = AlgorithmFactory.NewValidateRefPoint( valInfo, cobjTmp.GetLevel(), destLevel, !(GetEPType() == SKT_EP_TYPE.SKT_EPT_PASTE), retRoomIDs );
                // Clearing here discards what the wall-elevation block recorded, before the plan
                // reference-point run.
                ClearContainers();  

                if (refPointAlgo.Validate( containerObjects, containedObjectObjs, containerWalls, containedWObjs, containerSurfaces, containedSObjs, view, 0 ))
                {
                    return true;
                }

                //Ref Point on non-eye level converted objects (objects only show up on these ref points when on the floor)
                if (view.IsExtDisplayFlagOn( 262144u ) && !RefPointCanBePlacedOnGround( tempDoc, tempID ) && !RefPointCanBePlacedOnRoom( tempDoc, tempID, destID ) && !RefPointIsOnRoofWireFace(tempDoc, tempID, destID))
                {
                    return true;
                }

                //Ref Point on rooms that are stairs and the stairs extended display mode is on.
                if (view.IsDisplayFlagOn( 4u ) && !RefPointInRoomsUnderStaircase( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }
            }

            //Test Reference Lines
            if (IsValidationFlagOn( ValidationFlags.TF_REF_LINE_VALIDATE ))
            {
                //Reference lines cannot touch roofs
                if (RefLineCrossesRoof( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }

                //Reference lines cannot be outside of walls when on an elevation wall
                if ((Sketch.CoreEnumerations.IDMethods.IsValid( view.ElevationWallID )) && RefLineLeavesWallBounds( regDoc, tempDoc, tempID, destID, view ))
                {
                    return true;
                }

                //Reference lines cannot touch rooms that are stairs
                if ((view.IsDisplayFlagOn( 4u )) && RefLineCrossesRoomsUnderStaircase( regDoc, tempDoc, tempID, destID ))
                {
                    return true;
                }
            }

            //Test Simple point validation (only one ref point in temp doc)
            if (IsValidationFlagOn( ValidationFlags.TF_SIMPLE_POINT_VALIDATE ) && PointInPolygon( regDoc, tempDoc, tempID, destID, view ))
            {
                return true;
            }


            // Test for rooms inside themselves on valid levels in temp doc
            if (IsValidationFlagOn( ValidationFlags.TF_VERT_WRAP ) && ValidateRoomWrappingOnSelf( tempDoc, tmpLevel, destLevel ))
            {
                return true;
            }


            // test for roof hitting a 3rd party roof 
            if (IsValidationFlagOn( ValidationFlags.TF_INTERSECT_3RDPARTY_ROOF ))
            {
                Level tempLevel = tempDoc.GetByID<Level>( tempID );
                Level regLevel = regDoc.GetByID<Level>( destID );
                if (RoofOn3rdPartyRoof(null, tempLevel, regLevel))
                {
                    return true;
                }
            }

            // test for wall too close to other walls
            if (IsValidationFlagOn( ValidationFlags.TF_WALL_WALL_TOO_CLOSE ) && destLevel.WallTooCloseToOtherWall( tempDoc, tmpLevel, destLevel ))
            {
                return true;
            }

            // test for cuts on roll
            if ( IsValidationFlagOn( ValidationFlags.TF_CUTS_ON_ROLL ) && regDoc.ValidateCutsOnRoll( tempDoc, tmpLevel, destLevel ))
            {
                return true;
            }

            // test if shapes overlaps walls
            if (IsValidationFlagOn( ValidationFlags.TF_SHAPE_OVERLAPS_WALL ) && ShapesOverlapWallsTest( regDoc, tmpLevel, destLevel, tmpCachedWallBoundCubes ))
            {
                return true;
            }

            // test if shapes are within their container bounds
            if (IsValidationFlagOn( ValidationFlags.TF_SHAPE_OUTSIDE_CONTAINER ) && ShapesNotWithinContainerBoundsTest( regDoc, tmpLevel, destLevel ))
            {
                return true;
            }

            if (IsValidationFlagOn(ValidationFlags.TF_ROOF_WIREFRAME_OVERLAP) && RoofWireframesOverlapTest(regDoc, tmpLevel, destLevel))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any temp wireframe face crosses a destination face in XY. Faces whose
        /// 3D bounds do not overlap are skipped.
        /// </summary>
        private bool RoofWireframesOverlapTest( Document validationDoc, Level tempLevel, Level destLevel )
        {
            //Get all the wire frames roof faces.
            if (tempLevel == null || destLevel == null)
            {
                return false;
            }
            IEnumerable<RoofWireFace> tmpFaces = tempLevel.GetAllRoofWireFaces();

            foreach (var ddFace in destLevel.GetAllRoofWireFaces())
            {
                Polygon destPoly = ddFace.Polygon3D();
                BoundingCube bb = destPoly.GetBoundingCube();
                foreach (var tmpFace in tmpFaces)
                {
                    Polygon tmpPoly = tmpFace.Polygon3D();
                    //early bail
                    if (!tmpPoly.GetBoundingCube().Overlaps( ref bb ))
                    {
                        continue;
                    }

                    if (tmpPoly.IntersectXY( destPoly ))
                    {
                        Polygons intPolys = new Polygons() { tmpPoly, destPoly };
                        ValidationErrorDisplayInfo.Add( validationDoc, ValidationErrorType.RoofsOverlap, intPolys, RS.ROOFS_OVERLAP );
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Validates a level already in the regular document, with no temp document. Returns true
        /// when invalid, and false when the view or level is null.
        /// </summary>
        public bool DoValidationRegularDoc( View view, Level pLevel, PointD? pMoveVec, bool multiWallMove )
        {
            //Testing if doc is in range with aggressive checks
            if (view == null || pLevel == null)
            {
                return false;
            }

            SktIDs retRoomIDs = new SktIDs();

            // The cache is always refilled, unlike in DoValidation, so it matches the level passed
            // in.
            _cachedDestWallBoundCubes = pLevel.GetWallsBoundingCubes(true);

            //Get validate info
            if (_doc.GetValidateInfo() == null)
            {
                ValidateInfo newValinfo = new ValidateInfo();
            }

            //Update surfaces
            if (!IsValidationFlagOn( ValidationFlags.TF_DONT_UPDATE_SURFACES ))
            {
                pLevel.UpdateSurfaces();
            }

            if (IsValidationFlagOn( ValidationFlags.TF_FREE_WALL_TOO_SMALL ) && FreeWallNotTooSmallTest(pLevel, null))
            {
                return true;
            }

            //Regular doc test for thin bands and too-small rooms
            if (IsValidationFlagOn( ValidationFlags.TF_NOT_TOO_SMALL ) && RegularDocNotTooSmallTest( pLevel, false ))
            {
                return true;
            }
            
            //Test Regular Doc for room inside room
            if (IsValidationFlagOn( ValidationFlags.TF_TEMP_ROOM_INSIDE_ROOM ) || IsValidationFlagOn( ValidationFlags.TF_ROOM_INSIDE_TEMP_ROOM ))
            {
                if (RegularDocRoomInRoomTest( pLevel ))
                {
                    return true;
                }

                retRoomIDs.Clear();
            }

            //Compare rooms in the current level to rooms in the current level... identical to temp level vs current level below
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_OVER_ROOM ))
            {
                if (RegularDocRoomOverRoomTest( pLevel ))
                {
                    return true;
                }
                retRoomIDs.Clear();
            }


            //Test room isolation on current level
            if (IsValidationFlagOn( ValidationFlags.TF_ROOM_INSIDE_OUT ) && ISORooms.Count > 0 && pLevel.RoomISOValidate( _doc, ISORooms, pLevel, _skipMinRoomAreaCheck ))
            {
                return true;
            }

            // Test if shapes is overlapping wall (same as temp level below)
            if (IsValidationFlagOn( ValidationFlags.TF_SHAPE_OVERLAPS_WALL ) && ShapesOverlapWallsTest( _doc, null, pLevel, null ))
            {
                return true;
            }

            return false;
        }

        public Sketch.Interface.DimDefs DimDefs
        {
            get
            {
                return Sketch.Interface.DimDefs.GetDimDef( _isMetric );
            }
        }

        public void UIExchangeFromSketch()
        {
            Host.UIExchangeFromSketch();
        }

        public SKT_EP_TYPE GetEPType()
        {
            return _editType;
        }

        public Document GetTempDoc( out SktID id )
        {
            id = InitTempDoc();
            return _tempDoc;
        }


        public Document GetTempDocDocInternal( SktID forcedDocID )
        {
            InitTempDoc( forcedDocID );
            return _tempDoc;
        }


        public T GetObjectByID<T>( SktID id ) where T : Base
        {
            return _doc.GetByID<T>( id );
        }

        public bool UpdateDimensionsFlag
        {
            get
            {
                return _updateDimFlag;
            }

            set
            {
                _updateDimFlag = value;
            }
        }

        /// <summary>
        /// Extent of what the primitive draws while it runs (NameMove's label, PlaceOpening's
        /// pasted objects); one that draws nothing of its own has none.
        /// </summary>
        public virtual BoundingCube GetBoundingCube(DisplayParams dp)
        {
            return BoundingCube.Empty;
        }

        public void DisplayMeasurements( DisplayParams dp )
        {
            _measurements.Display( dp );
        }

        public Measurements GetMeasurementsList()
        {
            return _measurements;
        }

        public void UpdateMeasurements()
        {
            _measurements.Update();
        }

        public void ClearMeasurements()
        {
            _measurements.Clear();
        }

        public Sketch.Interface.IHost Host
        {
            get
            {
                return _doc.Host;
            }
        }

        public ValidationFlags GetValidateFlags()
        {
            return testFlags;
        }

        public void ClearValidationFlags()
        {
            ClearValidateFlags( testFlags );
        }

        public void ClearValidateFlags( ValidationFlags flagsToClear )
        {
            testFlags &= ~flagsToClear;
        }

        public void SetValidateFlags( ValidationFlags flagsToSet )
        {
            testFlags |= flagsToSet;
        }

        public void SetInsideOutRoomIDs( SktIDs ISOTestRooms )
        {
            ISORooms.CopyFrom( ISOTestRooms );
        }

        /// <summary>
        /// Looks up the container for a contained id in the parallel arrays. Returns 0 when the id
        /// is not found.
        /// </summary>
        public SktID GetContainGroup( SktID id )
        {
            int itemIndex = containedObjectObjs.IndexOf( id );
            if (itemIndex >= 0)
            {
                return containerObjects[itemIndex];
            }
            return (SktID)0;
        }

        public SktID GetContainWall( SktID id )
        {
            int itemIndex = containedWObjs.IndexOf( id );
            if (itemIndex >= 0 && containerWalls.Count != 0)
            {
                return containerWalls[itemIndex];
            }
            return (SktID)0;
        }

        public int GetContainWallSurface( SktID id )
        {
            int itemIndex = containedSObjs.IndexOf( id );
            if (itemIndex >= 0 && containerSurfaces.Count != 0)
            {
                return containerSurfaces[itemIndex];
            }
            return 0;
        }

        public SktFaceID GetContainRoofFace( SktID id )
        {
            // The index from containedObjectObjs is also used on containerRoofFaces, so the two
            // lists must be filled in step.
            int itemIndex = containedObjectObjs.IndexOf( id );
            if (itemIndex >= 0) 
            {
                return containerRoofFaces[itemIndex];
            }

            return 0;
        }

        public void AddAffectedRoom( SktID id )
        {
            affectedRooms.AppendUnique( id );
        }

        /// <summary>
        /// Copies the selections, so later changes to the caller's list do not change the
        /// measurement state.
        /// </summary>
        public virtual void SetupMsrMode( SKT_EH_TYPE_ID ehType, Selections sels )
        {
            _ehType = ehType;
            Selections currSels = new Selections();
            if (sels != null)
            {
                currSels.AddRange( sels );
            }

            _curSels = currSels;
        }

        public virtual bool IsMsrMode
        {
            get
            {
                return
                    _ehType == SKT_EH_TYPE_ID.SKT_EHT_MSR_EDGE ||
                    _ehType == SKT_EH_TYPE_ID.SKT_EHT_MSR_CORNER ||
                    _ehType == SKT_EH_TYPE_ID.SKT_EHT_MSR_DRAG ||
                    _ehType == SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE;
            }
        }

        public void GetMsrModeParams( out SKT_EH_TYPE_ID ehType, out Selections sels )
        {
            ehType = _ehType;
            sels = _curSels ?? new Selections();
        }

        // Written from SelectOp's check (289): how many of the current selections are walls.
        public int GetSelectedWallCount()
        {
            return _curSels == null ? 0 : _curSels.Count(sel => sel.SktObject is Wall);
        }

        public Wall GetFirstSelectedWall()
        {
            // find the first sel object that is a wall

            if (_curSels == null)
            {
                return null;
            }

            Selection firstSel = _curSels.FirstOrDefault();

            if (firstSel == null)
            {
                return null;
            }

            if (firstSel.SktObject.IsA( TypeID.Wall ))
            {
                return (Wall)firstSel.SktObject;
            }

            return null;
        }
        
        public Wall GetTempMoveWall()
        {
            // find the first sel object that is a wall

            if (tempLev == null)
            {
                return null;
            }

            Wall firstSelWall = GetFirstSelectedWall();
            if (firstSelWall != null)
            {
                return tempLev.GetByID<Wall>( firstSelWall.ID );
            }

            return null;
        }

        /// <summary>
        /// Snaps endPt to the nearest multiple of angleIncrements around startPt in XY, keeping the
        /// length and startPt's Z. For example, with a 45 increment a direction of 50° snaps to
        /// 45°.
        /// </summary>
        public static void SnapToAngle( PointD startPt, ref PointD endPt, double angleIncrements )
        {
            //Save currentZ, and get project 2D startPoint (incase of Z difference)
            double saveZ = startPt.Z;
            startPt = startPt.ProjectXY();

            //Get normal vector from startPt to endPt
            var newVector = PointD.NormalizedVectorXY( startPt, endPt );

            var vectorToRotate = new PointD( 1, 0 ); //  Unit X-axis vector

            //Get final angle
            double angle = Angle.RadToDeg( System.Math.Acos( vectorToRotate.DotProduct( newVector ) ) );

            //Prevent angle overflow
            if (double.IsNaN( angle ) || double.IsNegativeInfinity( angle ) || double.IsPositiveInfinity( angle ))
                return;

            // Acos gives only 0 to 180, so a negative Y maps the angle into 180 to 360.
            double yDivAngle = newVector.Y < 0 ? 360 - angle : angle;
            double snappedAngleIncrements = (SktMath.RoundDoubleToInt( yDivAngle / angleIncrements ) * angleIncrements);

            vectorToRotate = vectorToRotate.RotateXY( Angle.ToTurnDegrees( snappedAngleIncrements ) );

            //Scale to final Magnitude of the vector 
            vectorToRotate *= startPt.Distance2D( endPt );

            //Move the vector back to it original start location.
            PointD retPoint = (startPt + vectorToRotate);

            //Check for snap to own endPoint
            if (!endPt.IsEqualByDistanceXY( retPoint, 1d ))
                endPt = retPoint;

            //Reapply Z
            endPt = endPt.SetZ( saveZ );
        }

        public MSR_TYPE HighlightedMsrID { get; set; }

        /// <summary>
        /// Checks if the supplied roof overlaps any of the supplied room bounds.
        /// </summary>
        /// <param name="pRoof"></param>
        /// <param name="roomBoundses"></param>
        /// <returns></returns>
        internal static bool RoofOverlapsRoomBounds( StdRoof2 pRoof, List<RoomBounds> roomBoundses )
        {
            Polygon roofPoly = pRoof.GetFPPoly();
            BoundingCube roofBounds = roofPoly.GetBoundingCube();

            foreach (RoomBounds vs in roomBoundses)
            {
                BoundingCube bnds = vs.Bounds;
                if (!roofBounds.OverlapsXY( ref bnds ) && !vs.Bounds.OverlapsXY( ref roofBounds ))  // bounds overlap?
                {
                    continue;   // no polygons overlap visually a-priori
                }

                Polygons intPolys = new Polygons();
                Polygons intPolys1 = new Polygons();
                Polygons intPolys2 = new Polygons();

                if (vs.Poly.IntersectXY( roofPoly, intPolys, intPolys1, intPolys2 ))
                {
                    return true;
                }
                else
                {
                    PointD pt1 = roofPoly.P0;
                    PointD pt2 = vs.Poly.P0;

                    if (roofPoly.IsPtInside( pt2, true ) || vs.Poly.IsPtInside( pt1, true ))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
    }
}
