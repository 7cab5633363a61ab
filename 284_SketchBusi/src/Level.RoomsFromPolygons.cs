/*
 * Builds rooms, walls and staircases on a level from XY polygons and reconciles them with rooms
 * already on the level. InitRoomFromPoly, reached through AddRoomToLevelFromPoly, creates one room
 * with a vertex per polygon point and a wall per side. AddStairsToLevelFromPolys makes a room per
 * polygon with AddVertsAndWalls and turns each into a Staircase with ChangeRoomToStairs,
 * alternating flights and landings. It then merges coincident walls, assigns room sides and hands
 * off to SplitandCombineRooms. That method clears or splits overlapping existing rooms, sets stair
 * wall types and chained heights, and combines everything into one subgroup. A Namespace passed
 * along every step collects codes and names so each new one is made unique against the rest. The
 * remaining members are small queries: counting major objects, testing for a roof and placing roof
 * annotations.
 */
using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
	{
		/// <summary>
		/// Removes sides whose XY length is non-zero but not greater than minEdgeLength by moving
		/// both of their endpoints to where the neighbouring sides meet. For example, with
		/// minEdgeLength 50, a 30-long side is collapsed, while a zero-length side is skipped
		/// because it is already a duplicate point.
		/// </summary>
		private static void SquareCorners(Polygon poly, double minEdgeLength)
		{
			for(int i = 0;i < poly.Count;i++)
			{
				double minLen = poly.GetSideLengthXY(i);
				if(!minLen.EQ0() && minLen.GT(minEdgeLength) == false)
				{
					// The sides after and before side i are taken. Setting points i and oppIndex
					// below shows that these two points are the short side's endpoints.
					int oppIndex = poly.CircIndex(i + 1);
					int adjIndex = poly.CircIndex(i - 1);
					LineSeg lineSimple1 = poly.GetSide(adjIndex);
					LineSeg lineSimple2 = poly.GetSide(oppIndex);
					// The neighbours are extended toward the short side, the following side at
					// End0 and the preceding side at End1, so that they can cross where the short
					// side was.
					lineSimple2 = lineSimple2.ExtendLarge(LineSeg.ExtendDirection.End0);
					lineSimple1 = lineSimple1.ExtendLarge(LineSeg.ExtendDirection.End1);

					PointD isectPt;
                    if(lineSimple2.IntersectsXY(lineSimple1,out _,out _,out isectPt))
					{
						poly.SetPoint(i,isectPt);
						poly.SetPoint(oppIndex,isectPt);
						// Removing the now duplicate points changes Count and shifts indices, so
						// the scan restarts instead of continuing with stale indices.
						poly.RemoveDuplicatePointsXY();
						i = 0;//restart
					}
					else
					{
						// If the extended neighbours do not cross, for example when they are
						// parallel as in a step, the side two positions away is used instead. The
						// longer neighbour decides the direction. If the preceding side is longer,
						// side i+2 is intersected with the preceding side and point i+2 is moved
						// as well. Otherwise side i-2 is intersected with the following side and
						// point i-1 is moved.
						int extendIndex;
						int moveIndex;
						LineSeg adjSide;
						if(lineSimple1.GetLengthXY().GT(lineSimple2.GetLengthXY()))
						{
							extendIndex = poly.CircIndex(i + 2);
							adjSide = poly.GetSide(adjIndex);
							moveIndex = extendIndex;
						}
						else
						{
							extendIndex = poly.CircIndex(i - 2);
							adjSide = poly.GetSide(oppIndex);
							moveIndex = adjIndex;
						}
						lineSimple1 = poly.GetSide(extendIndex);
						// Both lines are extended at both ends so that the intersection test is
						// not limited by the original side lengths.
						adjSide = adjSide.ExtendLarge();
						lineSimple1 = lineSimple1.ExtendLarge();
                        if(adjSide.IntersectsXY(lineSimple1,out _,out _,out isectPt))
						{
							poly.SetPoint(i,isectPt);
							poly.SetPoint(oppIndex,isectPt);
							poly.SetPoint(moveIndex,isectPt);
							poly.RemoveDuplicatePointsXY();
							i = 0;//restart
						}
					}
				}
			}
		}
		/// <summary>
		/// Init Room from polygon
		/// </summary>
		private void InitRoomFromPoly(Polygon poly, Staircase stair, double height, double joistHeight, Namespace ns)
		{
			// The room's interior polygon is the outline as passed in. The wall centre polygon is
			// derived from it further below.
			Room room = AddChildObject<Room>();
			room.InitializeFromUserPrefs(Document,false);
			room.ShowLabel = true;
			room.SetInteriorPolygon(poly);
			room.CeilingHeight = height;
			// The default name is made unique in upper case against ns, then rewritten with a
			// capital first letter and the rest in lower case.
			string name = "Room1".ToUpper();
			ns.Uniquify(ref name);
			name = name.ToLower();
			string cInitChar = name[0].ToString().ToUpper();
			name = name.Remove(0,1);
			name = name.Insert(0,cInitChar);
			// The code is derived from the final name and registered in ns so that later walls and
			// surfaces cannot reuse it.
			string code = GetValidCodeFromName(Host,name,ns);
			ns.Add(code);
			room.Code = code;
			room.Name = name;

			double wThickness = DocPrefs.WallThickness;
			// P1's Z is read before the offset so that SetZs can put every point back at that
			// single elevation afterwards.
			PointD pt0 = poly.P1;
			poly.DeflateXY(wThickness * 0.5);
			poly.SetZs(pt0.Z);
			LevelVerts newVerts = new LevelVerts();
			// One LevelVertex is made per polygon point, so newVerts[k] corresponds to poly[k] in
			// the loops below.
			foreach(PointD pt in poly)
			{
				LevelVertex v = AddChildObject<LevelVertex>();
				v.Point = pt;
				newVerts.Add(v);
			}
			// Walls are created in reverse order, each joining vertex i to vertex i+1 with
			// wrap-around. For Count 4 the walls are (3,0), (2,3), (1,2) and (0,1).
			for(int i = poly.Count - 1;i >= 0;i--)
			{
				// When a staircase is given, the wall is created with the StaircaseWall type. The
				// cast further down depends on this.
				Wall pWall = AddChildObject<Wall>((stair != null) ? TypeID.StaircaseWall : TypeID.Wall);
				pWall.Bearing = true;
				pWall.SetThickness(wThickness,true);
				// The new room is assigned to side 0 of every wall.
				pWall.SetRoomID(0,room.ID);
				InitRoomWall(pWall,newVerts[i],newVerts[poly.CircIndex(i + 1)]);

                // A positive joist height extends the exterior surface downward by that length.
                // Zero or a negative value switches the extension off explicitly.
                if(joistHeight > 0)
                {
                    pWall.ExtendExtSurfaceDown = true;
                    pWall.ExtendExtSurfaceDownLength = joistHeight;
                }
                else
                {
                    pWall.ExtendExtSurfaceDown = false;
                }

				// The wall code is made unique in ns and also becomes the wall's name.
				code = pWall.Code;
				ns.Uniquify(ref code);
				pWall.Code = code;
				pWall.Name = code;
				ns.Add(code);
				room.AddWallID(pWall.ID);
				if(stair != null)
				{
					// Surfaces are updated before GetSide asks which side faces the room, and then
					// both sides are opened for the staircase.
					UpdateSurfaces(true);
					int side = pWall.GetSide(room.ID);
					StaircaseWall stWall = (StaircaseWall)pWall;
					stWall.BelongToRoomUnder = true;
					stWall.MakeSurfaceOpen(stair,side,true);
					stWall.MakeSurfaceOpen(stair,side.Other(),true);
				}

                // Each wall has two surfaces, indices 0 and 1, and each receives its own unique
                // code, which is also used as its name.
                for(int j = 0;j < 2;j++)
                {
                    WallSurface surface = pWall.GetSurface(j);
                    code = surface.Code;
                    ns.Uniquify(ref code);
                    surface.Code = code;
                    surface.Name = code;
                    ns.Add(code);
                }
			}
			// The room is inserted into the grouping only after all of its walls exist and have
			// been registered with it.
			InsertGroupingElement(room);
		}
		/// <summary>
		/// External example using InitRoomFromPoly
		/// </summary>
		public void AddRoomToLevelFromPoly(Polygon poly, Namespace ns, double height, double joistHeight)
		{
			// Passing a null staircase creates plain walls and skips the surface opening.
			InitRoomFromPoly(poly,null,height,joistHeight,ns);
		}

		private void InitRoomWall(Wall pWall, LevelVertex pVert0, LevelVertex pVert1)
		{
			// The wall is registered with both vertices and the vertices with the wall, so either
			// side can find the other.
			pVert0.AddWallID(pWall.ID);
			pVert1.AddWallID(pWall.ID);
			pWall.SetVertexIDs(pVert0.ID,pVert1.ID);
			pWall.SetEnd(pVert0.ID,pVert0.Point);
			pWall.SetEnd(pVert1.ID,pVert1.Point);
			pWall.InitializeFromUserPrefs(Document,false);

			// The centre polygon is first flattened to pVert0's Z. Then points 2 and 3 are raised
			// by DimDefs.DefaultCeilingHeight to give the wall its top edge.
			GeomD poly3d = pWall.CenterPoly;
			poly3d.SetZs(pVert0.Z);
			poly3d.AddZToPoint(2,DimDefs.DefaultCeilingHeight);
			poly3d.AddZToPoint(3,DimDefs.DefaultCeilingHeight);
			pWall.SetTempDisplay(false);
		}

		private bool IsTShapeStaircase(Polygons polys, PointD startPt)
		{
			// Returns true only when the start point lies on the origin in XY and exactly four
			// polygons are given.
			return startPt.IsEqualByDistanceXY(PointD.Origin) && polys.Count == 4;
		}

		/// <summary>
		/// External example using AddStairsToLevelFromPolys
		/// </summary>
		public bool AddStairsToLevelFromPolys(Polygons polys, View view,
			PointD startPt, double riserHeight, bool stairsFirst, out Rooms addedRooms, string defaultName)
		{
			// With no polygons nothing is built. addedRooms is null and the result is still true.
			if(polys.Count == 0)
			{
				addedRooms = null;
				return true;
			}
            Document doc = Document;
            // The same Namespace receives both existing names and existing codes, so new names and
            // codes are made unique against both.
            Namespace codes = new Namespace();
            GetDimensionedNamesAndCodes(codes,codes);

			SktIDs idsMergePossible = new SktIDs();//Set of walls for merging.

			addedRooms = new Rooms();
			int iPass = 0;
            // Each polygon alternates between flight and landing. stairsFirst decides whether the
            // first polygon is a flight.
            bool isLanding = !stairsFirst;
			foreach(Polygon poly in polys)
			{
				// Polygons that are not clockwise are reversed and their start point is shifted,
				// so that later steps such as GetSideVector(0) see a consistent winding.
				if(!poly.IsCWXY())
				{
					poly.Reverse();
					poly.ShiftStartTo(2);
				}
				Room room = AddChildObject<Room>();
				room.InitializeFromUserPrefs(doc,false);
				room.ShowLabel = true;
				// An empty defaultName falls back to "Stairs". Both the name and the derived code
				// are added to codes.
				string name = defaultName.Length > 0 ? defaultName : "Stairs";
				codes.Uniquify(ref name);
				string code = GetValidCodeFromName(Host,name,codes);
				room.Code = code;
				room.Name = name;
				codes.Add(code);
				codes.Add(name);
				AddVertsAndWalls(poly,room,codes);

				// The direction of side 0, rotated by minus 90 degrees, becomes the orientation
				// handed to ChangeRoomToStairs.
				PointD onePoint = poly.GetSideVector(0);
				onePoint = onePoint.RotateXYMinus90();

				// For a T-shaped staircase the fourth polygon (iPass 3) is forced to be a flight.
				// With stairsFirst true the passes run flight, landing, flight, flight. With
				// stairsFirst false they run landing, flight, landing, flight.
				isLanding &= !(IsTShapeStaircase(polys,startPt) && iPass == 3);//HACK
                // ChangeRoomToStairs returns a new Staircase object that keeps the room's ID, so
                // the local variable must be replaced.
                room = ChangeRoomToStairs(onePoint,room,riserHeight,isLanding);
                if(isLanding)
                {
                    // Landings are marked by RiserCount 0. Later code relies on this to tell
                    // landings from flights.
                    Staircase s = room as Staircase;
                    if(s != null)
                    {
                        s.RiserCount = 0;
                        s.StaircaseConstruction = StaircaseFramingConstructionType.Framed;
                    }
                }
                isLanding = !isLanding;

                iPass++;
				addedRooms.Add(room);
			}
			// All walls of all new rooms are collected as candidates for merging with coincident
			// walls.
			foreach(Room addRoom in addedRooms)
			{
				SktIDs newSktIDs = new SktIDs();
				addRoom.GetWallIDs(newSktIDs);
				idsMergePossible.AddRange(newSktIDs);
			}
			SktID candContainerID = ID;
			// This is a worklist loop. The head wall is tested against the level. On a successful
			// merge, deleted walls leave the list and walls produced by the merge are appended.
			// The head is then removed, so every pass shrinks the list by at least one entry.
			while(idsMergePossible.Count > 0)
			{
				Wall pWall = GetByID<Wall>(idsMergePossible[0]);
				if(pWall != null)
				{
					MergeInfo info = new MergeInfo{candContainerID = candContainerID,modWall = pWall};
					WallMergeCandidateProcessor prCand = new WallMergeCandidateProcessor(info,idsMergePossible, true);
					ResultCodes ret = prCand.Process(this);
					if(ret == ResultCodes.RC_OK)
					{
						SktIDs idsDel = new SktIDs();
						SktIDs idsMerge = new SktIDs();
						WallMergeProcessor prMerge = new WallMergeProcessor(info,idsDel,idsMerge);
						prMerge.Process(doc);
						for(int i = 0;i < idsDel.Count;i++)
							idsMergePossible.RemoveID(idsDel[i]);
						idsMergePossible.AddRange(idsMerge);
					}
				}
				idsMergePossible.RemovePos(0);
			}
			// A second pass over the walls that remain after merging checks each wall once against
			// the level found by candContainerID, without a worklist. Walls deleted in between are
			// skipped.
			idsMergePossible.Clear();
			foreach(Room room in addedRooms)
			{
				SktIDs wallIDs = new SktIDs();
				room.GetWallIDs(wallIDs);
				idsMergePossible.AddRange(wallIDs);
			}
			for(int i = 0;i < idsMergePossible.Count;i++)
			{
				Wall pWall = GetByID<Wall>(idsMergePossible[i]);
				if(pWall == null)
					continue;
				MergeInfo info = new MergeInfo{candContainerID = candContainerID,modWall = pWall};
				WallMergeCandidateProcessor prCand = new WallMergeCandidateProcessor(info,null, true);

				Level tempLevel = doc.GetByID<Level>(candContainerID);
				if(prCand.Process(tempLevel) == ResultCodes.RC_OK)
				{
					WallMergeProcessor prMerge = new WallMergeProcessor(info,null,null);
					prMerge.Process(doc);
				}
			}
			//now set the room sidedness
			for(int i = 0;i < addedRooms.Count;i++)
			{
				Room room = addedRooms[i];
				// polys[i] belongs to addedRooms[i] because both were filled in the same loop
				// order. The room's centre decides which side of each wall faces it.
				PointD centerPt = polys[i].GetCenterPoint();
				foreach(Wall pWall in room.GetWalls())
				{
					// If the centre is counter-clockwise of the wall's centre line, the room goes
					// on side 1. Otherwise it goes on side 0. Any copy of the room on the opposite
					// side is then cleared.
					int side = pWall.GetCenterLine().CCW(centerPt) ? 1 : 0;
					pWall.SetRoomID(side,room.ID);
					//Cleanup bad side.
					if(pWall.GetRoomID(side.Other()) == room.ID)
						pWall.SetRoomID(side.Other(),SktID.None);
				}
			}
			FixWalls();
            // polys is passed on and changed there, so its order is no longer used after this
            // point.
            SplitandCombineRooms(polys,addedRooms,codes,view,startPt,riserHeight);
			return true;
		}
		/// <summary>
		/// This is so overlapping rooms can be split.
		/// All added rooms get the same code so they can be combined later when it sets the precise attributes.
		/// </summary>
		private void SplitandCombineRooms(Polygons polys, Rooms addedRooms,
            Namespace ns, View view, PointD startPt, double riserHeight)
        {
            Document doc = Document;
            DocumentPreferences docPrefs = DocPrefs;

            // The total area of the input polygons is summed before the list is merged. The copies
            // in unionPolys keep the unmerged shapes.
            double area = 0;
            polys.ForEach(delegate(Polygon tempPoly){area += tempPoly.AreaXY();});
			Polygons unionPolys = new Polygons(polys.Count);
			foreach(Polygon tempPoly in polys) unionPolys.Add(new Polygon(tempPoly));
			//Get rid of abundant area matches
			for(int i = 0;i < polys.Count - 1;i++)
			{
				Polygon unionPoly = new Polygon();
				if(polys[i].UnionXY(polys[i + 1],unionPoly))
				{
					polys[i + 1].Set(unionPoly);
					polys.RemoveAt(i);
					i--;
				}
			}

            Room roomAttached = null;
            SktID roomAttachedID = SktID.None;
            Rooms addedExtraRooms = new Rooms();
            if(polys.Count > 0)
            {
                Polygon poly1 = polys[0];
                Polygons unionPolys1 = new Polygons();
                Polygons interPolys = new Polygons();
                Polygons minusPolys = new Polygons();
                // singlePoly is true only when the first merged polygon is larger than the sum of
                // all input areas.
                bool singlePoly = area < poly1.AreaXY();
                foreach(Room existingRoom in GetRooms(true))
                {
                    if(addedRooms.Contains(existingRoom))
                        continue;
                    unionPolys1.Clear();
                    interPolys.Clear();
                    minusPolys.Clear();
                    // The first point of the existing room's interior polygon stands for that room
                    // in the containment tests below.
                    PointD ptC2 = existingRoom.InteriorPolygon.P0;
                    PolygonIntersect.PolyIntFlag flag;
                    bool intersects = existingRoom.InteriorPolygon.IntersectXY(poly1,interPolys,minusPolys,unionPolys1,out flag,0.001);//0.001 may not work
                    // An existing room that the new outline cuts into several pieces becomes
                    // roomAttached and is queued for deletion. If several rooms qualify, the last
                    // one wins. A single intersection piece only records that room's ID as the
                    // combine target.
                    if(intersects && interPolys.Count > 1)
                    {
                        roomAttached = existingRoom;
                        addedExtraRooms.Add(existingRoom);
                    }
                    else if(intersects && interPolys.Count == 1)
                    {
                        roomAttachedID = existingRoom.ID;
                    }
                    else if(!singlePoly && interPolys.Count == 0 && poly1.IsPtInside(ptC2,true))
                    {
                        addedExtraRooms.Add(existingRoom);
                    }
                    else if(singlePoly && interPolys.Count == 0
                        && !PredicateHelper.TrueForAllSketch(unionPolys,delegate(Polygon tempPoly)
                            {
                                return !tempPoly.IsPtInside(ptC2,true);
                            }))
                    {
                        addedExtraRooms.Add(existingRoom);
                    }
                }
            }
            Rooms newRooms = new Rooms();
            SktIDs ids = new SktIDs();
            //If the existing room is CompleteOverlapping
            if(roomAttached != null)
            {
                roomAttached.Dirty = true;
                ids = roomAttached.GetSubGroupIDs();
                Polygon poly1 = roomAttached.InteriorPolygon;

                foreach(Room addRoom in addedRooms)
                {
                    foreach(Wall addWall in addRoom.GetWalls())
                    {
                        // Raw surfaces are initialised so that GetSurfaceLine has current
                        // geometry. Wall sides with no room whose surface midpoint lies inside the
                        // attached room are given to that room.
                        addWall.InitRawSurfaces(false);//HACK this is a poor solution.
                        for(int i = 0;i < 2;i++)
                        {
                            PointD pt1 = addWall.GetSurfaceLine(i).GetMidPoint();
                            if(!addWall.GetRoomID(i).IsValid() && poly1.IsPtInside(pt1,true))
                            {
                                addWall.SetRoomID(i,roomAttached.ID);
                            }
                        }
                    }
                }

                // The attached room's name and code are released so that its clones can take
                // unique variants of them.
                ns.Remove(roomAttached.Name);
                ns.Remove(roomAttached.Code);
                foreach(Room delRoom in addedRooms)
                {
                    foreach(Wall delWall in delRoom.GetWalls())
                    {
                        // For every wall shared between a new room and the attached room, a clone
                        // of the attached room with new IDs is made. It owns only that wall and
                        // takes the wall's side opposite the new room.
                        if((delWall.Room0 == delRoom.ID && delWall.Room1 == roomAttached.ID)
                            || (delWall.Room1 == delRoom.ID && delWall.Room0 == roomAttached.ID))
                        {
                            Room newRoom = roomAttached.CloneWithNewIDs<Room>(null);
                            newRoom.ClearWallIDs();
                            newRoom.AddWallID(delWall.ID);
                            delWall.SetRoomID(delWall.GetOtherSide(delRoom.ID),newRoom.ID);
                            newRoom.MoveUnder(this);
                            string nCode = newRoom.Code;
                            string nName = newRoom.Name;
                            ns.Uniquify(ref nCode);
                            ns.Uniquify(ref nName);
                            newRoom.Code = nCode;
                            newRoom.Name = nName;
                            ns.Add(nCode);
                            ns.Add(nName);
                            newRoom.OrderWalls();
                            newRoom.Dirty = true;
                            newRooms.Add(newRoom);
                        }
                    }
                }

            }

            foreach(Room delRoom in addedExtraRooms)
            {
                // Queued existing rooms are deleted through the copy primitive. The returned error
                // value is not checked.
                ICopyPrim prTemp = AlgorithmFactory.NewCopyPrim(delRoom);
                UInt32 error = 0;
                prTemp.Delete(ref error);
            }
            UpdateSurfaces(true,true);
            CoalesceWalls();

            double zeroHeight = 0;
            // A selection at startPt looks for a staircase wall. If a neighbouring staircase that
            // was not added here is found and startPt is not the origin, the new stairs start at
            // that staircase's floor height plus tread base plus total rise. For example, 0 + 0 +
            // 2800 gives 2800.
            DisplayParams dp = new DisplayParams(0,view,new DummyRenderEngine());
            Sel selStair = new Sel(doc,dp);
            TypeIDs ids1 = new TypeIDs(TypeID.StaircaseWall);
            UnProjectData unprojInput = new UnProjectData(false,startPt);
            selStair.Select(dp,unprojInput,ids1);
            Base findStair = selStair.GetFirstCandidate();
            if(findStair != null && findStair.IsA(TypeID.StaircaseWall))
            {
                for(int i = 0;i < 2;i++)
                {
                    Room nextRoom = ((Wall)findStair).GetRoom(i);
                    if(nextRoom != null && nextRoom.IsA(TypeID.Staircase) && !addedRooms.Contains(nextRoom))
                    {
                        if(!startPt.IsEqualByDistanceXY(PointD.Origin))
                        {
                            zeroHeight = nextRoom.FloorHeight
                                + ((Staircase)nextRoom).TreadBaseHeight
                                + ((Staircase)nextRoom).TotalRise;
                            break;
                        }
                    }
                }
            }

            for(int i = 0;i < addedRooms.Count;i++)//now assign default behavior of all stair walls
            {
                Staircase st = (Staircase)addedRooms[i];
                // A landing is recognised by RiserCount 0, as set when the stairs were created.
                bool isLanding = (st.RiserCount == 0);
                PointD stairOrient = st.GetOrientation();

                foreach(Wall w in st.GetWalls())
                {
                    if(!isLanding) // determine if this is a side wall
                    {
                        int sideInsideStair = w.GetSide(st.ID);
                        PointD wallOrientation = w.GetSurfacePolyNoCopy(sideInsideStair).GetSurfaceNormal();
                        // On flights, walls whose inside surface normal is parallel or opposite to
                        // the stair orientation run across the stair. All other walls are side
                        // walls and get railings.
                        if(wallOrientation.IsEqualOrOpposite(stairOrient)) // this is a "vertical" wall perpendicular to stair
                        {
                            bool addWard = false;
                            if(wallOrientation != stairOrient)
                            {
                                //this is a "backward" vertical wall, need to check if wall is coextensive with backward room wall
                                Room bwdRoom = null;
                                // The loop stops at the first adjacent room that is not this
                                // staircase. If none is found, bwdRoom holds room 1, which may be
                                // this staircase itself, so it is reset to null.
                                for(int j = 0;j < 2;j++)
                                {
                                    bwdRoom = w.GetRoom(j);
                                    if(bwdRoom != null && bwdRoom.ID != st.ID)
                                        break;
                                }
                                if(bwdRoom != null && bwdRoom.ID == st.ID)
                                    bwdRoom = null;
                                if(bwdRoom != null && !bwdRoom.IsA(TypeID.Staircase))
                                {
                                    //extend center line so that being equal to room walls can have
                                    //error tolerance for just being close, but not exactly the same
                                    LineSeg wallSegment = w.GetCenterLine();
                                    wallSegment = wallSegment.ExtendLarge();

                                    foreach(Wall rw in bwdRoom.GetWalls())
                                    {
                                        LineSeg rWallSeg = rw.GetCenterLine();
                                        if(wallSegment.IsSegOnSegXY(rWallSeg))
                                        {
                                            addWard = true;
                                            break;
                                        }
                                    }
                                }
                                else if(bwdRoom == null) //if there's no backward wall at all, add one
                                {
                                    addWard = true;

                                    //if there are three stairs,
                                    //check to see if backward stairs and forward stairs are collinear
                                    //and don't allow ward on that linear wall
                                    if(addedRooms.Count == 3)
                                    {
                                        IEnumerable<Wall> bwdStairWalls = addedRooms[0].GetWalls();
                                        IEnumerable<Wall> fwdStairWalls = addedRooms[2].GetWalls();
                                        foreach(Wall curBwdWall in bwdStairWalls)
                                        {
                                            foreach(Wall curFwdWall in fwdStairWalls)
                                            {
                                                if(!curBwdWall.GetCenterLine().IsSegOnSegXY(curFwdWall.GetCenterLine(),1e-06)
                                                    || !curBwdWall.GetCenterLine().IsCollinearXY(curFwdWall.GetCenterLine()))
                                                    continue;

                                                addWard = false;
                                                break;
                                            }
                                            if(!addWard)
                                                break;
                                        }
                                    }
                                }
                            }
                            // A backward cross wall that keeps its ward becomes
                            // MISSING_ABOVE_STAIRS. Every other cross wall becomes MISSING with
                            // zero thickness, and hand rails are turned off for all cross walls.
                            if(addWard) // only allow wards on "side walls" (not on landings)
                            {
                                w.WallType = StaircaseWallType.MISSING_ABOVE_STAIRS;
                            }
                            else // remove any hand rails and ward
                            {
                                w.WallType = StaircaseWallType.MISSING;
                                w.SetThickness(0,true);
                            }
                            w.SetHandRails(false);
                        }
                        else    // this is a "side wall"
                        {
                            w.TurnOnRailingForStaircaseSides();
                            w.WallType = (StaircaseWallType)docPrefs.StairDefaultWallType;
                        }
                    }
                    else if(w.Thickness > 0) // this is a landing wall section, no rails but preserve wards
                    {
                        foreach(WallSurface ws in w.GetWallSurfaces())
                        {
                            Room r = ws.GetRoom();
                            if(r == null || !r.IsA(TypeID.Staircase)
                                || (r.IsA(TypeID.Staircase) && ((Staircase)r).RiserCount == 0))
                                ws.HasRail = false;
                        }
                        w.WallType = (StaircaseWallType)docPrefs.StairDefaultWallType;
                    }

                    if(w.IsA(TypeID.StaircaseWall))
                    {
                        // Construction defaults are applied to every staircase wall after its type
                        // and rails are set.
                        IStaircaseConstrOpts constrOpts = Host.GetStaircaseConstructionDefaults();
                        ((StaircaseWall)w).InitializeSCWFromOpts(constrOpts);
                    }
                    w.Dirty = true;
                }
            }

            UpdateSurfaces(true,false);

            // The split clones are inserted and collected first. The new stairs follow, so ids2[0]
            // is a clone whenever clones exist.
            SktIDs ids2 = new SktIDs();
            foreach(Room room in newRooms)
            {
                ids2.AppendUnique(room.ID);
                InsertGroupingElement(room);
            }

            // Tread base heights are chained from zeroHeight. Each flight gets default dimensions
            // and a total rise of RiserCount times riserHeight, for example 14 × 180 = 2520. Each
            // staircase then starts where the previous one's total rise ended.
            double curHeight = zeroHeight;
            foreach(Room room in addedRooms)
            {
                ids2.AppendUnique(room.ID);
                InsertGroupingElement(room);
                Staircase st = (Staircase)room;
                if(st.RiserCount > 0)
                {
                    st.SetDefaultStairDimensions();
                    st.TotalRise = st.RiserCount * riserHeight;
                }
                st.SetTreadBaseHeightDontAdjust(curHeight);
                st.UpdateShape();
                st.SetWallsDirty();
                curHeight += st.TotalRise;
            }
            
            //set last non-zero riser height to top ceiling height
            if(docPrefs.StairDefaultCeilingType == 0)
            {
                Staircase lastStairs = addedRooms[addedRooms.Count - 1] as Staircase;
                if(lastStairs != null)
                {
                    double finalCeilingHeight = lastStairs.TreadBaseHeight + lastStairs.CeilingHeight;
                    for(int i = 0; i < addedRooms.Count - 1; ++i)
                    {
                        Staircase st = addedRooms[i] as Staircase; // staircases for a T, doesn't have to adjust the lip
                        if (st != null)
                        {
                            st.CeilingHeight = finalCeilingHeight - st.TreadBaseHeight;
                        }
                    }
                }
            }

            // The attached room's subgroup IDs join the list. The combine target is the recorded
            // intersecting room if there is one, otherwise the first collected ID.
            ids2.AppendSetUnique(ids);
            SktID combineWhichID = roomAttachedID.IsValid() ? roomAttachedID : ids2[0];
            Room seed = GetByID<Room>(combineWhichID);
            // A target that is already a subgroup member is replaced by its group and stays in the
            // list. Otherwise the target is removed from the list so that it is not combined into
            // itself.
            if(seed.IsSubGroup())
                combineWhichID = seed.GetGroup().ID;
            else
                ids2.RemoveID(combineWhichID);

            if(ids2.Count > 0)
            {
                // Staircases other than the target take their label visibility from the stair
                // preference before everything is combined into one subgroup.
                bool mLabel = docPrefs.StairShowLabel;
                foreach(SktID id in ids2)
                {
                    if(combineWhichID != id)
                    {
                        Room r = this.GetByID<Room>(id);
                        if(r.IsA(TypeID.Staircase))
                            r.ShowLabel = mLabel;
                    }
                }
                SubGroup combiner = new SubGroup(this);
                combiner.Combine(ids2,combineWhichID, 0);
            }
            FixWalls(null,true);
            UpdateSurfaces(true,false);
        }

		public Room ChangeRoomToStairs(PointD orientation, Room newRoom, double riserHeight, bool isLanding)
        {
            newRoom.GroupType = SktGroupingType.Staircase;
			// The Staircase clone keeps the room's ID, so walls that reference the room through
			// that ID still point at it after the original is deleted.
			Staircase stair = newRoom.CloneKeepIDs<Staircase>(TypeID.Staircase);
            CeilingTypeID ceilingType = (CeilingTypeID) DocPrefs.StairDefaultCeilingType;

            // A landing never gets a sloped ceiling. In that case it gets no ceiling at all.
            if(ceilingType == CeilingTypeID.SLOPED_CEILING && isLanding)
                stair.CeilingType = CeilingTypeID.None;
            else
                stair.CeilingType = ceilingType;

			DeleteByID(newRoom.ID);
			stair.MoveUnder(this);
			stair.SetOrientation(orientation,false,0,isLanding);

            // A custom stair ceiling uses the default ceiling height for both heights. Otherwise
            // the ceiling is 12192 plus the total rise, for example 14 risers at 180 gives 2520
            // and a ceiling of 14712.
            if(ceilingType == CeilingTypeID.STAIR_CUSTOM)
            {
                stair.TopCeilingHeight = stair.CeilingHeight = DimDefs.DefaultCeilingHeight;
            }
            else
            {
                double totalRise = stair.RiserCount * riserHeight;
                stair.TotalRise = totalRise;
                stair.CeilingHeight = 12192d + totalRise;
            }

            IStaircaseConstrOpts cOpts = Host.GetStaircaseConstructionDefaults();
            stair.InitializeFromOpts(cOpts);

			SktIDs wIDs = new SktIDs();
			stair.GetWallIDs(wIDs);
			// Each wall is replaced by a StaircaseWall clone with the same ID, then given defaults
			// based on its position on the stair.
			foreach(SktID id in wIDs)
			{
				Wall wall = GetByID<Wall>(id);
				if(wall == null)
					continue;
                StaircaseWall stWall = wall.CloneKeepIDs<StaircaseWall>(TypeID.StaircaseWall);
				DeleteByID(wall.ID);
				stWall.MoveUnder(this);
                stWall.SetDefaultsByWallPos(stair,cOpts);
				stWall.Dirty = true;
			}
			return stair;
		}
		/// <summary>
		/// Fills the level with the walls of the poly.
		/// </summary>
		private void AddVertsAndWalls(Polygon poly, Room newRoom,Namespace codes)
		{
			// Vertices are placed at the level's floor elevation regardless of the polygon's Z
			// values.
			double wThickness = DocPrefs.WallThickness;
			double floorElev = FloorElev;
			ObjectsContainer cont = Manager.CreateTempContainer();
			LevelVerts newVerts = new LevelVerts();
			foreach(PointD onePoint in poly)
			{
				LevelVertex newVert = AddChildObject<LevelVertex>();
				newVerts.Add(newVert);
				newVert.Point = onePoint.SetZ(floorElev);
			}
			for(int i = 0;i < newVerts.Count;i++)
			{
				// Walls are built in a temporary container and moved under the level only once
				// their ends, heights and codes are set. Each wall joins vertex i to vertex i+1
				// with wrap-around.
				Wall newWall = cont.CreateObject<Wall>();
				newWall.SetThickness(wThickness,true);
				newWall.SetRoomID(0,newRoom.ID);
				newWall.InitializeFromUserPrefs(Document,false);
				newWall.SetTempDisplay(false);
				LevelVertex vert0 = newVerts[i];
				LevelVertex vert1 = newVerts[(i + 1) % newVerts.Count];
				vert0.AddWallID(newWall.ID);
				vert1.AddWallID(newWall.ID);
				newWall.SetVertexIDs(vert0.ID,vert1.ID);
				newWall.SetEnd(vert0.ID,vert0.Point);
				newWall.SetEnd(vert1.ID,vert1.Point);
				// The centre polygon is flattened to the floor elevation, and points 2 and 3 are
				// raised by the default ceiling height to form the wall's top edge.
				GeomD poly3d = newWall.CenterPoly;
				poly3d.SetZs(floorElev);
				poly3d.AddVectToPoint(2,new PointD(0,0,DimDefs.DefaultCeilingHeight));
				poly3d.AddVectToPoint(3,new PointD(0,0,DimDefs.DefaultCeilingHeight));
				// Codes for the wall and for both of its surfaces are made unique in the shared
				// namespace. Names are left as created.
				string code = newWall.Code;
				codes.Uniquify(ref code);
				newWall.Code = code;
				codes.Add(code);
				for(int j = 0;j < 2;j++)
				{
					WallSurface newWS = newWall.GetSurface(j);
					code = newWS.Code;
					codes.Uniquify(ref code);
					newWS.Code = code;
					codes.Add(code);
				}
				newRoom.AddWallID(newWall.ID);
				newWall.MoveUnder(this);
			}
			// Raw surfaces are built first. Then each vertex touched by the room's walls is
			// updated once, because the IDs are collected without duplicates, so that wall
			// surfaces meet correctly at the corners.
			SktIDs moddedWallIds = new SktIDs();
			WallBases stWalls = new WallBases(newRoom.GetWalls());
			foreach(WallBase stWall in stWalls)
			{
				stWall.InitRawSurfaces();
				moddedWallIds.AppendUnique(stWall.V0);
				moddedWallIds.AppendUnique(stWall.V1);
			}
			foreach(SktID vtxId in moddedWallIds)
			{
				UpdateWallSurfaces updater = new UpdateWallSurfaces(vtxId,stWalls);
				updater.UpdateSurfaces();
			}
		}


		/// <summary>
		/// Computes number of major objects.
		/// </summary>
		public int GetNumMajorObject(int stopCountingAt)
		{
			// Any multi-line label makes the result int.MaxValue, whatever the other children are.
			foreach(Lbl pLbl in ChildrenOfType<Lbl>())
			{
				if(pLbl.IsMultiLine)
					return int.MaxValue;
			}
			// Rooms and StdRoof2 children are counted, and counting stops early. With
			// stopCountingAt 2 and five rooms, the result is 3.
			int numObj = 0;
			TypeIDs majorObjTypes = new TypeIDs(TypeID.Room,TypeID.StdRoof2);
			foreach(Base tmpObj in ChildrenOfTypes<Base>(majorObjTypes))
			{
				numObj++;
				if(numObj > stopCountingAt)
					return numObj;
			}
			return numObj;
		}
		/// <summary>
		/// Checks if it has a roof
		/// </summary>
		public bool HasRoof()
		{
			// Returns true if any child is a standard roof, a roof wireframe or a roof wireframe
			// group.
			TypeIDs roofIDs = new TypeIDs(TypeID.StdRoof2,TypeID.RoofWireFrame2,TypeID.RoofWireFrameGroup);
			return GetFirstChildOfTypes<Base>(roofIDs) != null;
		}
        /// <summary>
        /// Compute a position for roof annotations.
        /// </summary>
        public PointD GetRoofAnnotationPosition()
        {
            // The position is taken from the Hi corner of the level's bounding cube, or from the
            // origin when the cube is empty. It is shifted by 9144 in X with Z set to zero. For
            // example, Hi (1000, 2000, 3000) gives (10144, 2000, 0).
            BoundingCube bc = GetBoundingCube();
            PointD hi = bc.Hi;
            if(bc.IsEmpty())
                hi = PointD.Origin;
            return new PointD(hi.X + 9144d,hi.Y,0);
        }
    }
}
