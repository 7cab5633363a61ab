/*
 * Fills a scripter runtime object for each kind of sketch item: wall openings, reference points,
 * reference lines, exterior surfaces, material shapes, sectors, fences and rooms. Each Setup
 * method links the runtime object to related sketch objects by ID (structure, wall, surface, face,
 * ridge, room, zone), chooses which IDs get auto-selected, and writes external variables such as
 * the major type and door, window or equipment codes. All Setup methods share a corrupt flag
 * passed by reference; a null item or a missing or mismatched related object sets it, and most
 * methods then return early. Ridge vents, parapets and skylights also fill dictionaries the caller
 * passes in, which collect data across many objects for later measurement steps.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
	public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
	{
		#region Setup runtime objs
		/// <summary>
		/// Sets up a door, window or gate. The structure link and wall variables come first, then
		/// an interior or exterior branch finds the surface, fence or wall, and the final switch on
		/// type adds door or window attributes. A null opening only sets corrupt; corrupt is never
		/// cleared here.
		/// </summary>
		private void SetupWallOpeningRuntimeObj(WallOpening opening, ScripterRuntimeObject runtimeObj, string type, ref bool corrupt)
		{
			if (opening == null)
			{
				corrupt = true;
				return;
			}

			// Connect WallOpening to the structure and to the Wall/WallSurface
			runtimeObj.SetAssociation((long)opening.GetStructure().ID, SCRIPT_ASSOC_STRUCTURE);

			Base parent = opening.Parent;
			if (parent is WallBase)
			{
				// Runs for any WallBase parent, before the interior/exterior branch, so an
				// exterior opening may also get wall variables again from one of the wall searches
				// below.
				AddWallSpecificOpeningVars(opening, parent as WallBase, runtimeObj);
			}

			if (type == SCRIPT_MT_INTERIOR_DOOR ||
				type == SCRIPT_MT_INTERIOR_WINDOW)
			{
				// Doors and Windows attached to Walls are stored in WallSurfaces in the file, but elements
				// want the Wall
				runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_INTERIOR);

				if (parent is Wall)
				{
					// A door/window on a wall won't tell us which main surface it's on, so add association
					// for all main surfaces
					List<WallSurface> ssl = ((Wall)parent).GetWallSurfaces().ToList();
					// Every surface of the wall is both associated and auto-selected, so a wall
					// with two main surfaces gives two surface associations.
					foreach (WallSurface s in ssl)
					{
						long sid = (long)s.ID;
						runtimeObj.SetAssociation(sid, SCRIPT_ASSOC_SURFACE);
						runtimeObj.SetAutoSelectIDs(sid);
					}
				}
			}
			else
			{
				runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, "EXTERIOR");

				// Only ExteriorSurface and Fence parents get an association here; any other parent
				// type leaves the exterior opening with just its major type.
				if (parent is ExteriorSurface)
				{
					ExteriorSurface surface = (ExteriorSurface)parent;

					long parentID = (long)parent.ID;
					runtimeObj.SetAssociation(parentID, SCRIPT_ASSOC_SURFACE);
					runtimeObj.SetAutoSelectIDs(parentID);

					Group wallOrFenceOrRoomGroup = opening.GetGroup();
					// A room group picks its wall by room wall order; any other group picks by the
					// largest overlap with the opening's center polygon.
					if (wallOrFenceOrRoomGroup.IsA(TypeID.Room))
					{
						List<WallBase> wallsAtHit = new List<WallBase>();
						surface.GetSnappedWalls(wallsAtHit);

						// If there are walls at the hit point, connect the opening to the first wall found
						// i.e. the wall at the top level of the room that the wall opening is in
						if (wallsAtHit.Count > 0)
						{
							Room room = wallOrFenceOrRoomGroup as Room;
							// The outer loop runs over the room's walls, so when several snapped
							// walls belong to the room, the one listed first in room.GetWalls()
							// wins, not the first one in wallsAtHit.
							foreach (Wall iw in room.GetWalls())
							{
								bool breakOut = false;
								foreach (WallBase s in wallsAtHit)
								{
									if (s.ID == iw.ID)
									{
										AddWallSpecificOpeningVars(opening, iw, runtimeObj);
										breakOut = true;
										break;
									}
								}
								// Exits the outer loop as well once a match has been handled, so
								// wall variables are added at most once.
								if (breakOut)
								{
									break;
								}
							}
						}
					}
					else
					{
						List<WallBase> wallsAtHit = new List<WallBase>();
						surface.GetSnappedWalls(wallsAtHit);

						if (wallsAtHit.Count > 0)
						{
							Transform doorToLevel = new Transform();
							Transform dummy = new Transform();
							wallsAtHit[0].GetElevationTransforms(doorToLevel, dummy, 0);
							Polygon centerPoly = opening.GetCenterPoly();
							// The center polygon is moved into level space with the first snapped
							// wall's transform so it can be compared with the wall surface
							// polygons in XY. The bounds are taken after the move, so the
							// overlap pre-check uses the level-space box.
							centerPoly.Transform(doorToLevel);
							BoundingCube centerPolyBounds = centerPoly.GetBoundingCube();

							Polygons poly1 = new Polygons();
							Polygons poly2 = new Polygons();
							Polygons poly3 = new Polygons();

							// The list is walked from the end, pruning it so the best candidate so
							// far stays just below the index being tested. Example with three
							// overlapping walls A, B, C of areas 7, 3, 5: C sets best 5 and is
							// kept; B has 3, so it is removed, giving [A, C]; A has 7, beats 5 and
							// removes index 1 (C), leaving [A]. A wall whose bounds miss or whose
							// intersection fails is left in the list.
							int highestIndex = wallsAtHit.Count - 1;
							// Starts below any real area, so the first wall whose intersection
							// succeeds always becomes the best, even with zero area.
							double highestArea = -1;
							for (int i = highestIndex; i >= 0; --i)
							{
								Polygon wallPoly = wallsAtHit[i].GetSurfacePoly(0);
								BoundingCube wallPolyBounds = wallPoly.GetBoundingCube();
								if (centerPolyBounds.OverlapsXY(wallPolyBounds))
								{
									if (centerPoly.IntersectXY(wallPoly, poly1, poly2, poly3))
									{
										double area = 0.0;
										// The score is the summed XY area of the polygons
										// IntersectXY puts in its second output list.
										foreach (Polygon p in poly2)
										{
											area += p.AreaXY();
										}

										if (area > highestArea)
										{
											highestArea = area;
											if (i < highestIndex)
											{
												wallsAtHit.RemoveAt(i + 1);
											}
										}
										else
										{
											wallsAtHit.RemoveAt(i);
										}
									}
									// The three output lists are reused for every wall, so they
									// are emptied after each test so that one wall's pieces are
									// not counted in the next wall's area.
									poly1.Clear();
									poly2.Clear();
									poly3.Clear();
								}
							}

							// wallsAtHit[0] is the wall whose variables are added.
							if (wallsAtHit.Count > 0)
							{
								AddWallSpecificOpeningVars(opening, wallsAtHit[0], runtimeObj);
							}
						}
					}
				}
				else if (parent is Fence)
				{
					long parentID = (long)parent.ID;
					runtimeObj.SetAssociation(parentID, SCRIPT_ASSOC_FENCE);
					runtimeObj.SetAutoSelectIDs(parentID);
				}
			}

			// An enum value with no matching case leaves the variable as an empty string, and the
			// variable is still added. A gate adds no extra variables.
			switch (type)
			{
				case SCRIPT_MT_OVERHEAD_DOOR:
				case SCRIPT_MT_EXTERIOR_DOOR:
				case SCRIPT_MT_INTERIOR_DOOR:
					{
						// Set door type
						string doorTypeVarValue = string.Empty;
						switch (opening.DoorType)
						{
							case DoorTypeID.SKT_DT_STANDARD:
								{
									doorTypeVarValue = SCRIPT_ANS_DOOR_TYPE_STANDARD;
								}
								break;
							case DoorTypeID.SKT_DT_BIFOLD:
								{
									doorTypeVarValue = SCRIPT_ANS_DOOR_TYPE_BIFOLD;
								}
								break;
							case DoorTypeID.SKT_DT_SLIDING:
								{
									doorTypeVarValue = SCRIPT_ANS_DOOR_TYPE_SLIDING;
								}
								break;
							case DoorTypeID.SKT_DT_DUTCH:
								{
									doorTypeVarValue = SCRIPT_ANS_DOOR_TYPE_DUTCH;
								}
								break;
							case DoorTypeID.SKT_DT_POCKET:
								{
									doorTypeVarValue = SCRIPT_ANS_DOOR_TYPE_POCKET;
								}
								break;
						}
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_DOOR_TYPE, doorTypeVarValue);

						// Set door style
						string doorStyleVarValue = string.Empty;
						switch (opening.DoorStyle)
						{
							case DoorStyleID.SKT_DS_FLAT:
								{
									doorStyleVarValue = SCRIPT_ANS_DOOR_STYLE_FLAT;
								}
								break;
							case DoorStyleID.SKT_DS_PANEL:
								{
									doorStyleVarValue = SCRIPT_ANS_DOOR_STYLE_PANEL;
								}
								break;
							case DoorStyleID.SKT_DS_FRENCH:
								{
									doorStyleVarValue = SCRIPT_ANS_DOOR_STYLE_FRENCH;
								}
								break;
							case DoorStyleID.SKT_DS_LOUVER:
								{
									doorStyleVarValue = SCRIPT_ANS_DOOR_STYLE_LOUVER;
								}
								break;
							case DoorStyleID.SKT_DS_HALF_LOUVER:
								{
									doorStyleVarValue = SCRIPT_ANS_DOOR_STYLE_HALF_LOUVER;
								}
								break;
						}
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_DOOR_STYLE, doorStyleVarValue);
						// Stored as the text "1" or "0", not as a number.
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_DOOR_DOUBLE, opening.DoubleDoor ? "1" : "0");
					}
					break;

				case SCRIPT_MT_EXTERIOR_WINDOW:
				case SCRIPT_MT_INTERIOR_WINDOW:
					{
						// Set window shapes
						string windowShapeVarValue = string.Empty;
						switch (opening.Shape)
						{
							case WOPShapeID.SKT_WSH_RECT:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_RECT;
								}
								break;
							case WOPShapeID.SKT_WSH_FLAT_ARCH:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_FLAT_ARCH;
								}
								break;
							case WOPShapeID.SKT_WSH_ROUND_ARCH:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_ROUND_ARCH;
								}
								break;
							case WOPShapeID.SKT_WSH_ROUND:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_ROUND;
								}
								break;
							case WOPShapeID.SKT_WSH_OCTAGON:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_OCTAGON;
								}
								break;
							case WOPShapeID.SKT_WSH_TRAPEZOID:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_TRAPEZOID;
								}
								break;
							case WOPShapeID.SKT_WSH_TRIANGLE:
								{
									windowShapeVarValue = SCRIPT_ANS_WINDOW_SHAPE_TRIANGLE;
								}
								break;
						}
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_WINDOW_SHAPE, windowShapeVarValue);

						// Set window type
						string windowTypeVarValue = string.Empty;
						switch (opening.WindowType)
						{
							case WindowStyleID.SKT_WT_FIXED:
								{
									windowTypeVarValue = SCRIPT_ANS_WINDOW_TYPE_FIXED;
								}
								break;
							case WindowStyleID.SKT_WT_HUNG:
								{
									windowTypeVarValue = SCRIPT_ANS_WINDOW_TYPE_SINGLE_HUNG;
								}
								break;
							case WindowStyleID.SKT_WT_HORIZ_SLIDING:
								{
									windowTypeVarValue = SCRIPT_ANS_WINDOW_TYPE_HORIZ_SLIDING;
								}
								break;
							case WindowStyleID.SKT_WT_CASEMENT:
								{
									windowTypeVarValue = SCRIPT_ANS_WINDOW_TYPE_CASEMENT;
								}
								break;
						}
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_WINDOW_TYPE, windowTypeVarValue);
					}
					break;

				case SCRIPT_MT_GATE:
					break;
			}
		}

		/// <summary>
		/// Sets up a reference point. On an exterior level, a non-null face from GetFaceIAmOn means
		/// roof and anything else means ground. Points on other levels skip both branches and go
		/// straight to serialization.
		/// </summary>
		private void SetupRefPointRuntimeObj(RefPoint rp, ScripterRuntimeObject runtimeObj, string type, ref bool corrupt)
		{
			if (rp == null)
			{
				corrupt = true;
				return;
			}

			// If the ref point is on ground or roof
			if (rp.GetLevel().IsExteriorLevel)
			{
				RoofWireFace roofFace = (RoofWireFace)rp.GetFaceIAmOn();

				// If ref point is on roof
				if (roofFace != null)
				{
					// Writes the roof class onto the RefPoint itself, not only onto the runtime
					// object.
					rp.PIElementClass = SCRIPT_ANS_MAJOR_TYPE_ROOF;
					SktID faceID = roofFace.ID;
					runtimeObj.SetAssociation((long)faceID, SCRIPT_ASSOC_FACE);
					runtimeObj.SetAutoSelectIDs((long)faceID);

					runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
					// The ground unit variable is 0 for a roof point and 1 for a ground point.
					runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_REFPOINT_GROUND_UNIT, 0);
				}
				// Else the ref point is on ground, don't connect to anything
				else
				{
					runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_GROUND);
					runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_REFPOINT_GROUND_UNIT, 1);

					// A ground point that fails this check is marked corrupt, which also skips the
					// serialization below.
					if (!rp.IsValidObjOnGroundValbenixItems())
					{
						corrupt = true;
					}
				}
			}

			// Serialize the database
			if (!corrupt)
			{
				// Skipped whenever corrupt is true, including when the caller passed it in already
				// set.
				SerializbrimeRelObjectData(rp, runtimeObj);
			}
		}

		/// <summary>
		/// Maps the sector's element type to a size code; any other type writes an empty code. The
		/// equipment days are written next to it.
		/// </summary>
		private static void AddOrChangeAirScrubberObjVars(Sector sector, ScripterRuntimeObject runtimeObj)
		{
			string airScrubberTypeVarValue = "";
			switch (sector.PIElementType)
			{
				case "AIR_SCRUBBER_LARGE":
					{
						airScrubberTypeVarValue = ">";
					}
					break;
				case "AIR_SCRUBBER_XLARGE":
					{
						airScrubberTypeVarValue = ">>";
					}
					break;
			}
			// The old value is replaced with the new value
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_AIR_SCRUBBER_TYPE, airScrubberTypeVarValue);
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_AIR_SCRUBBER_DAYS, sector.EquipmentDays);
		}

		/// <summary>
		/// Same pattern as the air scrubber mapping: four element types each have a code, and an
		/// unknown type gives an empty string.
		/// </summary>
		private static void AddOrChangeAirMoverObjVars(Sector sector, ScripterRuntimeObject runtimeObj)
		{
			string airMoverTypeVarValue = "";
			switch (sector.PIElementType)
			{
				case "AIR_MOVER_MINI":
					{
						airMoverTypeVarValue = "-";
					}
					break;
				case "AIR_MOVER_AXIAL":
					{
						airMoverTypeVarValue = "+";
					}
					break;
				case "AIR_MOVER_AXIAL_LARGE":
					{
						airMoverTypeVarValue = "++";
					}
					break;
				case "AIR_MOVER_WALL_CAVITY":
					{
						airMoverTypeVarValue = "WALL_CAVITY";
					}
					break;
			}
			// The old value is replaced with the new value
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_AIR_MOVER_TYPE, airMoverTypeVarValue);
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_AIR_MOVER_DAYS, sector.EquipmentDays);
		}

		/// <summary>
		/// Twelve dehumidifier element types map to codes here; an unmatched type writes an empty
		/// code, and the days value is always written.
		/// </summary>
		private static void AddOrChangeDehumidifierObjVars(Sector sector, ScripterRuntimeObject runtimeObj)
		{
			string dehumidifierTypeVarValue = "";
			switch (sector.PIElementType)
			{
				case "DEHUMIDIFIER_LARGE":
					{
						dehumidifierTypeVarValue = ">";
					}
					break;
				case "DEHUMIDIFIER_XLARGE":
					{
						dehumidifierTypeVarValue = ">>";
					}
					break;
				case "DEHUMIDIFIER_XXLARGE":
					{
						dehumidifierTypeVarValue = ">>>";
					}
					break;
				case "DEHUMIDIFIER_ENV_CONTROL":
					{
						dehumidifierTypeVarValue = "AC";
					}
					break;
				case "DEHUMIDIFIER_BOOSTER":
					{
						dehumidifierTypeVarValue = "B";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT_SMALL":
					{
						dehumidifierTypeVarValue = "D<";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT":
					{
						dehumidifierTypeVarValue = "D";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT_LARGE":
					{
						dehumidifierTypeVarValue = "D>";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT_2K":
					{
						dehumidifierTypeVarValue = "DT2K";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT_3K":
					{
						dehumidifierTypeVarValue = "DT3K";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT_5K":
					{
						dehumidifierTypeVarValue = "DT5K";
					}
					break;
				case "DEHUMIDIFIER_DESICCANT_9K":
					{
						dehumidifierTypeVarValue = "DT9K";
					}
					break;
			}
			// The old value is replaced with the new value
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_DEHUMIDIFIER_TYPE, dehumidifierTypeVarValue);
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_DEHUMIDIFIER_DAYS, sector.EquipmentDays);
		}

		/// <summary>
		/// Routes a reference line to the ridge vent, off-ridge vent or gutter setup by type. Any
		/// other type leaves the runtime object unchanged, and only ridge vents use the shared
		/// subtractVentFromRidge dictionary.
		/// </summary>
		private void SetupRefLineRuntimeObj(RefLine rl, ScripterRuntimeObject runtimeObj, string type, Dictionary<SktID, double> subtractVentFromRidge, ref bool corrupt)
		{
			if (rl == null)
			{
				corrupt = true;
				return;
			}

			switch (type)
			{
				case SCRIPT_MT_ROOF_VENT_RIDGE:
					{
						SetupRidgeVentRuntimeObj(rl, runtimeObj, subtractVentFromRidge, ref corrupt);
					}
					break;
				case SCRIPT_MT_ROOF_VENT_OFFRIDGE:
					{
						SetupOffRidgeVentRuntimeObj(rl, runtimeObj, ref corrupt);
					}
					break;
				case SCRIPT_MT_RAIN_GUTTER:
					{
						SetupRainGutterRuntimeObj(rl, runtimeObj, ref corrupt);
					}
					break;
			}
		}

		/// <summary>
		/// Ties a ridge vent to its roof line and the two faces on either side, then adds the
		/// vent's length to a per-ridge total.
		/// </summary>
		private void SetupRidgeVentRuntimeObj(RefLine rl, ScripterRuntimeObject runtimeObj, Dictionary<SktID, double> subtractVentFromRidge, ref bool corrupt)
		{
			if (rl == null)
			{
				corrupt = true;
				return;
			}

			// Connect RefLine to RoofWireLine that it's attached to
			SktID RWLineID = rl.AttachedToObjId;
			RoofWireLine rwLine = GetSktObjById(RWLineID) as RoofWireLine;
			// Ignore if RoofWireLine is missing
			if (rwLine == null)
			{
				corrupt = true;
				return;
			}

			// Ignore vents attached to other than ridges
			if (rwLine.LineType != RoofWireLineType.Ridge &&
				rwLine.LineType != RoofWireLineType.Ridge)
			{
				corrupt = true;
				return;
			}

			// Ignore if there is no valid RoofWireFace on either side
			RoofWireFaces rwfl = rwLine.GetConnectedFaces();
			// Exactly two non-null faces are needed because they fill the two separate FACE1 and
			// FACE2 slots.
			if (rwfl.Count != 2 || rwfl[0] == null || rwfl[1] == null)
			{
				corrupt = true;
				return;
			}

			SktID rwf1ID = rwfl[0].ID;
			SktID rwf2ID = rwfl[1].ID;
			SktID rwlID = rwLine.ID;

			runtimeObj.SetAutoSelectIDs((long)rwf1ID);
			runtimeObj.SetAutoSelectIDs((long)rwf2ID);
			runtimeObj.SetAutoSelectIDs((long)rwlID);

			// Connect the RoofFaces
			runtimeObj.SetAssociation((long)rwf1ID, SCRIPT_ASSOC_FACE1);
			runtimeObj.SetAssociation((long)rwf2ID, SCRIPT_ASSOC_FACE2);
			runtimeObj.SetAssociation((long)rwlID, SCRIPT_ASSOC_RIDGE);

			// Record an adjustment to remove from the ridge measurement
			double lf;
			// The vent's LF variable is the amount subtracted from the ridge.
			rl.GetVariable("LF", out lf, null, false);

			// Totals build up per ridge line ID across all vents: vents of 4 and 6 on the same
			// ridge leave 10 stored for that ridge.
			if (subtractVentFromRidge.TryGetValue(rwlID, out double currVal))
			{
				subtractVentFromRidge[rwlID] = currVal + lf;
			}
			else
			{
				subtractVentFromRidge.Add(rwlID, lf);
			}

			// Changes the sketch RefLine itself, giving it the ridge vent width and color and
			// forcing dimensions on.
			rl.Width = RefLine.DefaultRidgeVentWidth;
			rl.LineColor = RefLine.DefaultRidgeVentColor;
			rl.ForceDims = true;

			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
		}

		/// <summary>
		/// Needs the attached ID to resolve to a RoofWireFace, which becomes both the association
		/// and the auto-selected object.
		/// </summary>
		private void SetupOffRidgeVentRuntimeObj(RefLine rl, ScripterRuntimeObject runtimeObj, ref bool corrupt)
		{
			if (rl == null)
			{
				corrupt = true;
				return;
			}

			// Connect RefLine to RoofWireFace that it's attached to
			SktID RWLineID = rl.AttachedToObjId;
			RoofWireFace rwFace = GetSktObjById(RWLineID) as RoofWireFace;
			// Ignore if RoofWireFace is missing
			if (rwFace == null)
			{
				corrupt = true;
				return;
			}

			SktID rwfID = rwFace.ID;

			runtimeObj.SetAutoSelectIDs((long)rwfID);
			runtimeObj.SetAssociation((long)rwfID, SCRIPT_ASSOC_FACE);

			rl.Width = RefLine.DefaultOffRidgeVentWidth;
			rl.LineColor = RefLine.DefaultOffRidgeVentColor;
			rl.ForceDims = true;

			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
		}

		/// <summary>
		/// Needs the attached ID to resolve to a roof line of type Edge. That line becomes the EDGE
		/// association and the auto-selected object, and the line gets the gutter width and color.
		/// </summary>
		private void SetupRainGutterRuntimeObj(RefLine rl, ScripterRuntimeObject runtimeObj, ref bool corrupt)
		{
			if (rl == null)
			{
				corrupt = true;
				return;
			}

			// Connect RefLine to RoofWireLine that it's attached to
			SktID RWLineID = rl.AttachedToObjId;
			RoofWireLine rwLine = GetSktObjById(RWLineID) as RoofWireLine;
			// Ignore if RoofWireLine is missing
			if (rwLine == null)
			{
				corrupt = true;
				return;
			}

			// Ignore gutters attached to other than eaves
			if (rwLine.LineType != RoofWireLineType.Edge)
			{
				corrupt = true;
				return;
			}

			SktID rwlID = rwLine.ID;

			runtimeObj.SetAutoSelectIDs((long)rwlID);
			runtimeObj.SetAssociation((long)rwlID, SCRIPT_ASSOC_EDGE);

			rl.Width = RefLine.DefaultGutterWidth;
			rl.LineColor = RefLine.DefaultGutterColor;
			rl.ForceDims = true;

			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
		}

		/// <summary>
		/// A parapet adds no variables; it only records one horizontal edge per surface in
		/// parapetEdges. An exterior surface gets trim-available 0 and the exterior major type.
		/// Other types do nothing.
		/// </summary>
		private static void SetupExteriorSurfaceRuntimeObj(ExteriorSurface surface, ScripterRuntimeObject runtimeObj, string type, Dictionary<SktID, LineSeg> parapetEdges, ref bool corruptObj)
		{
			if (surface == null)
			{
				corruptObj = true;
				return;
			}

			switch (type)
			{
				case SCRIPT_MT_PARAPET:
					{
						Polygon poly = surface.GetSurfacePolyCopy();
						// A null or empty copy, as judged by NullOrEmpty with 4, marks the surface
						// corrupt and records no edge.
						if (Polygon.NullOrEmpty(poly, 4))
						{
							corruptObj = true;
							return;
						}

						// Gather a dictionary of horizontal edges to be used to match eaves
						for (int i = 0; i < poly.Count - 1; ++i)
						{
							PointD pt1 = poly[i];
							PointD pt2 = poly[i + 1];

							// An edge is horizontal when both ends have equal Z within
							// SktMathExt.EQ. For a quad whose edges 0-1 and 2-3 are both level,
							// the entry ends up holding 2-3.
							if (SktMathExt.EQ(pt1.Z, pt2.Z))
							{
								LineSeg ls = new LineSeg(pt1, pt2);
								// A later horizontal edge of the same surface replaces an
								// earlier one.
								parapetEdges[surface.ID] = ls;
							}
						}
					}
					break;
				case SCRIPT_MT_EXTERIOR_SURFACE:
					{
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_EXT_SURFACE_TRIM_AVAIL, 0);
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, "EXTERIOR");
					}
					break;
			}
		}

		/// <summary>
		/// Marks material shapes as exterior items with trim available, set to 1, unlike plain
		/// exterior surfaces, which get 0.
		/// </summary>
		private static void SetupMaterialShapeRuntimeObj(MaterialShape matShape, ScripterRuntimeObject runtimeObj, ref bool corruptObj)
		{
			if (matShape == null)
			{
				corruptObj = true;
				return;
			}

			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_EXT_SURFACE_TRIM_AVAIL, 1);
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, "EXTERIOR");
		}

		/// <summary>
		/// Sets up a sector. The hole flags are written first, then interior-level links, then
		/// type-specific work, and the sector data is serialized last. Early returns on corruption
		/// skip serialization.
		/// </summary>
		private void SetupSectorRuntimeObj(Sector sector, ScripterRuntimeObject runtimeObj, string type, Dictionary<SktID, SktID> idToWireFrameGroupID, ref bool corruptObj)
		{
			if (sector == null)
			{
				corruptObj = true;
				return;
			}

			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_SECTOR_HOLE, sector.Hole ? "1" : "0");
			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_SECTOR_FLOORING_HOLE, sector.FlooringHole ? "1" : "0");

			Level lvl = sector.GetLevel();
			// Sectors on exterior levels, or with no level, skip the structure, room and zone
			// links.
			if (lvl != null && !lvl.IsExteriorLevel)
			{
				// Create the Sector to Structure association.
				runtimeObj.SetAssociation((long)sector.GetStructure().ID, SCRIPT_ASSOC_STRUCTURE);

				// Look for a Room object (the interior Sector's ContainGroup). If found Associate the Sector to it 
				// and the WaterMitigationZone.
				Room room = GetSktObjById(sector.ContainGroupID) as Room;
				if (room != null)
				{
					runtimeObj.SetAssociation((long)room.ID, SCRIPT_ASSOC_ROOM);

					// The zone link is added only when the room holds a valid zone ID.
					if (room.WaterMitigationZoneId.IsValid())
					{
						runtimeObj.SetAssociation((long)room.WaterMitigationZoneId, SCRIPT_ASSOC_ZONE);
					}
				}
				else
				{
					// An interior sector whose container is not a Room is corrupt and returns
					// before any type-specific variables or serialization.
					corruptObj = true;
					return;
				}
			}

			switch (type)
			{
				case SCRIPT_MT_SKYLIGHT:
				case SCRIPT_MT_SOLAR_PANEL:
					{
						// Look for the face that we're on based upon ContainWireFace ID. When we find
						// the face w/ the correct ContainWireFace then associate w/ it.
						RoofWireFace face = lvl.GetAllRoofWireFaces().
							FirstOrDefault(f => f.FaceID == sector.ContainWireFace);

						if (face != null)
						{
							SktID faceID = face.ID;
							runtimeObj.SetAssociation((long)faceID, SCRIPT_ASSOC_FACE);
							runtimeObj.SetAutoSelectIDs((long)faceID);

							// Connect the skylight to the RoofWireFrameGroup under which it lives
							Base group = face.GetFirstParentOfType(TypeID.Roof2);
							if (group != null)
							{
								SktID groupID = group.ID;
								runtimeObj.SetAssociation((long)groupID, SCRIPT_ASSOC_GROUP);

								// Add mapping between sector ID and frame group ID for use later to create measurement labels
								// for skylight areas and pitch
								idToWireFrameGroupID.Add((SktID)runtimeObj.ID, groupID);
							}
						}
						else
						{
							// A missing face marks the object corrupt, but execution still
							// continues to the major type and the serialization at the end.
							corruptObj = true;
						}

						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
					}
					break;

				case SCRIPT_MT_CHIMNEY:
				case SCRIPT_MT_PARAPET_CAP:
					{
						// Uses an out parameter, so this call resets corruptObj to false before it
						// looks for faces.
						ConnectSectorToPredominantFace(sector, runtimeObj, out corruptObj);
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
					}
					break;
				case SCRIPT_MT_WALL_VENT:
					{
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, "EXTERIOR");
					}
					break;
				case SCRIPT_MT_FLOOR_REF_AREA:
					{
						runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_INTERIOR);
					}
					break;
				case SCRIPT_MT_INTERIOR_SINK_DOUBLE:
				case SCRIPT_MT_INTERIOR_SINK_SINGLE:
					{
						// Sinks get no major type here, only the list of overlapping cabinets.
						ShowWithCabinets(sector, runtimeObj);
					}
					break;
				case SCRIPT_MT_AIR_MOVER:
					{
						// Each equipment type needs a Room container. Without one it is corrupt
						// and returns before its variables are written or the sector is
						// serialized.
						if (!(GetSktObjById(sector.ContainGroupID) is Room))
						{
							corruptObj = true;
							return;
						}

						AddOrChangeAirMoverObjVars(sector, runtimeObj);
					}
					break;
				case SCRIPT_MT_DEHUMIDIFIER:
					{
						if (!(GetSktObjById(sector.ContainGroupID) is Room))
						{
							corruptObj = true;
							return;
						}

						AddOrChangeDehumidifierObjVars(sector, runtimeObj);
					}
					break;
				case SCRIPT_MT_AIR_SCRUBBER:
					{
						if (!(GetSktObjById(sector.ContainGroupID) is Room))
						{
							corruptObj = true;
							return;
						}

						AddOrChangeAirScrubberObjVars(sector, runtimeObj);
					}
					break;
			}

			// Runs for every type that reaches the end, including a skylight marked corrupt
			// because its face was missing.
			SerializbrimeRelObjectData(sector, runtimeObj);
		}

		/// <summary>
		/// Finds the cabinet and vanity sectors on the same level whose XY bounding boxes overlap
		/// the sink's within 0.001. Only boxes are compared, not polygons.
		/// </summary>
		private void ShowWithCabinets(Sector sector, ScripterRuntimeObject runtimeObj)
		{
			Level lfl = sector.GetLevel();
			if (lfl != null)
			{
				List<long> idsToShowWith = null;
				BoundingCube compareBounds = sector.InteriorPolygon.GetBoundingCube();
				foreach (Sector sFile in lfl.GetSectors())
				{
					if (sFile != sector)
					{
						string sType = sFile.PIElementType;

						if (sType == "CABINET_UPPER" ||
							sType == "CABINET_LOW" ||
							sType == "CABINET_FULL" ||
							sType == "CABINET_ISLAND" ||
							sType == "VANITY_LOW")
						{
							if (sFile.InteriorPolygon.GetBoundingCube().OverlapsXY(compareBounds, 0.001))
							{
								// The list is created only on the first match, so
								// SetShownWithOtherIDs is called only when at least one cabinet
								// overlaps.
								if (idsToShowWith == null)
								{
									idsToShowWith = new List<long>();
								}
								idsToShowWith.Add((long)sFile.ID);
							}
						}
					}
				}
				if (idsToShowWith != null)
				{
					runtimeObj.SetShownWithOtherIDs(idsToShowWith);
				}
			}
		}

		/// <summary>
		/// Chooses the roof faces for a chimney or parapet cap. The first choice is every face that
		/// shares at least one vertex with the sector in XY. If there is none, it takes the first
		/// face for which IsPolyInsidePoly reports true with the sector polygon.
		/// </summary>
		private static void ConnectSectorToPredominantFace(Sector sector, ScripterRuntimeObject runtimeObj, out bool corruptObj)
		{
			corruptObj = false;
			Polygon p = sector.InteriorPolygon;
			if (p == null)
			{
				corruptObj = true;
				return;
			}

			var sectorVertices = new List<PointD>(p);
			Level lfl = sector.GetLevel();
			List<RoofWireFace> predominantFaces = new List<RoofWireFace>();
			foreach (RoofWireFace rwf in lfl.GetAllRoofWireFaces())
			{
				var faceVertices = new List<PointD>(rwf.GetPoly());
				bool breakOut = false;
				foreach (PointD v1 in sectorVertices)
				{
					foreach (PointD v2 in faceVertices)
					{
						// X and Y are compared on their own with CompareDoubles and Z is ignored,
						// so a face counts once it shares any single vertex in plan.
						if (SktMath.CompareDoubles(v1.X, v2.X) == 0 && SktMath.CompareDoubles(v1.Y, v2.Y) == 0)
						{
							predominantFaces.Add(rwf);
							// One shared vertex is enough, so each face is added at most once.
							breakOut = true;
							break;
						}
					}
					if (breakOut)
					{
						break;
					}
				}
			}

			// The containment fallback runs only when no face shares a vertex, and it stops at the
			// first match.
			if (predominantFaces.Count == 0)
			{
				foreach (RoofWireFace rwf in lfl.GetAllRoofWireFaces())
				{
					if (rwf.GetPoly().IsPolyInsidePoly(p))
					{
						predominantFaces.Add(rwf);
						break;
					}
				}
			}

			// Only the first face gets the FACE association, but every face found is
			// auto-selected. With no match there is no association and corruptObj stays false.
			if (predominantFaces.Count > 0)
			{
				RoofWireFace mainFace = predominantFaces[0];
				if (mainFace != null)
				{
					runtimeObj.SetAssociation((long)mainFace.ID, SCRIPT_ASSOC_FACE);
				}

				foreach (RoofWireFace rwf in predominantFaces)
				{
					runtimeObj.SetAutoSelectIDs((long)rwf.ID);
				}
			}
		}

		/// <summary>
		/// A fence only needs to be non-null; it gets the exterior major type and no associations.
		/// </summary>
		private static void SetupFenceRuntimeObj(Fence fence, ScripterRuntimeObject runtimeObj, ref bool corruptObj)
		{
			if (fence == null)
			{
				corruptObj = true;
				return;
			}

			runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, "EXTERIOR");
		}

		/// <summary>
		/// A non-null room goes through three steps in this order: variables, then associations,
		/// then auto-select IDs.
		/// </summary>
		private static void SetupRoomRuntimeObj(Room room, ScripterRuntimeObject runtimeObj, ref bool corruptObj)
		{
			if (room == null)
			{
				corruptObj = true;
				return;
			}

			AddOrChangeRoomRuntimeObjVars(room, runtimeObj);
			SetupRoomRuntimeObjAssociations(room, runtimeObj);
			SetupRoomRuntimeObjAutoSelectIDs(room, runtimeObj);
		}
		#endregion Setup runtime objs
	}
}
