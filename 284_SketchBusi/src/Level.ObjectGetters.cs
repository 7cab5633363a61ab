using System;
using System.Linq;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Busi
{
    /// <summary>
    /// Level
    /// </summary>
    public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
    {
        #region ICanHostShape
        #region Public Properties

        //29286 - Visual of End Marks
        /// <summary>
        /// This routine creates the wall polygons for determining the foundation
        /// and top plate footprint. Not the same as GetAllWallBases.
        /// </summary>
        /// <param name="polys">Polygons.</param>
        void GetTSFPolysV2(Polygons polys)
        {
            var processedWalls = new HashSet<SktID>();
            var cachedSurfacePolys = new Walls();
            var allwallIDs = new SktIDs();
            foreach (Wall wall in GetWallsExceptSector())
            {
                //Failsafe for missing corners. The solution is to do a Fix/Clean or mov the verts slightly so 
                //they get reconnected.
                if (wall.GetVertex(0) == null || wall.GetVertex(1) == null)
                {
                    // A wall without both vertices cannot be walked. The method returns at once,
                    // leaving polys with whatever it held on entry and adding nothing to it.
                    System.Diagnostics.Debug.Assert(false, "missing vertex attached to wall");
                    return;
                }
                
                //Make sure the wall is a real wall, not something like a reman line
                if (wall.Room0.IsValid() || wall.Room1.IsValid())
                {
                    //Create a list of only the non-room side walls
                    Room roomOnSide0 = wall.GetRoom(0);
                    Room roomOnSide1 = wall.GetRoom(1);
                    // Only walls with a missing room or a deck on a side can bound the outside.
                    // Walls with rooms on both sides are interior and are left out.
                    if (roomOnSide0 == null || roomOnSide1 == null || roomOnSide0.IsA(TypeID.Deck) || roomOnSide1.IsA(TypeID.Deck))
                    {
                        //It is possible for the wall to have a room on Side0 and
                        //a deck on Side1. That is handled in CreateTopPlateAndFoundationShape_StdRoof
                        wall.IsPartOfDeck(out var isPartOfDeck, out var isSharedWithRoom);
                        // Deck edge walls are skipped unless they are also shared with a room.
                        // Mixed room and deck walls are still kept here.
                        if (isPartOfDeck == false || isSharedWithRoom)
                        {
                            cachedSurfacePolys.Add(wall);
                            // allwallIDs restricts the adjacency search below to these candidate
                            // walls, so the walk never leaves the perimeter set.
                            allwallIDs.Add(wall.ID);
                        }
                    }
                }
            }


            //For each wall
            foreach (Wall pWallBeingProcessed in cachedSurfacePolys)
            {
                //has the wall already been processed?
                if (processedWalls.Contains(pWallBeingProcessed.ID))
                {
                    // A wall is visited once only. The walk that first reached it already placed
                    // it in an earlier polygon.
                    continue;
                }

                //This is a local space storing the current wall been processed
                Wall pCurWall = pWallBeingProcessed;

                //We have found a valid wall. Allocate a new polygon
                var polyObject = new Polygon();
                // The polygon is added before it is filled. Later branches either clear all of
                // polys or remove this polygon again.
                polys.Add(polyObject);

                //Pointer to the shared vertex connecting two walls
                LevelVertex pVert = null;
                //This need to loaded by vertex ID, only available on SDK 9.1 or later
                //walls are begin cached for efficent vertice access as you walk the wall list

                do //For all surface legal walls
                {
                    //For each wall
                    if (pVert == null)
                    {
                        // The first wall of each loop starts from its vertex 0. Later walls start
                        // from the vertex shared with the previous wall.
                        pVert = pCurWall.GetVertex(0);
                    }

                    //Get the normalized direction of the pWall piece associated with the shared vertex
                    PointD point = pCurWall.GetNonNormVectorFromEnd(pVert.ID); // we want to get the Non Normalize vector to 
                    // Only the XY direction is compared with the surface edge direction, so walls
                    // at different heights still match.
                    point = point.NormalizeXY(); // normalize in XY

                    //The type of wall being processed:
                    //This CreateTopPlateAndFoundation function only works for std roofs on a wall.
                    //Here is how older Sketch avoided this issue:
                    // We need to totally match the order that CreateWallPolyAll created
                    // things, they either have one or two polygons associated with them
                    //       Side0      Side1
                    // Stick  0           1
                    // Brick  0           1
                    // Siding 0           1
                    
                    var surfaceGeomD = (GeomD)pCurWall.GetSurfacePoly(Sketch.CoreEnumerations.IDMethods.IsNone(pCurWall.Room0) ? 0 : 1);
                    PointD surfP0 = surfaceGeomD.P0;
                    PointD surfP1 = surfaceGeomD.P1;
                    PointD surfNormalize = PointD.NormalizedVectorXY(surfP0, surfP1);

                    //Outset Corners
                    //Add points to the polygon that will create our footprint shape
                    if (pCurWall.IsArcedWall)
                    {
                        //we could the arced wall is just one big quad face always so we don't need to do what stick framing does and look at each polys and do
                        //all the surf0/1 stuff where adding one normal or the two parallel edges when System.Diagnostics.Debug.Assert(polys.Count > 1); in all other cases.
                        //Arced walls are just one big chunk to the code always, so I think we only need to do something like below and not care about it corners or anything.
                        Polygons arcPolys = pCurWall.GetSurfacePolys(Sketch.CoreEnumerations.IDMethods.IsNone(pCurWall.Room0) ? 0 : 1);
                        // When the wall runs against its surface edge, the arc pieces are added in
                        // reverse, so points keep one winding around the loop.
                        if (point != surfNormalize)
                        {
                            //Must be added in sequential order, either CW or CCW
                            foreach (Polygon poly in arcPolys)
                            {
                                polyObject.AddPoint(poly.P0);
                                polyObject.AddPoint(poly.P1);
                            }
                        }
                        else
                        {
                            // Walks the arc pieces backwards and swaps each piece's ends, so the
                            // arc is listed in the opposite direction.
                            for (int q=arcPolys.Count-1;q>=0;q--)
                            {
                                Polygon poly = arcPolys[q];
                                polyObject.AddPoint(poly.P1);
                                polyObject.AddPoint(poly.P0);
                            }
                        }
                    }
                    else if (point == surfNormalize)
                    {
                        //Add the two points corresponding to the face of the pWall
                        //This add orders is very important! Must be in sequential CCW
                        polyObject.AddPoint(surfP0);
                        polyObject.AddPoint(surfP1);
                    }
                    else
                    {
                        //Add the two points corresponding to the face of the pWall
                        //This add orders is very important! Must be in sequential CCW
                        polyObject.AddPoint(surfP1);
                        polyObject.AddPoint(surfP0);
                    }

                    //Updated to work with any SDK build (<= 9.1 and >=9.2)
                    //Mark processed, move CCW around the polygon to the adjacents walls
                    processedWalls.Add(pCurWall.ID);
                    //Get the next vertex in the polygon
                    SktID nextWallID, nextVertexID;
                    (pVert.ID == pCurWall.V0 ? pCurWall.GetVertex(1) : pCurWall.GetVertex(0))
                        .GetAdjacentWallID(pCurWall.ID, out nextWallID, out nextVertexID, false, allwallIDs);

                    //End Path
                    //Must be found, if not the walls are not properly connect or have missing information
                    if (!IDMethods.IsValid(nextWallID))
                    {
                        // An open perimeter discards every polygon built so far, including ones
                        // from earlier loops, and returns with polys empty.
                        polys.Clear();
                        return; //This is a rare scenario that happens some walls do not have a valid room leg
                    }

                    pVert = GetByID<LevelVertex>(nextVertexID); //the vertex is connecting the next wall, this is the wall's path, so it will start from this vertex
                    pCurWall = GetByID<Wall>(nextWallID);

                    //If walking on surface
                } while (!(processedWalls.Contains(pCurWall.ID)));

                //Updated to allow for curve and arc walls
                polyObject.RemoveDuplicatePoints();

                //Could result in only 2 points if it dead ends off into a weird space
                if (polyObject.Count < 3)
                {
                    // Fewer than three points cannot enclose area, for example a walk that
                    // dead-ends after one wall.
                    polys.Remove(polyObject);
                    continue;
                }

            }

            //add interior sector polygons
            foreach (Sector sector in GetSectors())
            {
                // Hole sectors are added as separate polygons unless they sit on a roof, deck or
                // level. Those are covered by the footprint itself.
                if (sector.Hole && !IsSectorOnRoofDeckOrLevel(sector))
                {
                    polys.Add(sector.InteriorPolygon);
                }
            }

        }

        //so sectors with roof faces will be added as a flat 2D polygon to the exterior wall perimeter
        bool IsSectorOnRoofDeckOrLevel(Sector sector)
        {
            //test Group Id and Face Ids of the sector
            if (sector.ContainGroupID != SktID.None)//Intersect,GotoDeck,Sinks
            {
                // The contained group may be either a Level or a Deck. Both lookups are tried, and
                // either match counts.
                Level level = GetByID<Level>(sector.ContainGroupID);
                Deck deck = GetByID<Deck>(sector.ContainGroupID);
                if (level != null || deck != null)
                {
                    return true;
                }
            }

            if(sector.ContainRoofFace != SktFaceID.None)
            {
                return true;
            }

            if (sector.ContainWireFace != SktFaceID.None)
            {
                return true;
            }

            return false;
        }

        public Wall ChangeWallType(Wall pWall, TypeID type)
        {
            //Keep the reference to the old id so we can push along the Wall Code:=================================
            var pNew = pWall.CloneKeepIDs<Wall>(type);
            // Deleting first frees the ID for the clone, which reuses it.
            DeleteByID(pWall.ID); // do this so wall code can be pushed along.
            pNew.MoveUnder(this);
            return pNew;
        } 
        
        /// <summary>
        /// FixWalls
        /// </summary>
        public void FixWalls()
        {
            FixWalls(null, false);
        }


        /// <summary>
        /// FixWalls
        /// </summary>
        /// <param name="mergeInfos">merge infos</param>
        /// <param name="ignoreDirty">ignore dirty</param>
        public void FixWalls(List<MergeInfo> mergeInfos, bool ignoreDirty)
        {
            // Copies the list first, because ChangeWallType deletes and adds walls during the
            // loop. A live enumeration would be invalidated.
            var allWalls = new Walls(GetWalls(true));
            var names = new Namespace();
            var codes = new Namespace();
            //Don't do any static analysis! Walls are being added to the level while iterating through this loop.
            //allWall must have changed since it's being changes in size (when a railing of stair wall is added) mid iteration.
            //We must iterate over a hard copy of allWalls (this way it can change). Una Solamente.
            for (var i = 0; i < allWalls.Count; i++)
            {
                var wall = allWalls[i];

                if (wall != null)
                    MakeNamesUnique(names, codes, wall);
                // Clean walls are skipped unless ignoreDirty forces every wall through.
                if (wall == null || !(ignoreDirty || wall.Dirty)) continue;

                // This runs before the room lookups, because it can change railing state on a
                // side.
                wall.TurnOffRailingForNonStaircaseSides(); //First turn off railing on non-staircase side, If staircase room type also change to railing wall

                // Test the Room on either side of this wall
                Room room0 = wall.GetRoom(0);
                Room room1 = wall.GetRoom(1);

                //Check to see if wall is attached to a Staircae Route on either side
                bool isStairWall = (room0 != null && room0.IsA(TypeID.Staircase)) || (room1 != null && room1.IsA(TypeID.Staircase));

                //Check to see if wall is attached to a Level (Room) on either side
                bool isRoom = (room0 != null && room0.IsA(TypeID.Room, false)) || (room1 != null && room1.IsA(TypeID.Room, false));

                //Check to see if wall is attached to a Deck on either side
                bool isDeck = (room0 != null &&  room0.IsA(TypeID.Deck)) || (room1 != null &&  room1.IsA(TypeID.Deck));

                switch (wall.SketchType)
                {
                    case TypeID.Wall:
                    {
                            #region Wall (Standard)
                            if (isStairWall)
                        {
                            //The wall owns a staircase wall and its a level wall so lets change it...
                            bool wasMissingBefore = wall.IsMissing();

                            // After this call, wall still refers to the deleted object. Only
                            // scWall may be used afterwards.
                            StaircaseWall scWall = (StaircaseWall)ChangeWallType(wall, TypeID.StaircaseWall);
                            
                            // Set ROUGH/FINISH defaults based on the location of this wall: Framing (ROUGH)/Sheathing (FINISH)/Lining (FINISH)
                            if (room0 != null && room0.IsA(TypeID.Staircase))
                            {
                                // The staircase side sets the framing, sheathing and lining
                                // defaults. Side0 is preferred when both sides are staircases.
                                scWall.SetDefaultsByWallPos((Staircase)room0, Host.GetStaircaseConstructionDefaults());
                            }
                            else
                            {
                                scWall.SetDefaultsByWallPos((Staircase)room1, Host.GetStaircaseConstructionDefaults());
                            }

                            // SetDefaultsByWallPos can overwrite the type, so a wall that was
                            // missing before is forced back to MISSING.
                            if (wasMissingBefore && scWall.WallType !=StaircaseWallType.MISSING)
                                scWall.WallType = StaircaseWallType.MISSING;

                            //Fix the StaircaseWallType for any siblings on the wall piece row
                            if (mergeInfos != null)
                            {
                                //In some cases walls are removed due to merge, and the Id's are not exposed
                                //All clients will need to work around this, not the best solution, but its come a way since the original API design never had to deal with merged wall
                                foreach (MergeInfo mergeInfo in mergeInfos)
                                {
                                    // A merge info applies only when its replace ID is invalid or
                                    // matches this wall. Any other valid ID belongs to a different
                                    // wall.
                                    if (IDMethods.IsValid(mergeInfo.replaceWallID) && mergeInfo.replaceWallID != wall.ID) continue;
                                    if (mergeInfo.modWall != null && mergeInfo.modWall.IsA(TypeID.StaircaseWall))
                                        scWall.CopySCWallMembersFrom(mergeInfo.modWall);
                                }
                            }

                            scWall.Dirty = true;
                        }
                        else if (isDeck && !isRoom)
                        {
                            //This happens when drawing a wall with the deck around you
                            RailingWall pTypeChangedToRailing = (RailingWall)ChangeWallType(wall, TypeID.RailingWall);
                            pTypeChangedToRailing.SetDefaults();
                            pTypeChangedToRailing.InitializeFromUserPrefs(Document, false);
                            pTypeChangedToRailing.DeleteDoorWindowOpenings();
                            pTypeChangedToRailing.Dirty = true;
                        }
                            #endregion
                        break;
                    }
                    case TypeID.SectorWall:
                    {
                        // Sector walls are not expected here, since GetWalls(true) is filtered
                        // upstream. Release builds just skip them.
                        System.Diagnostics.Debug.Assert(false, "We should never get here, Runtime Check to make sure Sector Walls never go into this funciton");
                        break;
                    }
                    case TypeID.StaircaseWall:
                    {
                            #region StaircaseWall

                            // Staircase takes priority over room and deck, so a wall between a
                            // staircase and a room stays a staircase wall.
                            if (isStairWall)
                        {
                            // If Staircase Wall remains Staircase Wall -> we do nothing
                            // Do nothing
                        }
                        else if (isRoom)
                        {
                            wall = ChangeWallType(wall, TypeID.Wall);
                            wall.Dirty = true; // Force Fix After

                        }
                        else if (isDeck)
                        {
                            RailingWall pTypeChangedToRailing = (RailingWall)ChangeWallType(wall, TypeID.RailingWall);
                            pTypeChangedToRailing.SetDefaults();
                            pTypeChangedToRailing.InitializeFromUserPrefs(Document, false);
                            pTypeChangedToRailing.DeleteDoorWindowOpenings();
                            // Unlike the Wall to Railing path, this path also clears the missing
                            // flag.
                            pTypeChangedToRailing.SetIsMissing(false);
                            pTypeChangedToRailing.Dirty = true; // Force Fix After   
                        }
                            #endregion
                        break;
                    }
                    case TypeID.RailingWall:
                    {
                            #region RailingWall
                            if (isStairWall)
                        {
                            //The wall owns a staircase wall and its a level wall so lets change it...
                            bool wasMissingBefore = wall.IsMissing();

                            StaircaseWall scWall = (StaircaseWall)ChangeWallType(wall, TypeID.StaircaseWall);

                            // Set ROUGH/FINISH defaults based on the location of this wall: Framing (ROUGH)/Sheathing (FINISH)/Lining (FINISH)
                            if (room0 != null && room0.IsA(TypeID.Staircase))
                            {
                                scWall.SetDefaultsByWallPos((Staircase)room0, Host.GetStaircaseConstructionDefaults());
                            }
                            else
                            {
                                scWall.SetDefaultsByWallPos((Staircase)room1, Host.GetStaircaseConstructionDefaults());
                            }

                            if (wasMissingBefore && scWall.WallType != StaircaseWallType.MISSING)
                                scWall.WallType = StaircaseWallType.MISSING;

                            scWall.Dirty = true;
                        }
                        else if (isRoom)
                        {
                            wall = ChangeWallType(wall, TypeID.Wall);
                            wall.Dirty = true; // Force Fix After
                        }
                        else if (isDeck)
                        {
                            //Reset Thickness
                            wall.SetThickness(0, false);
                            wall.Dirty = true;
                            wall.IsArcedWall = false;
                        }
                            #endregion
                            break;
                    }
                }
            }
        }
        #endregion

        #region ICanHostShape (Public Methods)

        public override void FixupIDs(Fixup<SktID> fixup)
        {
            base.FixupIDs(fixup);

            // Objects queued for replacement hold IDs too, so they are remapped along with the
            // base children.
            if (_allObjsMarkedForReplace != null)
            {
                fixup.FixupIDs(_allObjsMarkedForReplace);
            }
        }

        public void MakeNamesUnique(Namespace names, Namespace codes, Dimensioned dim)
        {
            MakeNamesUnique(names, codes, dim, true);
        }

        public void MakeNamesUnique(Namespace names, Namespace codes, Dimensioned dim, bool children)
        {
            MakeNamesUnique(names, codes, dim, children, true);
        }

        /// <summary>
        /// gathers the namespace collection and verifies the provided dimension's labels are unique...
        /// </summary>
        /// <param name="names">names</param>
        /// <param name="codes">codes</param>
        /// <param name="dim">dim</param>
        /// <param name="children">children</param>
        /// <param name="allowNewCodeBase">pass true to allow for new code bases (variables, doors, windows, rooms, etc), false to just append an increment to the end given a name</param>
        public void MakeNamesUnique(Namespace names, Namespace codes, Dimensioned dim, bool children, bool allowNewCodeBase, bool onlyUniquifyCode = false)
        {
            string name = dim.Name ?? string.Empty;
            // With onlyUniquifyCode, the name is never checked or added, but it can still seed a
            // new code when the code is empty.
            if (name.Length > 0 && !onlyUniquifyCode)
            {
                if (names.Contains(name))
                {
                    names.Uniquify(ref name);
                    dim.Name = name;
                }
                names.Add(name);
            }

            string code = dim.Code;
            // An empty code with a name gets a code derived from the name. An empty code without a
            // name is checked and added as is.
            if (code.Length == 0 && name.Length > 0)
            {
                code = Dimensioned.GetValidCodeFromName(Host, name, codes);
                dim.Code = code;
            }

            if (codes.Contains(code))
            {
                // Uses the non-short-circuit &, but both operands are plain bools, so the result
                // is the same as with &&.
                if (name.Length > 0 & allowNewCodeBase)
                {
                    // Since DocumentProperty.GetValidCodeFromName() already 
                    // does Uniquify we don't need to call it again
                    code = Dimensioned.GetValidCodeFromName(Host, name, codes);
                }
                else
                {
                    codes.Uniquify(ref code);
                }
                dim.Code = code;
            }
            // The final code is always added, so later siblings and children are checked against
            // it.
            codes.Add(code);

            if (children)
            {
                foreach (var child in dim.ChildrenOfType<Dimensioned>())
                {
                    // Children use the overload defaults: recursion on and new code bases allowed,
                    // whatever this call passed in.
                    MakeNamesUnique(names, codes, child);
                }
            }
        }

        public void MakeNamesUnique(Dimensioned dim, bool children, bool allowNewCodeBase)
        {
            var names = new Namespace();
            var codes = new Namespace();
            GetDimensionedNamesAndCodes(names, codes);
            MakeNamesUnique(names, codes, dim, children, allowNewCodeBase);
        }

        // NOTE: requires Namespaces created by the caller
        public void GetDimensionedNamesAndCodes(Namespace names, Namespace codes, List<SktID> ignoreIds = null)
        {
            // Null Namespaces are allowed, so a caller can gather only names or only codes.
            codes?.Add(Code);
            names?.Add(Name);

            foreach (var dim in this.AllRecursive<Dimensioned>())
            {
                if (ignoreIds != null && ignoreIds.Contains(dim.ID)) continue;

                codes?.Add(dim.Code);
                names?.Add(dim.Name);
            }
        }

        public void GetDimensionedNamesAndCodes(Namespace names, Namespace codes, SktID ignoreId)
        {
            GetDimensionedNamesAndCodes(names, codes, new List<SktID> { ignoreId });
        }

        // NOTE: If code is empty and name is valid, code is set same as name.
        /// <summary>
        /// UniquifyAcrossAllLevels
        /// </summary>
        /// <param name="dim">dim</param>
        /// <param name="bAllowNewCodeBase">bAllowNewCodeBase</param>
        public void UniquifyAcrossAllLevels(Dimensioned dim, bool bAllowNewCodeBase)
        {
            if (dim == null) { return; }

            var document = Document;
            var names = new Namespace();
            var codes = new Namespace();

            // Validation is turned off, presumably so names from other levels can be added without
            // rejection; only the call is shown.
            names.SetValidation(false);

            foreach (var otherDim in document.AllRecursive<Dimensioned>())
            {
                // The object itself is left out, or its own name and code would always count as
                // duplicates.
                if (dim.ID == otherDim.ID) continue;

                codes.Add(otherDim.Code);
                names.Add(otherDim.Name);
            }

            var name = dim.Name ?? string.Empty;
            // Unlike MakeNamesUnique, a null code is treated as empty here.
            var code = dim.Code ?? string.Empty;

            if (name.Length > 0)
            {
                if (names.Contains(name))
                {
                    names.Uniquify(ref name);
                    dim.Name = name;
                }

                names.Add(name);
            }

            if (code.Length == 0 && name.Length > 0)
            {
                code = Dimensioned.GetValidCodeFromName(Host, name, codes);
            }

            if (codes.Contains(code))
            {
                if (name.Length > 0 & bAllowNewCodeBase)
                {
                    // Since Doc.GetValidCodeFromName() already does Uniquify we don't need to call it again
                    code = Dimensioned.GetValidCodeFromName(Host, name, codes);
                }
                else
                {
                    codes.Uniquify(ref code);
                }
            }

            codes.Add(code);

            // Only call the Dimensioned::SetGroupCode method if the code needed to change
            if (code != dim.Code)
            {
                dim.SetGroupCode(code, Host);
            }
        }
        
        public ICollection<SktFaceID> GetExistingFaceIds()
        {
            var existing = new HashSet<SktFaceID>(); 
            foreach (var roof in GetStdRoof2s())
            {
                foreach(SktFaceID id in roof.GetFaceUniqueIDs())
                        existing.Add(id);
            }

            foreach(var wf in GetAllRoofWireFaces())
            {
                existing.Add(wf.FaceID);
            }

            return existing;
        }
        public SktFaceID GetUniqueFaceID(ICollection<SktFaceID> faceIds, ref SktFaceID newId)
        {
            // Counts upward from newId until it finds a free ID, and also writes the result back
            // through ref. This is linear in the run of taken IDs that follows.
            while (faceIds.Contains(newId))
            {
                newId = (SktFaceID)(newId + 1);
            }
            
            return newId;
        }
        /// <summary>
        /// retrieves the default CRGroup for the level (if it exists)
        /// </summary>
        /// <returns></returns>
        public CustomReportGroup GetDefaultReportGroup()
        {
            foreach (CustomReportGroup crGroup in CustomReportGroup.GetAllCustomReportGroups(this))
            {
                if (crGroup.IsDefault)
                    return crGroup;
            }
            
            return null;
        }
        
        public IEnumerable<Room> GetRooms(bool getDerived)
        {
            IEnumerable<Room> rooms = getDerived ? ChildrenOfType<Room>() : ChildrenOfExactType<Room>();
            
            //This is necessary because prior to Build 1900, Rooms are written in arbitrary order, where it's expecting
            //the room indexes to be sorted as a pre-requisite to other functions
            if(getDerived == true && (int)BuildNumber < 1900)
            {
                Rooms sortedRooms = new Rooms(rooms);
                sortedRooms.Sort(ComparePreviousReadOrder);
                return sortedRooms;
            }

            return rooms;
        }

        /// <summary>
        /// Get Staircase
        /// NOTE: ComparePreviousReadOrder sorting is not applied here.
        /// </summary>
        ///<returns></returns> 
        public IEnumerable<Staircase> GetStaircases()
        {
            return ChildrenOfType<Staircase>();
        }

        /// <summary>
        /// cGetRoomsNoSectors...
        /// should this impact report code? I think overall this is a better list to return for reporting?
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Room> GetRoomsNoSectors()
        {
            TypeIDs types = new TypeIDs(TypeID.Room, TypeID.Deck, TypeID.Staircase);

            //This is necessary because prior to Build 1900, Rooms are written in arbitrary order, where it's expecting
            //the room indexes to be sorted as a pre-requisite to other functions
            if ((int)BuildNumber < 1900)
            {
                Rooms sortedRooms = new Rooms(ChildrenOfExactTypes<Room>(types));
                sortedRooms.Sort(ComparePreviousReadOrder);
                return sortedRooms;
            }

            return ChildrenOfExactTypes<Room>(types);
        }

        /// <summary>
        /// cGetDecks...
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Deck> GetDecks()
        {
            return ChildrenOfType<Deck>();
        }
        
        public IEnumerable<Wall> GetWalls(bool getDerived)
        {
            if(getDerived == false)
                return ChildrenOfExactType<Wall>();
            return ChildrenOfType<Wall>();
        }

        public IEnumerable<StaircaseWall> GetStaircaseWalls()
        {
            return ChildrenOfType<StaircaseWall>();
        }

        public IEnumerable<RailingWall> GetRailingWalls()
        {
            return ChildrenOfType<RailingWall>();
        }

        public IEnumerable<RoofWall> GetRoofWalls()
        {
            // Roof walls under roofs are yielded first, then those directly under the level.
            foreach (Roof2 roof2 in ChildrenOfType<Roof2>())
            {
                foreach (RoofWall roofWall in roof2.ChildrenOfExactType<RoofWall>())
                {
                    yield return roofWall;
                }
            }

            foreach (RoofWall roofWall in ChildrenOfExactType<RoofWall>())
            {
                yield return roofWall;
            }
        }

        /// <summary>
        /// This needs to be only walls that are buildable on the level and must begin in
        /// naming order first should be a wall, then fence, then railing wall, finally lastly a staircase wall
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Wall> GetWallsExceptSector()
        {
            var types = new TypeIDs(TypeID.Wall, TypeID.Fence, TypeID.RailingWall, TypeID.StaircaseWall);
            // Only the exact types listed are returned. Their order is the naming order the
            // summary above asks for.
            return ChildrenOfExactTypes<Wall>(types);
        }

        /// <summary>
        /// similar to GetWalls - returns RoofWalls as well
        /// </summary>
        /// <returns></returns>
        public IEnumerable<WallBase> GetAllWallBases()
        {
            foreach (Wall wall in GetWalls(true))
            {
                yield return wall;
            }
            foreach (RoofWall roofWall in GetRoofWalls())
            {
                yield return roofWall;
            }
        }

        /// <summary>
        /// GetAllWallOpenings
        /// </summary>
        /// <returns></returns>
        public IEnumerable<WallOpening> GetAllWallOpenings()
        {
            foreach (WallBase wallBase in GetAllWallBases())
            {
                foreach (WallOpening wallOpening in wallBase.GetWallOpenings())
                {
                    yield return wallOpening;
                }
            }
        }

        public IEnumerable<Fence> GetFences()
        {
            return ChildrenOfType<Fence>();
        }
        
        public IEnumerable<LevelVertex> GetVerts()
        {
            return ChildrenOfType<LevelVertex>();
        }
        
        public IEnumerable<Roof2> GetRoof2s()
        {
            return ChildrenOfType<Roof2>();
        }
        
        public IEnumerable<StdRoof2> GetStdRoof2s()
        {
            return ChildrenOfType<StdRoof2>();
        }

        public IEnumerable<Roof2FP> GetRoofFPs()
        {
            return ChildrenOfType<Roof2FP>();
        }

        /// <summary>
        /// GetSectors
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Sector> GetSectors()
        {
            return ChildrenOfExactType<Sector>();
        }

        public IEnumerable<Sector> GetSectorsForGroup(SktID groupID)
        {
            foreach (Sector sector in ChildrenOfExactType<Sector>())
            {
                // GetGroup is dereferenced with no null check, so every sector must have a group.
                if (sector.GetGroup().ID == groupID)
                    yield return sector;
            }

            yield break;
        }

        public IEnumerable<Sector> GetSectorsAllowMarkReplace()
        {
            foreach (Sector sector in GetSectors())
            {
                if (sector.AllowMarkReplace)
                    yield return sector;
            }
        }

        /// <summary>
        /// GetExteriorSurfaces
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ExteriorSurface> GetExteriorSurfaces()
        {
            return ChildrenOfType<ExteriorSurface>();
        }

        /// <summary>
        /// cGetCustomReportGroups...
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CustomReportGroup> GetCustomReportGroups()
        {
            return ChildrenOfType<CustomReportGroup>();
        }

        public IEnumerable<AnnoRectNew> GetAnnoRectNews()
        {
            return ChildrenOfType<AnnoRectNew>();
        }
        public IEnumerable<Photo> GetPhotos()
        {
            return ChildrenOfType<Photo>();
        }
        
        public IEnumerable<RoofWireFrameGroup> GetRoofWireFrameGroups()
        {
            return ChildrenOfType<RoofWireFrameGroup>();
        }

        public IEnumerable<RefLine> GetRefLines()
        {
            return ChildrenOfType<RefLine>();
        }
        public IEnumerable<Shape> GetShapes()
        {
            return ChildrenOfType<Shape>();
        }
        public IEnumerable<AffectedArea> GetAffectedAreas()
        {
            return ChildrenOfType<AffectedArea>();
        }
        public IEnumerable<AffectedArea> GetFloorAffectedAreas()
        {
            return ChildrenOfType<AffectedArea>().Where(area => area.IsFloorArea);
        }
        public IEnumerable<AffectedArea> GetWallAffectedAreas()
        {
            return ChildrenOfType<AffectedArea>().Where(area => area.IsWallArea);
        }
        public IEnumerable<AffectedArea> GetCeilingAffectedAreas()
        {
            return ChildrenOfType<AffectedArea>().Where(area => area.IsCeilingArea);
        }

        /// <summary>
        /// GetRoofWireFrame
        /// </summary>
        /// <returns></returns>
        public RoofWireFrame GetRoofWireFrame()
        {
            RoofWireFrame pWireFrame = ChildrenOfType<RoofWireFrame>().FirstOrDefault();

            return pWireFrame;
        }

        /// <summary>
        /// GetRoofWireFrame2s
        /// </summary>
        /// <returns></returns>
        public IEnumerable<RoofWireFrame2> GetRoofWireFrame2s()
        {
            foreach(RoofWireFrameGroup c in GetRoofWireFrameGroups())
            {
                foreach(RoofWireFrame2 d in c.ChildrenOfType<RoofWireFrame2>())
                {
                    yield return d;
                }
            }
        }

        public AnnoRectImageInspection GetAnnoRectImageInspection()
        {
            return ChildrenOfType<AnnoRectImageInspection>().FirstOrDefault();
        }
        #endregion

        #region ICanHostShape (Public Methods)
        /// <summary>
        /// This determines if the level is Copy Existing or Aerial (D6512)
        /// </summary>
        public bool CopyExisting
        {
            get { return _copyExisting; }
            set { _copyExisting = value; }
        
        }

        /// <summary>
        /// Is this level still using Third Party Roof?
        /// </summary>
        public bool ThirdPartyRoof
        {
            get { return _thirdPartyRoof; }
            set { _thirdPartyRoof = value; }
        }


        /// <summary>
        /// whether or not we have actually created the Roofs or Exterior Surface for AerialRoof
        /// Levels instead of just the Polygons, which are created in BuildRoomsNew for performance
        /// </summary>
        public bool AerialRoofsCreated
        {
            get { return _aerialRoofsCreated; }
            set { _aerialRoofsCreated = value; }
        }

        /// <summary>
        /// Level came from a Pro Import?
        /// </summary>
        public bool IsPiImported
        {
            get { return _PIImported; }
            set { _PIImported = value; }
        }

        /// <summary>
        /// Level came from a Remodel Import?
        /// </summary>
        public bool IsRiImported
        {
            get { return _RIImported; }
            set { _RIImported = value; }
        }

        /// <summary>
        /// ID of Object when imported
        /// </summary>
        public int ImportID
        {
            get { return _importID; }
            set { _importID = value; }
        }



        /// <summary>
        /// use this for everything related GetWallFramer/WallObjectQty/ReportQty
        /// </summary>
        public IWallFramer WallFramer
        {
            get
            {
                return _pWallFramer;
            }
        }

        /// <summary>
        /// use this for everything wallLining
        /// </summary>
        public IWallLinging WallLiningFramer
        {
            get
            {
                return _pWallLiningFramer;
            }
        }
        public IFloorFramer FloorFramer
        {
            get
            {
                return _pFloorFramer;
            }
        }
        public IStaircaseFramer StaircaseFramer
        {
            get
            {
                return _pStaircaseFramer;
            }
        }
        public IRailingFramer RailingFramer
        {
            get
            {
                return _pRailingFramer;
            }
        }
      
        public IFoundationMason FoundationMason
        {
            get
            {
                return _pFoundationMason;
            }
        }

        /// <summary>
        /// doing this in case we want to support other roof types besides standard attached to the same level
        /// </summary>
        public IStickFramer StickFramer
        {
            get
            {
                return _pStickFramer;
            }
        }

        public IStickFramer StickFramer_RoofWireframe2
        {
            get
            {
                return _pStickFramer_RoofWireframe2;
            }
        }

        public ITrussFramer TrussFramer
        {
            get
            {
                return _pTrussFramer;
            }
        }

        /// <summary>
        /// Get Fence builder
        /// </summary>
        public IFenceFramer FenceFramer
        {
            get
            {
                return _pFenceFramer;
            }
        }

        #endregion

        public IBeamBlockFramer GetBeamBlockFramer()
        {
            return _pFrameBeamBlock;
        }

        public ICavityWallFramer GetCavityWallFramer()
        {
            return _pFrameCavityWall;
        }

        public void AddUnderlayImage(
            SktID newImageID,
            string providerID,
            double skuPerPixelX,
            double skuPerPixelY,
            PointD imagePosSku,
            double imageWidthSku,
            double imageHeightSku,
            bool isAerial) => AddUnderlayImage(newImageID, providerID, skuPerPixelX, skuPerPixelY, imagePosSku, imageWidthSku, imageHeightSku, isAerial, false, null);
        public void AddUnderlayImage(
            SktID newImageID,
            string providerID,
            double skuPerPixelX,
            double skuPerPixelY,
            PointD imagePosSku,
            double imageWidthSku,
            double imageHeightSku,
            bool isAerial,
            bool isIcon,
            List<long> additionalFileIds)
        {
            AnnoRectNew newAnno;
            if(ImageInspectionModeIsOn())
            {
                // Image inspection mode keeps one inspection underlay at a time, so existing ones
                // are removed first.
                RemoveAllImgInspectionUnderlayImages();
                AnnoRectImageInspection rectImgInsp = AddChildObject<AnnoRectImageInspection>(); //The underlay image rectangle above ADD ITSELF AS A POINTER TO THE LEVEL
                _imgInspCurrData.AnnoRect = rectImgInsp as AnnoRectImageInspection;
                newAnno = rectImgInsp;

            }
            else
            {
                newAnno = AddChildObject<AnnoRectNew>(); //The underlay image rectangle above ADD ITSELF AS A POINTER TO THE LEVEL
                // Outside inspection mode, the current inspection rectangle is cleared so it does
                // not point at a stale image.
                _imgInspCurrData.AnnoRect = null;
            }
            newAnno.IsAerial = isAerial;
            newAnno.SetUnderLayImage(newImageID, providerID, skuPerPixelX, skuPerPixelY, imagePosSku, imageWidthSku, imageHeightSku);
            newAnno.UnderLayIsIcon = isIcon;
            newAnno.AdditionalFileIds = additionalFileIds;

            // The level is put into grouping after the underlay is added.
            InsertLevelIntoGrouping();
        }
        /// <summary>
        /// Updates quantities for given level, includes Platform framing.
        /// </summary>
        public override void UpdateGrouping(bool forceRecalcQty)
        {
            base.UpdateGrouping(forceRecalcQty);

            // add the unique groups
            var groups = new HashSet<Group>();
            foreach (Sector sect in GetSectors())
            {
                // Sectors can belong to other groups. Their containing groups are collected in a
                // set, so each is recalculated once.
                groups.Add(sect.GetContainGroup().GetGroup());
            }

            RecalculateQuanitiesPerGroup(Host, groups);
        }

        public static void RecalculateQuanitiesPerGroup(IHost iHost, HashSet<Group> groups)
        {
            // recalculate quantities
            foreach (Group grp in groups)
            {
                // A sector with no containing group yields null, which is skipped.
                if (grp != null)
                {
                    GroupingElement elem = new GroupingElement();
                    grp.InitializeGrpElem(elem);
                    iHost.RecalculateAllQuantities(elem);

                }
            }
        }

        // Exterior Wall Generator

        /// <summary>
        /// GetExteriorWallPolysFromRoofs
        /// The purpose of this function is to project the <see cref="StdRoof2"/> into a flat polygon, then take all the outside edges
        /// of those polygons and offset them based on the type of exterior wall defaults set by the user.  For this path
        /// it is assumed that the <see cref="StdRoof2"/> is being used as the exterior wall
        /// </summary>
        /// <param name="lowestEave"></param>
        /// <returns>Returns flat polygons for exterior walls </returns>
        public Polygons GetExteriorWallPolysFromRoofs(StdRoof2s roofs, out double lowestEave)
        {
            double flValue = FloorElev;
            // Starts at double.MaxValue so the first roof always sets the minimum. With an empty
            // roof list, lowestEave stays double.MaxValue and that value is passed to SetZs on
            // nothing.
            double reallyTall = double.MaxValue;

            Polygons pCombinedPolygon = new Polygons();
             
            foreach (StdRoof2 s in roofs)
            {
                Polygon p = new Polygon();
                s.GetUSPoly(p);
                // A self-intersecting upper-shape polygon would break the XY union, so the roof's
                // footprint polygon is used in its place.
                if (p.SelfIntersect()) //Daylight Faces
                {
                    p = s.GetFPPoly();//Or, first hit attempt to use the FPPoly, which is always exactly the same shape as the USpoly unless nupps is ronud
                }
                pCombinedPolygon.Add(p);
                //make sure flat and no rake
                s.SetDirty();

                // 3. Find the lowest level roof of all the roofs, we need this height to extrude all the roofs footprint up at the end
                double eaveAdjust = s.GetHeightToEave(false, true) + flValue;

                if (eaveAdjust < reallyTall)
                {
                    reallyTall = eaveAdjust;
                }
            }

            lowestEave = reallyTall;
            // Unions in place. The result may hold fewer polygons than the roofs, and all of them
            // are set to the single lowest eave height.
            Polygon.UnionPolysXY(ref pCombinedPolygon); //will actually combine all the roof polygons into one or more clean merged polys that maximize the overall set.
            foreach (Polygon p in pCombinedPolygon)
            {
                // Every footprint is set to the lowest eave of all the roofs, not its own roof's
                // eave.
                p.SetZs(lowestEave);
                // Merges nearly colinear sides before squaring corners. At 254 units per inch, 127
                // is half an inch, so edges that bend by less than that collapse into one side.
                p.CoalesceColinearSidesXYDistanceMethod(true, 127, true); //CW = true, 1/2 incch, Allow Quadrant Moves since its a perfect rectangle
                // Squares the corners of each merged footprint with 2286 as the distance value;
                // the trailing note reads this as nine inches, which fits 254 units per inch, the
                // factor used in GetExteriorWallPolysFromExSurfs.
                SquareCorners(p, 2286); //9 inch override
            }
            return pCombinedPolygon;
        }


        /// <summary>
        /// GetExteriorWallPolysFromExSurfs
        /// gets the external wall polygons from an exterior surface
        /// So, there's a few issues to work around in order to do this properly. First, we need to have a polygon for any given
        /// exterior surface (or grouping of overlapping exterior surface rectangles or faces).  This is further complicated by the
        /// fact that some third-party modelers don't use the floor as the reference plane, so we have to flatten exrerior surfaces
        /// in 2D, and then add that information back to the 3D after it has been generated by use of a line plane intersection.
        /// We start @ 1) get an index for exterior surfaces, which are represented internally as lines 2) Create a flat collection of
        /// matching up lines (all lines have the same z-height, which will be the top (3d) of the wall, and the bottom (2d) of
        /// the wall.  3) Having all the lines, we use the line to create polygons with ordered - ccw points. 4) Use the sketch.net
        /// library to break the polygons into closed representations.  Representing a way to simplify the wall if it's x-shaped
        /// for example. 5) Union all the polygons 6) Move them down in height for the 2D to 3D transformation. 7) Check for expected
        /// intersections using the line plane intersect technique. 8) If there are some missing points in the 2D->3d transformation
        /// collected in # 7 extend all the polygons to have their points intersect for purposes of flattening to a single z-plane.
        /// 9) Break the polygons (by introducing native points along the walls if necessary at this point.)
        /// </summary>
        /// <param name="exSurfs"></param>
        /// <returns></returns>
        public Polygons GetExteriorWallPolysFromExSurfs(List<ExteriorSurface> exSurfs)
        {
            Polygons polys = new Polygons();
            var lines = new List<LineSeg>();

            #region 1)

            //Collection of points - get all the lines in the scene in their native 3D space (they already have a z component to them, flattent his below)
            foreach (ExteriorSurface surf in exSurfs)
            {
                LineSeg lineSeg = surf.Get2DSegment();
                // Flattens the segment to XY first, so surfaces drawn at different heights still
                // meet in the plane when lines are paired.
                lineSeg = lineSeg.ProjectXY();
                // Extends each segment by 0.25 * 254 = 63.5 units, a quarter inch at 254 units per
                // inch, at both ends. Segments that nearly touch then overlap, so
                // CreatePolysFromLines can find their shared corners.
                lineSeg = lineSeg.Extend(0.25 * 254.0, LineSeg.ExtendDirection.Both);
                lines.Add(lineSeg);
                surf.Dirty = true;
            }
            #endregion

            #region 2)
            var map = ExteriorSurface.CreatePolysFromLines(out List<List<int>> polyDataList, lines);
            #endregion

            #region 3)
            foreach (var polyGroup in polyDataList)
            {
                Polygon pPoly = new Polygon();

                foreach (int pt in polyGroup) //Flip bit tack is to not repeat the first point.
                {
                    // Indices missing from the map are skipped, so a group can end up with fewer
                    // points than indices.
                    if (map.TryGetValue(pt, out ExteriorSurface.ExSurfPoint point))
                    {
                        pPoly.AddPoint(point.Point);
                    }
                }
                pPoly.CoalesceColinearSidesXYDistanceMethod(true, 127, true); //CW = true, 1/2 incch, Allow Quadrant Moves since its a perfect rectangle
                // A polygon left with two points or fewer after coalescing has no area and is
                // dropped.
                if (pPoly.Count > 2) polys.Add(pPoly);
            }
            #endregion

            #region 3.5)
            // Overlapping polygons from adjacent or crossing surfaces are merged into outer
            // footprints before the T-intersection pass.
            Polygon.UnionPolysXY(ref polys);
            #endregion

            #region 4)
            //Lower the lines into 2D Space
            //Double checking, no 3D point shold match

            Polygons polysOut = new Polygons();
            // The default wall thickness sets how far projected polygons are adjusted where they
            // meet in T-intersections.
            double  dWallThk = DimDefs.DefaultWallThickness;
            foreach(Polygon p in polys)
            {
                //Check for T-Intersections
                foreach (var poly in p.FixProjectedPolyIntersctsXY(dWallThk, 127))
                {
                    Polygon ipolyGon = new Polygon(poly);
                    SquareCorners(ipolyGon, 2286);  //9 inch override
                    // Only the count of the squared copy is tested. The polygon added is the
                    // squared copy of the one from FixProjectedPolyIntersctsXY.
                    if (ipolyGon.Count >= 3) polysOut.Add(ipolyGon);
                }
            }
            return polysOut;
            #endregion
        }
    }
    #endregion
}
