using Sketch.Sys;
using Sketch.Utils;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
	public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
	{
		#region Public Interface

		public override bool ConvertClientData()
		{
			// The base conversion must succeed first; on failure this floor is left unconverted
			// and the failure is passed up.
			if (!base.ConvertClientData())
				return false;

			ConvertRoofs();

			//All documents with this version or below had an issue with custom roof labels.
			if (Document.ConvertedVersion < 111)
				ConvertRoofLabels();

			// Walls are converted after the roofs and roof labels; the version 122 code fix below
			// works on the converted children.
			ConvertWalls();
			// Floors saved before version 122 get unique codes, and complete truncated cone roofs
			// get unique face names.
			if (Document.ConvertedVersion < 122)
			{
				UniquifyCodes(true);
				foreach (var roof in this.ChildrenOfType<StdRoof2>())
				{
					if (roof.RoofType == RoofType.CompleteTruncatedConeCone)
					{
						roof.GiveFacesUniqueNames(false, null);
					}
				}
			}
            // Floors saved before version 125 kept one underlay image in deprecated fields. It is
            // re-added through AddUnderlayImage only when the host can still find the imported
            // image.
            if (Document.ConvertedVersion < 125 && _underlayImgIDDepr.IsValid())
            {
                // The raster is only used as proof that the image exists; AddUnderlayImage is
                // given the image ID, not the raster.
                if (Host.GetImportedUnderlayImage((long)_underlayImgIDDepr, out var imgRaster))
                {
                    // The single stored scale is passed for both axes, so the converted underlay
                    // keeps square pixels.
                    AddUnderlayImage(_underlayImgIDDepr, null, _underlayImgSkuPerPixelDepr, _underlayImgSkuPerPixelDepr, _underlayImgPosDepr, 0, 0, false);
                }
                // The deprecated fields are cleared even when the image was not found, so a later
                // conversion never tries this again.
                _underlayImgIDDepr = 0;
                _underlayImgSkuPerPixelDepr = 0;
            }

            return true;
		}

		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Wall", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.StaircaseWall", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.RailingWall", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Sector", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.SectorWall", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.RefLine", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.RefPoint", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.LevelVertex", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Room", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Staircase", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.Photo", SchemaNameOverride = "SKETCHPHOTOPOV", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.AnnoArrow", SchemaNameOverride = "SKETCHARROW", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.StdRoof2", SchemaNameOverride = "SKETCHROOF", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.Item", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Deck", IsContainedChoice = true, Recurrance = Utils.SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.AnnoLineNew", SchemaNameOverride = "SKETCHANNOTATIONLINE", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.AnnoEllipse", SchemaNameOverride = "SKETCHANNOTATIONELLIPSE", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.AnnoRectNew", SchemaNameOverride = "SKETCHANNOTATIONRECT", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
		public override void Write(OutStream stream)
		{
			base.Write(stream);

			stream.WriteField(SketchTag.ATTR_SKT_FN_LEV_NUM, _levNum, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_ELEV, _floorElev, true);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_COPY_EXISTING, _copyExisting, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_AERIAL_ROOFS_CREATED, _aerialRoofsCreated, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_PI_IMPORTED, _PIImported, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_RI_IMPORTED, _RIImported, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_IMPORT_ID, _importID, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_EXTERIOR_LEVEL, _isExteriorLevel, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_HIDE_LEVEL_MEASUREMENTS, _hideLevelMeasurements, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_GROUP_MODE, _isWireFaceGroupMode, false);
            _imgInspCurrData.Write(stream);
        }

		public override bool IncludeInFIFWrite()
		{
			return true;
		}

		public Dictionary<SktID, BoundingCube>GetWallsBoundingCubes(bool forValidation)
		{
			var boundingCubes = new Dictionary<SktID, BoundingCube>();
			if (forValidation)
			{
                //Need to not include sectors for validation.
                var wallBaseList = this.ChildrenOfType<WallBase>().Where(w => !w.IsA(TypeID.SectorWall) || string.IsNullOrEmpty(((SectorWall)w).GetSector()?.PIElementType));
                GetBoundingCubes(wallBaseList, boundingCubes);
			}
			else
			{
                GetBoundingCubes(this.ChildrenOfType<WallBase>(), boundingCubes);
			}
			return boundingCubes;
        }

		//Creates a master list of the vertices of the affected walls, and the associated walls, and adds it to the temp level.
		//Also, it adds the affected rooms from the editing directly to the temp level.
		public void ExtendAffected(SktID tempID, Level lev, Document tempDoc, SktIDs pAffectedRooms, bool dispFlag)
		{
			var tempLev = tempDoc.GetByID<Level>(tempID);
			if (tempLev == null)
				return;

			//Set up the various wall types
			TypeIDs wallTypes = new TypeIDs(TypeID.Wall, TypeID.RailingWall, TypeID.StaircaseWall, TypeID.SectorWall);

			//First, we'll get a list of all the Level Vertices that need to be recreated in either the temp window or the take off window.  We only want the unique ones so that each level vertex object only ends up in the temp window once.
			var vertHashSet = new HashSet<LevelVertex>();
			foreach (var anyLev in tempDoc.GetAllLevels())
			{
				foreach (var wall in anyLev.ChildrenOfExactTypes<Wall>(wallTypes))
				{
					// Each wall has exactly two ends, indexes 0 and 1. Vertices are looked up in
					// the source floor lev, not the floor the wall came from, so ends that are not
					// in lev are skipped.
					for (var i = 0; i < 2; i++)
					{
						var vert = lev.GetByID<LevelVertex>(wall.GetVertexID(i));
						if (vert != null)
							vertHashSet.Add(vert);
					}
				}
			}

			foreach (var vert in vertHashSet)
			{
				AddAttachedWalls(vert, lev, tempLev, dispFlag);
				// AddAttachedWalls may already have pulled this vertex into the temp floor as the
				// far end of a short wall in MSR mode. The check stops a second copy with the same
				// ID.
				if (!tempLev.ObjectWithIDExists(vert.ID))
				{
					var cloned = vert.CloneKeepIDs<LevelVertex>();
					cloned.MoveUnder(tempLev);
				}
			}

			//Now, add any affected rooms.
			if (pAffectedRooms != null)
			{
				for (var i = 0; i < pAffectedRooms.Count; i++)
				{
					var room = lev.GetByID<Room>(pAffectedRooms[i]);
					if (room != null)
					{
						//We need to copy the rooms associated custom roof if the room has one.
						if (room.CustomRoofAttached.IsValid())
						{
							var roof = lev.GetByID<StdRoof2>(room.CustomRoofAttached);
							if (roof != null)
								roof.CloneWithNewIDs<StdRoof2>(null).MoveUnder(tempLev);
						}

						var wallrefId = room.GetFirstWallID();
						// The room's walls are walked with its own first and next cursor. The loop
						// ends when an invalid ID comes back.
						while (wallrefId.IsValid())
						{
							if (!tempLev.ObjectWithIDExists(wallrefId))
							{
								// Walls the room names but the source floor lacks are created
								// empty under the same ID. A Sector gets a SectorWall, and any
								// other room gets a plain Wall.
								Wall wall;
								var oldWall = lev.GetByID<Wall>(wallrefId);
								if (oldWall != null)
								{
									wall = oldWall.CloneKeepIDs<Wall>();
									wall.MoveUnder(tempLev);
								}
								else if (!room.IsA(TypeID.Sector))
									wall = tempLev.AddChildObject<Wall>(TypeID.Wall, wallrefId);
								else
									wall = tempLev.AddChildObject<Wall>(TypeID.SectorWall, wallrefId);
								wall.SetTempDisplay(dispFlag);
							}
							wallrefId = room.GetNextWallID();
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies into destLev every wall that meets vert and is not already there. In MSR mode it
		/// also copies the far vertex of each such wall and the walls at that vertex.
		/// </summary>
		private static void AddAttachedWalls(LevelVertex vert, Level srcLev, Level destLev, bool dispFlag)
		{
			var numItems = vert.Count;
			for (var j = 0; j < numItems; j++)
			{
				var wallref = vert.GetWallID(j);

				if (destLev.ObjectWithIDExists(wallref))
					continue;

				var wall = srcLev.GetByID<Wall>(wallref);
				if (wall == null)
					continue;

				var clonedWall = wall.CloneKeepIDs<Wall>();
				clonedWall.MoveUnder(destLev);
				clonedWall.SetTempDisplay(dispFlag);

				// The extra pass for the far end only runs in MSR mode.
				if (!srcLev.IsMsrMode)
					continue;

				//NOTE: MSR only - this pulls a second pair of walls off the far
				//end of the really short wall -
				var vID = (vert.ID == wall.V0) ? wall.V1 : wall.V0;
				if (destLev.ObjectWithIDExists(vID))
					continue;

				var vert2 = srcLev.GetByID<LevelVertex>(vID);
				if (vert2 != null)
				{
					var backVert = vert2.CloneKeepIDs<LevelVertex>();
					backVert.MoveUnder(destLev);

					var count = vert2.Count;
					for (var k = 0; k < count; k++)
					{
						var backWallRef = vert2.GetWallID(k);
						if (destLev.ObjectWithIDExists(backWallRef))
							continue;

						var backWall = srcLev.GetByID<Wall>(backWallRef);
						if (backWall == null)
							continue;

						var clonedWall2 = backWall.CloneKeepIDs<Wall>();
						clonedWall2.MoveUnder(destLev);
						// The second ring of walls is always shown as temporary, whatever dispFlag
						// says.
						clonedWall2.SetTempDisplay(true);
					}
				}
			}
		}

		//Pulls the old walls out, and puts the new verticies and walls
		//in the VM level
		//For VMOVE - vert is the vertex we're moving
		public void VMCopyAffected(Document tempDoc, SktID tempLevelID, SktID vertexID, SktIDs affectedRooms)
		{
			//Start the validation info - this keeps track of list of adjacent walls
			var validInfo = tempDoc.GetValidateInfo();
			if (validInfo == null)
			{
				validInfo = new ValidateInfo();
				tempDoc.SetValidateInfo(validInfo);
			}

			//Get the vertex we're trying to move and copy - we don't want to do anything
			//unless we can find this vertex
			var vert = GetByID<LevelVertex>(vertexID);
			if (vert == null)
				return;

			validInfo.AddMovingVert(vert.ID);		//for validation purposes

			// tempLev is used without a null check, so tempLevelID must name a floor in tempDoc.
			var tempLev = tempDoc.GetByID<Level>(tempLevelID);

			//Look at the walls attached to our vertex we're going to move
			var numItems = vert.Count;
			for (var j = 0; j < numItems; j++)
			{
				var wallrefid = vert.GetWallID(j);
				var wall = GetByID<Wall>(wallrefid);
				// A wall that is already in the temp floor has been handled by an earlier call.
				// Skipping it keeps it from being added to the ignore and adjacent lists twice.
				if (wall == null || tempLev.ObjectWithIDExists(wallrefid))
					continue;

				//Create a new copy of the wall and put it into the temp level
				//NOTE:  This only copies walls under the same level.
				var clonedWall = wall.CloneKeepIDs<Wall>();
				clonedWall.MoveUnder(tempLev);
				clonedWall.SetTempDisplay(true);		//for rendering purposes

				//We don't want to clean up the openings for the stuff on the temp level
				//so don't call clean up here.

				//This is a list of the walls that are currently attached to this wall
				//they should follow the other end of our wall when we move it.
				validInfo.AddIgnore(wall.ID);

				//Now we should find the other end vertex - then iterate through that
				//vertex to find the other walls.  Those are the walls we want to
				//update.
				var vID = (wall.V0 == vert.ID) ? wall.V1 : wall.V0;
				var vert2 = GetByID<LevelVertex>(vID);
				if (vert2 != null)
				{
					var numVerts = vert2.Count;
					for (var k = 0; k < numVerts; k++)
					{
						var bWallrefid = vert2.GetWallID(k);
						// Each wall at the far vertex, other than the moved wall itself, is
						// recorded as next to the moved wall. Validation can then check those
						// walls against the new position.
						if (bWallrefid != wall.ID)    //this is the wall being moved - not the one att'd - for vmove
							validInfo.AddAdjacent(bWallrefid, wall.ID);
					}
				}

				//We have a wall id - need to update the affected rooms list with
				//solid rooms connected to the wall
				if (wall.Room0.IsValid())
					affectedRooms.AppendUnique(wall.Room0);
				if (wall.Room1.IsValid())
					affectedRooms.AppendUnique(wall.Room1);
			}
			//Now clone the vertex itself - we're going to move this one
			var cloneVert = vert.CloneKeepIDs<LevelVertex>();   //for validation - since we're pulling these walls out, and IDs need to be kept the same, we don't need to recalc the origin adjacency matrix when we don't move a wall.
			cloneVert.MoveUnder(tempLev);
		}

		//helps with the processing of vertex moves - to move the verticies & wall geo
		public void VMMoveVect(SktID vertexID, PointD vector, bool revert, bool keepArcCenter, bool concave)
		{
			// In MSR mode a vertex ID that is not found may be a zero length wall vertex. It is
			// mapped to its replacement through ZeroLenWallVerts, and the first matching key wins.
			LevelVertex v = GetByID<LevelVertex>(vertexID);
			if (v == null)
			{
				//Check the zero length wall verticies in msmrs mode - check the updated verticies needed
				//to handle the update wall vector
				if (IsMsrMode)
				{
					foreach (var check in ZeroLenWallVerts)
					{
						if (check.Key == vertexID)
						{
							vertexID = check.Value;
							v = GetByID<LevelVertex>(vertexID);
							break;
						}
					}
				}

				if (v == null)
					return;
			}

			// The vertex is moved before its walls, so that MoveEnd sees the new point. The vector
			// is added, not set; for example, a point at (10,5) moved by (2,-1) ends at (12,4).
			v.Point += vector;

			//Handle all the walls attached to this end
			foreach (var wall in v.GetWalls())
			{
				// The arc center is kept only when asked and the wall is arced, including
				// degenerate arcs. Every other wall end is moved the plain way.
				if (wall.IsArcedWallIncludeDegenerate && keepArcCenter)
					wall.MoveEnd(vertexID, vector, revert, true, concave);
				else
					wall.MoveEnd(vertexID, vector, revert);
			}
		}

		public void VMMoveVect(SktID vertexID, PointD vector) { VMMoveVect(vertexID, vector, false, false, false); }
		public void VMMoveVect(SktID vertexID, PointD vector, bool revert) { VMMoveVect(vertexID, vector, revert, false, false); }
		public void VMMoveVect(SktID vertexID, PointD vector, bool revert, bool keepArcCenter) { VMMoveVect(vertexID, vector, revert, keepArcCenter, false); }

		public bool IsMsrMode { get; set; }

		public List<KeyValuePair<SktID, SktID>> ZeroLenWallVerts { get; set; }

		public List<KeyValuePair<SktID, SktID>> MultiOpWallVertexIds { get; set; }

		public SktIDs MultiOpBreakNewWallIDs { get; set; }

		public WallVertexSwitch WallVertexSwitch { get; set; }

		public SktID MultiOpVertID { get; set; }

		public HashSet<SktID> MultiOpRoomIDs { get; set; }

		public bool IsWireFaceGroupMode
		{
			set { _isWireFaceGroupMode = value; }
			get { return _isWireFaceGroupMode; }
		}

		/// <summary> Break straight wall into two new walls with a common vertex, the old wall is deleted.

		/// <para>PARAMETERS:</para>
		/// <para> wallID: The wall to break.</para>
		/// <para> pt0, pt1: Represent the two points along the wall.</para>
		/// <para> pV0, pV1: Represent the level verticies along the wall.</para>
		/// </summary>
		public void BreakWallDouble(WallBreakPrim brkPrim, SktID wallID, PointD pt0, PointD pt1, LevelVertex pV0, LevelVertex pV1)
		{
			Wall oldWall = GetByID<Wall>(wallID);

			if (oldWall == null)
				return;

			brkPrim.SetOrigWallType(oldWall.SketchType);

			Wall newWall1 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall1.MoveUnder(this);

			Wall newWall2 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall2.MoveUnder(this);

			Wall newWall3 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall3.MoveUnder(this);

			SktID newWallID_A = newWall1.ID;
			SktID newWallID_B = newWall2.ID;
			SktID newWallID_C = newWall3.ID;

			SktID levelVertexID_A = pV0.ID;
			SktID levelVertexID_B = pV1.ID;

			// Split the old wall geometry into the new walls.
			oldWall.DoubleBreak(pt0, pt1, newWall1, newWall2, newWall3);

			// Tell the new vertex that it is adjacent to the two walls in the middle.
			pV0.AddWallID(newWallID_A); // Added to the new vertices, to keep it from being removed.
			pV0.AddWallID(newWallID_B);
			pV1.AddWallID(newWallID_B);
			pV1.AddWallID(newWallID_C);

			// Tell the new walls which vertex each of their ends are associated with.
			newWall1.SetVertexIDs(oldWall.V0, levelVertexID_A);
			newWall2.SetVertexIDs(levelVertexID_A, levelVertexID_B);
			newWall3.SetVertexIDs(levelVertexID_B, oldWall.V1);

			// Get pV0 (the old one) from the sketch view.
			LevelVertex levelVertex0 = GetByID<LevelVertex>(oldWall.V0);

			// Get pV1 (the old one) from the sketch view.
			LevelVertex levelVertex1 = GetByID<LevelVertex>(oldWall.V1);

			// Update breakable wall primitive.
			brkPrim.SetWall(0, newWall1);
			// Slots 0, 2 and 4 of the break primitive hold the first, middle and last walls.
			brkPrim.SetWall(4, newWall3);
			brkPrim.SetWall(2, newWall2);

			// Update rooms attached to the old wall.
			for (var i = 0; i < 2; i++)
			{
				SktID roomID = oldWall.GetRoomID(i);

				if (roomID.IsValid())
				{
					Room room = GetByID<Room>(roomID);
					SktIDs temp = new SktIDs();

					// If the old wall is not reversed in the room, then keep the new ids in order.
					if (!IsWallReversedInRoom(room, oldWall))
					{
						temp.Add(newWallID_A);
						temp.Add(newWallID_B);
						temp.Add(newWallID_C);
					}
					// Otherwise, reverse them in the room.
					else
					{
						temp.Add(newWallID_C);
						temp.Add(newWallID_B);
						temp.Add(newWallID_A);
					}

					room.ReplaceWallID(wallID, temp);
				}
			}

			// Update level vertices attached to the new walls.
			levelVertex0.ReplaceWallID(oldWall.ID, newWallID_A);
			levelVertex1.ReplaceWallID(oldWall.ID, newWallID_C);

			// Cleanup objects attached to the old walls.
			newWall1.CleanupOpenings();
			newWall2.CleanupOpenings();
			newWall3.CleanupOpenings();

			// Update surfaces on wall objects.
			{
				var walls = new Walls { newWall1, newWall2, newWall3 };
				// Surfaces are rebuilt after all links are in place, because UpdateWalls reads
				// each wall's V0 and V1 and the walls at those vertices.
				UpdateWalls(walls);
			}


			newWall1.UpdateRefPts();
			newWall1.CleanupAttachedObjects();
			newWall2.UpdateRefPts();
			newWall2.CleanupAttachedObjects();
			newWall3.UpdateRefPts();
			newWall3.CleanupAttachedObjects();

			// copy sectors to new walls.
			newWall1.CopySectorsFrom(oldWall);
			newWall2.CopySectorsFrom(oldWall);
			newWall3.CopySectorsFrom(oldWall);

			// Update the wall properties on the new walls if needed.
			CorrectWallProperties(newWall1);
			CorrectWallProperties(newWall2);
			CorrectWallProperties(newWall3);

			//Clear out shared snap record IDs from the old wall before deleting it to prevent issues with multiple 
			//locations referencing the same wall IDs.
			oldWall.ClearSharedSnapRecordIDs();

			DeleteChild(oldWall);
		}

		/// <summary>
		/// This version makes four new vertices and five walls. Vertices A and B share the point
		/// pt0, and C and D share pt1, because newPt0 and newPt1 are only copies of pt0 and pt1.
		/// Walls B and D are therefore zero length joints at the break points.
		/// </summary>
		public void BreakWallDouble(WallBreakPrim brkPrim, SktID wallID, PointD pt0, PointD pt1, PointD vec)
		{
			Wall oldWall = GetByID<Wall>(wallID);

			if (oldWall == null)
				return;

			brkPrim.SetOrigWallType(oldWall.SketchType);

			LevelVertex lv__A = AddChildObject<LevelVertex>(); // Added to level as new and unused vertex.
			LevelVertex lv__B = AddChildObject<LevelVertex>(); // Added to level as new and unused vertex.
			LevelVertex lv__C = AddChildObject<LevelVertex>(); // Added to level as new and unused vertex.
			LevelVertex lv__D = AddChildObject<LevelVertex>(); // Added to level as new and unused vertex.

			Wall newWall1 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall1.MoveUnder(this);

			Wall newWall2 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall2.MoveUnder(this);

			Wall newWall3 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall3.MoveUnder(this);

			Wall newWall4 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall4.MoveUnder(this);

			Wall newWall5 = oldWall.CloneWithNewIDs<Wall>(null);
			newWall5.MoveUnder(this);

			SktID newWallID_A = newWall1.ID;
			SktID newWallID_B = newWall2.ID;
			SktID newWallID_C = newWall3.ID;
			SktID newWallID_D = newWall4.ID;
			SktID newWallID_E = newWall5.ID;

			SktID levelVertexID_A = lv__A.ID;
			SktID levelVertexID_B = lv__B.ID;
			SktID levelVertexID_C = lv__C.ID;
			SktID levelVertexID_D = lv__D.ID;

			// Split the old wall geometry into the new walls.
			oldWall.DoubleBreak(pt0, pt1, newWall1, newWall2, newWall3, newWall4, newWall5);

			PointD newPt0 = pt0;
			PointD newPt1 = pt1;

			// Tell the new vertex that it is adjacent to the two walls in the middle.
			lv__A.AddWallID(newWallID_A); // Added to the new vertices, to keep it from being removed.
			lv__A.AddWallID(newWallID_B);
			lv__A.Point = pt0;

			lv__B.AddWallID(newWallID_B);
			lv__B.AddWallID(newWallID_C);
			lv__B.Point = newPt0;

			lv__C.AddWallID(newWallID_C);
			lv__C.AddWallID(newWallID_D);
			lv__C.Point = newPt1;

			lv__D.AddWallID(newWallID_D);
			lv__D.AddWallID(newWallID_E);
			lv__D.Point = pt1;

			// Tell the new walls which vertex each of their ends are associated with.
			newWall1.SetVertexIDs(oldWall.V0, levelVertexID_A);
			newWall1.SetEnd(levelVertexID_A, pt0);

			newWall2.SetVertexIDs(levelVertexID_A, levelVertexID_B);
			newWall2.SetEnd(levelVertexID_A, pt0);
			newWall2.SetEnd(levelVertexID_B, newPt0);

			newWall3.SetVertexIDs(levelVertexID_B, levelVertexID_C);
			newWall3.SetEnd(levelVertexID_B, newPt0);
			newWall3.SetEnd(levelVertexID_C, newPt1);

			newWall4.SetVertexIDs(levelVertexID_C, levelVertexID_D);
			newWall4.SetEnd(levelVertexID_C, newPt1);
			newWall4.SetEnd(levelVertexID_D, pt1);

			newWall5.SetVertexIDs(levelVertexID_D, oldWall.V1);
			newWall5.SetEnd(levelVertexID_D, pt1);

			// Get pV0 (the old one) from the sketch view.
			LevelVertex levelVertex0 = GetByID<LevelVertex>(oldWall.V0);

			// Get pV1 (the old one) from the sketch view.
			LevelVertex levelVertex1 = GetByID<LevelVertex>(oldWall.V1);

			// Update breakable wall primitive.
			brkPrim.SetWall(0, newWall1);
			brkPrim.SetWall(4, newWall5);
			brkPrim.SetWall(2, newWall3);

			// Update rooms attached to the old wall.
			for (var i = 0; i < 2; i++)
			{
				SktID roomID = oldWall.GetRoomID(i);

				if (roomID.IsValid())
				{
					Room room = GetByID<Room>(roomID);
					SktIDs temp = new SktIDs();

					// If the old wall is not reversed in the room, then keep the new ids in order.
					if (!IsWallReversedInRoom(room, oldWall))
					{
						temp.Add(newWallID_A);
						temp.Add(newWallID_B);
						temp.Add(newWallID_C);
						temp.Add(newWallID_D);
						temp.Add(newWallID_E);
					}
					// Otherwise, reverse them in the room.
					else
					{
						temp.Add(newWallID_E);
						temp.Add(newWallID_D);
						temp.Add(newWallID_C);
						temp.Add(newWallID_B);
						temp.Add(newWallID_A);
					}

					room.ReplaceWallID(wallID, temp);
				}
			}

			// Update level vertices attached to the new walls.
			levelVertex0.ReplaceWallID(oldWall.ID, newWallID_A);
			levelVertex1.ReplaceWallID(oldWall.ID, newWallID_E);

			// Cleanup objects attached to the old walls.
			newWall1.CleanupOpenings();
			newWall2.CleanupOpenings();
			newWall3.CleanupOpenings();
			newWall4.CleanupOpenings();
			newWall5.CleanupOpenings();

			// Update surfaces on wall objects.
			{
				// Only the three walls of real length get surfaces, sectors and property fixes.
				// The zero length walls B and D are left out.
				var walls = new Walls { newWall1, newWall3,
					newWall5 };
				UpdateWalls(walls);
			}

			newWall1.UpdateRefPts();
			newWall1.CleanupAttachedObjects();
			newWall2.UpdateRefPts();
			newWall2.CleanupAttachedObjects();
			newWall3.UpdateRefPts();
			newWall3.CleanupAttachedObjects();
			newWall4.UpdateRefPts();
			newWall4.CleanupAttachedObjects();
			newWall5.UpdateRefPts();
			newWall5.CleanupAttachedObjects();

			// copy sectors to new walls.
			newWall1.CopySectorsFrom(oldWall);
			newWall3.CopySectorsFrom(oldWall);
			newWall5.CopySectorsFrom(oldWall);

			// Update the wall properties on the new walls if needed.
			CorrectWallProperties(newWall1);
			CorrectWallProperties(newWall3);
			CorrectWallProperties(newWall5);

			//Clear out shared snap record IDs from the old wall before deleting it to prevent issues with multiple 
			//locations referencing the same wall IDs.
			oldWall.ClearSharedSnapRecordIDs();

			DeleteByID(oldWall.ID);
		}

		/// <summary>
		/// A railing wall cannot stay arced once it has become degenerate, so the arced flag is
		/// cleared. Other wall types are left as they are.
		/// </summary>
		public void CorrectWallProperties(Wall wall)
		{
			// Check for degenerate arc wall.
			if (wall.IsA(TypeID.RailingWall))
			{
				if (wall.IsArcedWallIncludeDegenerate)
				{
					wall.IsArcedWall = false;
				}
			}
		}

		private void UpdateWalls(Walls walls)
		{
			// Reset the surfaces of the walls and collect the vertices at both of their ends.
			var vertexIDs = new SktIDs();
			foreach (Wall wall in walls)
			{
				wall.InitRawSurfaces(false);
				vertexIDs.AppendUnique(wall.V0);
				vertexIDs.AppendUnique(wall.V1);
			}

			// Update the surfaces of all walls meeting at those vertices.
			foreach (SktID vertexID in vertexIDs)
			{
				var vert = GetByID<LevelVertex>(vertexID);
				if (vert != null)
				{
					var command = new UpdateWallSurfaces(vert.ID, vert.GetWalls());
					command.UpdateSurfaces();
				}
			}
		}

		// the new wall (msrs) or vertex (vm) should be passed in; and then regen the
		// original vertex/wall. AFter splitting the wall we need to create a pair of walls.  The
		// combination of walls is referred to as a gang.
		public void BreakArcWall(Wall wall, PointD brkPoint, LevelVertex newVert)
		{
			if (!wall.IsArcedWall)   // It must be an arced wall:
				return;

			// The outline is copied before any change, because the new polygons are built from the
			// original corner points.
			var origPoly = new Polygon(wall.CenterPoly);

			var newWall = wall.CloneWithNewIDs<Wall>(null);
			newWall.MoveUnder(this);

			//This updates the new vertex to attach it to the walls touching the one we're breaking.
			newVert.Point = brkPoint;
			newVert.AddWallID(newWall.ID);    //attach our new vert to the second wall in our gang
			newVert.AddWallID(wall.ID);        //and the original wall to our new vert.

			//Start moving around the fact that the orig wall end is in the new wall.  We need to move that wall end
			//out of the wall we created and reconnect it to the end of the old wall.
			SktID otherV = wall.V1;
			// The old V1 vertex must exist. It now points to the new wall instead of the original
			// one.
			var vertV1 = GetByID<LevelVertex>(otherV);
			vertV1.RemoveWallID(wall.ID);
			vertV1.AddWallID(newWall.ID);

			//Now update the walls so they don't reference the old vertex anymore.
			wall.SetVertexID(1, newVert.ID);
			newWall.SetVertexIDs(newVert.ID, otherV);

			//Start updating the rooms that the walls are attached to.
			SktIDs newIds = new SktIDs();
			//This is important.  If we can use the same IDs in a room that we broke.
			//We need to change out the old ID for the new IDs.
			//Otherwise, if we can't use the old ID multiple times in one room because
			//otherwise the runs won't have the proper vertices.
			newIds.Add(wall.ID);
			newIds.Add(newWall.ID);

			for (var i = 0; i < 2; i++)
			{
				SktID roomId = wall.GetRoomID(i);

				//This function moves around the proper ID in the room's list
				//of walls and verticies.
				var room = GetByID<Room>(roomId);
				if (room != null)
					room.ReplaceWallID(wall.ID, newIds);
			}

			// OK, now we need to update the polygons for the two new walls.
			var wallArcInfo = wall.GetArcInfo();
			var isConcave = wall.IsArcConcave();

			var vert0Pt = origPoly.P0;
			var brkPt = brkPoint;
			var vert2Pt = origPoly.P1;
			var vert0Pt2 = origPoly.P2;

			// Each piece keeps the bottom Z of P0 and the top Z of P2. The break point gets both
			// heights, so the two pieces share a vertical edge there.
			var newPoly1 = new Polygon(vert0Pt, brkPt.SetZ(vert0Pt.Z), brkPt.SetZ(vert0Pt2.Z), vert0Pt.SetZ(vert0Pt2.Z));
			var newPoly2 = new Polygon(brkPt.SetZ(vert0Pt.Z), vert2Pt, vert2Pt.SetZ(vert0Pt2.Z), brkPt.SetZ(vert0Pt2.Z));

			wall.CenterPoly = newPoly1;
			newWall.CenterPoly = newPoly2;

			// Now we need to get the particular arced data for the walls.
			Arc resultArc1, resultArc2;
			wallArcInfo.SplitArcOnPoint(brkPoint, out resultArc1, out resultArc2, 0);

			// IMPORTANT: WE NEED TO ACCOUNT FOR WHICH DIRECTION THE ARC/WALL GOES IN, as well as whether
			// the arc wall is concave or convex. We will give the concave center for concave arc walls,
			// and the convex center for convex arc walls.
			var wall1_CenterPt = resultArc1.GetCenterPointOnArc();
			var wall2_CenterPt = resultArc2.GetCenterPointOnArc();

			// For a concave wall the split arcs come out in the opposite direction, so their mid
			// points are swapped. Each control point then lies on its own piece.
			if (isConcave)
			{
				(wall2_CenterPt, wall1_CenterPt) = (wall1_CenterPt, wall2_CenterPt);
			}

			wall.ArcCntrlPt = wall1_CenterPt;
			newWall.ArcCntrlPt = wall2_CenterPt;
		}

        public bool BreakWall(WallBreakPrim brkPrim, SktID wallID, PointD brkPoint, bool createShortWall)
        {
            return BreakWall(brkPrim, wallID, brkPoint, createShortWall, null);
        }
    }
    #endregion Public Interface
    
}
