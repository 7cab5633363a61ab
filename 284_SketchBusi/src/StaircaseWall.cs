/*
 * Models a wall that borders one or two staircases and works out how its surfaces open around the
 * stair. For side, front and back positions it builds polygons from the stair geometry: side
 * cut-outs, back-open quads, under-stair step profiles and an open-wall framing outline. Railing
 * and baluster properties are not kept on the wall. They are routed to a wall opening attached at
 * both wall ends, or to the surfaces that face a staircase. Rail data from older files is read
 * into the _temp fields during Read (Version ≤ 122) and moved into SharedBalusterProps later, in
 * ConvertClientData, once rooms and openings exist.
 */
using System;
using System.Collections.Generic;
using Sketch.Utils;
using Sketch.Sys;
using Sketch.Data;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.Busi
{
				/// <summary>
				/// Only _wallType (the full, missing, missing-above-stairs or partial-missing
				/// choice) and PartialMissingWallHeight are written by this class; everything else
				/// is derived from the adjoining stairs or held in rail props.
				/// </summary>
				[Serializable]
				public class StaircaseWall : Wall
				{
								/// <summary>
								/// Copied in CopyFrom and exposed through BelongToRoomUnder; no
								/// geometry in this class reads it.
								/// </summary>
								private bool _belongToRoomUnder;
								/// <summary>
								/// The _temp fields hold rail settings from old streams until
								/// ConvertClientData copies them into an opening or surfaces; Write
								/// in this class does not emit them.
								/// </summary>
								private bool _tempHasRail;
								private double _tempHH;
								private RailFramingConstructionType _tempRailConstruction;
								private string _tempHandrail;
								private string _tempBalusters;
								private string _tempNewels;
								private string _tempFalseCapTreads;
								private string _tempFittings;
								private string _tempRailingShoe;
								private string _tempWallCap;
								private string _tempVolute;
								private int _tempNumNewels;
								private int _tempNumFittings;
								private double _tempNewelHeight;

								/// <summary>
								/// Base ids are added first and this type's id last, so the set
								/// answers IsA for both Wall and StaircaseWall.
								/// </summary>
								protected static new void AddToTypeIDs(TypeIDs typeIDs)
								{
												Wall.AddToTypeIDs(typeIDs);
												typeIDs.Add(TypeID.StaircaseWall);
								}

								/// <summary>
								/// Built once per process and shared by every instance through the
								/// base constructor.
								/// </summary>
								private static readonly TypeIDs _typeIDs = InitTypeIDs();
								private static TypeIDs InitTypeIDs()
								{
												TypeIDs typeIDs = new TypeIDs();
												AddToTypeIDs(typeIDs);
												return typeIDs;
								}

								/// <summary>
								/// Defaults to a full wall with code "RW"; while the container is
								/// reading, Name is left for the stream to supply instead of being
								/// forced to the code.
								/// </summary>
								public StaircaseWall(ObjectsContainer container, SktID objID)
								: base(container, TypeID.StaircaseWall, objID, _typeIDs)
								{
												_wallType = StaircaseWallType.FULL;

												SetPrefOptionsToDefaults();

												_belongToRoomUnder = false;
												Code = "RW";
												if (!container.IsReading)
																Name = Code;
								}

								/// <summary>
								/// Returns a segment that starts at one end of the first step's
								/// edge and points along the wall normal; the end and direction
								/// flip together when the step vector is not equal to the normal.
								/// </summary>
								private LineSeg GetSurfaceBottomLine(Staircase pStairs)
								{
												// bottom of slotted stair - that is, opposite side of the wall - onto which underside surface is projected downward...
												PointD[] stepPts = new PointD[2];
												// Only the two step points are used here; the out
												// step vector is ignored.
												pStairs.GetStepPoints(stepPts, out PointD pt);
												LineSeg ls = new LineSeg(stepPts[0], stepPts[1]);
												PointD vec = ls.GetVector();

												PointD normal = GetNormal();
												int index = 0;
												// Exact vector equality decides the case; any
												// mismatch, not just an exact reversal, selects the
												// other endpoint and negates the vector.
												if (normal != vec)
												{
																index = index.Other();
																vec = -vec;
												}

												PointD ptBot = ls.GetPoint(index);
												return new LineSeg(ptBot, ptBot + vec);
								}

								/// <summary>
								/// Cuts the stair shape against this side's surface line
								/// (missingAboveStairs false) and thins vertical edges before
								/// storing it as the under-stairs polygon; a null intersection
								/// leaves the surface unchanged.
								/// </summary>
								public void UpdateUnderStairSurfaces(Staircase pStairs, int side)
								//sets under stair polys for each surface
								{
												//get surface line and clip poly to it...
												LineSeg ls = GetSurface(side).GetSurfaceLine();
												Polygon p0 = pStairs.IntersectStairs(ls, Thickness, true, false, PartialMissingWallHeight);
												if (p0 == null)
																return;

												PointD lp0 = ls.P0;
												PointD lp1 = ls.P1;

												//go around poly and any points that are on the vertical lines of the wall up until the max riser height, remove "upper" points...
												for (int a = 0; a < p0.Count; a++)
												{
																PointD gp0 = p0[a];
																// Points that sit on either end of the surface line
																// in XY are the wall ends and are always kept.
																if (gp0.IsEqualByDistanceXY(lp0) || gp0.IsEqualByDistanceXY(lp1)) continue; //this one is ok

																//if the prev or next point is in line vertically (same xy, different z), then possibly remove the either this or the prev/next point...
																PointD gpNext = p0.CircGetPoint(a + 1);
																PointD gpPrev = p0.CircGetPoint(a - 1);
																int index = -1;


																// When a neighbour shares this point's XY, the
																// higher of the pair is removed; e.g. this point at
																// z 0 and the next at z 300 removes the next one,
																// while this at z 300 and next at z 0 removes this
																// one.
																if (gpNext.IsEqualByDistanceXY(gp0))
																				index = (gpNext.Z > gp0.Z) ? p0.CircIndex(a + 1) : a;
																else if (gpPrev.IsEqualByDistanceXY(gp0))
																				index = (gpPrev.Z > gp0.Z) ? p0.CircIndex(a - 1) : a;

																// Removing shifts later points down one slot, so the
																// point that moves into slot a is not examined again
																// on this pass.
																if (index > -1) //there is something to remove, like an extra point on the vertical portion...
																				p0.RemovePoint(index);

												}

												GetSurface(side).SetUnderStairsPoly(p0);
								}

								/// <summary>
								/// Used for walls running alongside the flight; the partial-missing
								/// type passes the missingAboveStairs flag and
								/// PartialMissingWallHeight into the stair intersection.
								/// </summary>
								private void MakeSideSurfaceOpen(Staircase pStairs, int side)
								{
												bool missingAboveStairs = _wallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS;
												if (IsArcedWall)
												{
																// Arced walls are handled segment by segment, each
																// cut by its polygon's first side.
																Polygons polys = GetSurface(side).GetArcedSurfacePolys();

																for (int a = 0; a < polys.Count; a++)
																{
																				Polygon pOrg = polys[a];
																				Polygon p = pStairs.IntersectStairs(pOrg.GetSide(0), Thickness, true, missingAboveStairs, PartialMissingWallHeight);
																				// At least three points are needed for an area;
																				// anything less means the stairs miss this segment.
																				if (p != null && p.Count > 2)
																								polys[a] = p;
																				else
																								//the stairs don't actually cross this portion of the wall, just make it flat at the bottom for now...
																								polys[a].SetZs(pOrg.P0.Z);
																}

																GetSurface(side).SetArcedSurfacePolys(polys);
												}
												else
												{
																// A straight wall keeps its existing surface when
																// the intersection is null or has fewer than three
																// points.
																Polygon p = pStairs.IntersectStairs(GetSurface(side).GetSurfaceLine(), Thickness, true, missingAboveStairs, PartialMissingWallHeight);
																if (p != null && p.Count > 2)
																				GetSurface(side).SetStairsPoly(p);
												}
								}

								/// <summary>
								/// Front-position wall: the surface becomes the untrimmed back-open
								/// quad from GetBackSurfaceOpenPoly.
								/// </summary>
								private void MakeBackSurfaceOpen(Staircase pStairs, int side)
								{
												GetSurface(side).SetSurfacePoly(GetBackSurfaceOpenPoly(pStairs, side, false));
								}

								/// <summary>
								/// Back-position wall: the whole wall is opened with a standard
								/// opening over its 0..1 span and zero thickness. _wallType is
								/// assigned directly, so the WallType setter and base.SetIsMissing
								/// are not run here.
								/// </summary>
								private void MakeFrontSurfaceOpen()
								{
												_wallType = StaircaseWallType.MISSING;
												AddOpening(0, 1, WOPTypeID.SKT_WOP_STANDARD);
												SetThickness(0, true);
								}

								/// <summary>
								/// Builds a quad between the surface line's two ends at their own Z
								/// and at the height of the top slotted riser. That height is the
								/// first step point plus the step vector times the riser count;
								/// e.g. 14 risers with trimming on the stair's own side uses 13
								/// steps.
								/// </summary>
								private Polygon GetBackSurfaceOpenPoly(Staircase pStairs, int side, bool trimToTopRiser)
								{
												//figure out top and bottom heights - ie where steps are coming up to on the first (bottom-most riser) 
												LineSeg lsWall = GetSurface(side).GetSurfaceLine();

												int num = (int)pStairs.RiserCount;
												// Trimming drops one riser only when the staircase
												// lies on the side being built.
												if (trimToTopRiser && GetSide(pStairs.ID) == side)
																num -= 1;

												PointD[] pts = new PointD[2];
												pStairs.GetStepPoints(pts, out PointD step);
												step *= num;
												PointD ptTop = pts[0] + step; //on first slotted riser plane...
												// Side 0 starts the quad at line point 0 and side 1
												// at point 1, so the two sides get opposite
												// windings.
												int index = (side == 0) ? 0 : 1;
												PointD ptBot = lsWall.GetPoint(index);
												PointD ptBotTemp = lsWall.GetPoint(index.Other());

												PointD ptBot2 = ptBotTemp.SetZ(ptTop.Z);
												PointD ptTop2 = ptBot.SetZ(ptTop.Z);
												// At each end the lower of wall point and
												// riser-height point comes first, so the quad stays
												// ordered bottom-to-top even when the stairs top out
												// below the wall base.
												PointD p0 = (ptBot.Z < ptTop2.Z) ? ptBot : ptTop2;
												PointD p0Top = (ptBotTemp.Z < ptBot2.Z) ? ptBotTemp : ptBot2;
												PointD p1Top = (ptBotTemp.Z < ptBot2.Z) ? ptBot2 : ptBotTemp;
												PointD p1 = (ptBot.Z < ptTop2.Z) ? ptTop2 : ptBot;
												return new Polygon(p0, p0Top, p1Top, p1);
								}

								/// <summary>
								/// For a back wall whose type is missing-above-stairs, the display
								/// shows a copy of the riser-trimmed back-open quad instead of the
								/// stored surface polygon; only the staircase on the requested side
								/// is considered.
								/// </summary>
								public override Polygon GetSurfacePolyForDisplay(int side)
								{
												Staircase pStairs = GetStaircase(side);
												Polygon p;
												if (pStairs != null && GetWallPos(pStairs) == StaircaseWallPos.BACK)
																p = _wallType == StaircaseWallType.MISSING_ABOVE_STAIRS ?
																				new Polygon(GetBackSurfaceOpenPoly(pStairs, side, true)) : GetSurfacePoly(side);
												else
																p = GetSurfacePoly(side);

												return p;
								}

								/// <summary>
								/// Writes the temps into the first overlapping opening whose ends
								/// are both attached to this wall's vertices, then stops; with no
								/// such opening nothing is written.
								/// </summary>
								private void CopyRailTempsToOpening()
								{
												//get staircase opening overlapping this wall...
												foreach (WallOpening wo in GetAllOverlappingWallOpenings())
												{
																if (wo.IsEndAttachedToVertex(this, 0)
																				&& wo.IsEndAttachedToVertex(this, 1))
																{
																				//this is the correct wall we need to set...
																				SharedBalusterProps rp = wo.RailProps;
																				SetSharedBalusterProps(rp);
																				return;
																}
												}
								}

								/// <summary>
								/// Order matters: HandleFittingConversion replaces the Fittings
								/// list before NumFittings is stored on its first entry, so when
								/// the fittings temp was "NONE_OPTION" the list is empty and the
								/// count is dropped.
								/// </summary>
								private void SetSharedBalusterProps(SharedBalusterProps props)
								{
												props.HasRail = _tempHasRail;
												props.HandrailHeight = _tempHH;
												props.RailConstruction = _tempRailConstruction;
												props.Handrail = _tempHandrail;
												HandleBalusterConversion(props);
												props.Newels = _tempNewels;
												HandleFittingConversion(props);
												props.FalseCapTreads = _tempFalseCapTreads;
												props.RailingShoe = _tempRailingShoe;
												props.WallCap = _tempWallCap;
												props.Volute = _tempVolute;
												props.NumNewels = _tempNumNewels;
												if (props.Fittings.Count > 0)
																props.Fittings[0].NumFittings = _tempNumFittings;
												props.NewelHeight = _tempNewelHeight;
								}

								/// <summary>
								/// A "NONE_OPTION" baluster temp yields an empty list; any other
								/// code yields one Baluster with fixed count, option count and
								/// spacing values.
								/// </summary>
								private void HandleBalusterConversion(SharedBalusterProps props)
								{
												Balusters bals = new Balusters();
												if (_tempBalusters != "NONE_OPTION")
												{
																Baluster bal = new Baluster
																{
																				BalusterType = _tempBalusters,
																				NumBalusters = 100,
																				NumBalustersOptions = SktBalusterOptions.Count,
																				BalusterSpacing = 508
																};
																bals.Add(bal);
												}

												props.Balusters = bals;
								}

								/// <summary>
								/// The new fitting starts with a count of 0; SetSharedBalusterProps
								/// overwrites it from the temp afterwards.
								/// </summary>
								private void HandleFittingConversion(SharedBalusterProps props)
								{
												Fittings fitts = new Fittings();
												if (_tempFittings != "NONE_OPTION")
												{
																Fitting fit = new Fitting
																{
																				FittingType = _tempFittings,
																				NumFittings = 0
																};
																fitts.Add(fit);
												}

												props.Fittings = fitts;
								}

								/// <summary>
								/// Each side whose room is a staircase gets the same temp values in
								/// its surface RailProps.
								/// </summary>
								private void CopyRailTempsToSurf()
								{
												for (int i = 0; i < 2; i++)
												{
																Room r = GetRoom(i);
																if (r != null && r.IsA(TypeID.Staircase))
																{
																				SharedBalusterProps rp = GetSurface(i).RailProps;
																				SetSharedBalusterProps(rp);
																}
												}
								}

								/// <summary>
								/// Looks for a staircase on side 0, then side 1, and returns true
								/// only when the wall normal is at a right angle to the stair
								/// orientation, i.e. the wall runs along the flight.
								/// </summary>
								private bool ConvertSideWallCheck()
								{
												bool convert = false;
												int side = 0;
												Room r = GetRoom(side);
												if (r == null || !r.IsA(TypeID.Staircase))
												{
																side = side.Other();
																r = GetRoom(side);
												}

												if (r == null || !r.IsA(TypeID.Staircase))
																return false;

												Staircase pStair = (Staircase)r;
												PointD normal = GetNormal();
												PointD orientation = pStair.GetOrientation();
												if (normal.IsRightAngleTo(orientation))
																convert = true;

												return convert;
								}

								/// <summary>
								/// Each value is seeded with a default before its ReadField call,
								/// and the ref result is what ends up in the temp.
								/// </summary>
								private void ReadOldRailDataToTemps(InStream stream)
								{
												_tempHasRail = false;
												stream.ReadBool(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HAS_BALUSTRADE, ref _tempHasRail);
												_tempHH = 4572;
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL_HEIGHT, ref _tempHH);
												int ht = 0;
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_RAILING_CONSTRUCTION, ref ht);
												// The stored int is cast to the enum without a range
												// check.
												_tempRailConstruction = (RailFramingConstructionType)ht;

												// Handrail, balusters and newels default to base
												// framing material codes; the other parts default to
												// "NONE_OPTION".
												string s = FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_ST);
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL, ref s);
												_tempHandrail = s;
												s = FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_ST);
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_BALUSTERS, ref s);
												_tempBalusters = s;
												s = FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_ST);
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NEWELS, ref s);
												_tempNewels = s;
												s = "NONE_OPTION";
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_FITTINGS, ref s);
												_tempFittings = s;
												s = "NONE_OPTION";
												stream.ReadField(SketchTag.ATTR_SKT_FN_FALSE_CAP_TREADS, ref s);
												_tempFalseCapTreads = s;
												s = "NONE_OPTION";
												stream.ReadField(SketchTag.ATTR_SKT_FN_RAILING_SHOE, ref s);
												_tempRailingShoe = s;
												s = "NONE_OPTION";
												stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_CAP, ref s);
												_tempWallCap = s;
												s = "NONE_OPTION";
												stream.ReadField(SketchTag.ATTR_SKT_FN_RAILING_VOLUTE, ref s);
												_tempVolute = s;

												_tempNumNewels = 2;
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NUM_NEWELS, ref _tempNumNewels);
												// The fitting count has no seed here, so it keeps
												// whatever the field already held.
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NUM_FITTINGS, ref _tempNumFittings);
												_tempNewelHeight = 4572;
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_NEWEL_HEIGHT, ref _tempNewelHeight);
								}

								/// <summary>
								/// Reports the room hide and outline flags, so staircase walls
								/// follow the room visibility settings.
								/// </summary>
								protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
								{
												hide = SelectiveViewFlags.ROOMS_HIDE;
												outline = SelectiveViewFlags.ROOMS_OUTLINE;
												return true;
								}

								/// <summary>
								/// A HIDE mode draws nothing. For a side wall that is missing above
								/// the stairs, and without the special flag, it first draws the
								/// first edge of each surface polygon; the base display always runs
								/// afterwards.
								/// </summary>
								public override void PlanDisplay(DisplayParams dp)
								{
												SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
												if (mode == SelectiveViewMode.HIDE)
																return;

												StaircaseWallPos pos = GetWallPos();

												if (_wallType == StaircaseWallType.MISSING_ABOVE_STAIRS && pos == StaircaseWallPos.SIDE && !IsSpecialFlagSet(dp))
												{
																// The current line style is saved so it can be
																// restored after the per-side dashing.
																RenderLineStyle ls = dp.engine.GetLineStyle();
																for (int i = 0; i < 2; i++)
																{
																				Polygons polys;
																				bool noRoom = IDMethods.IsNone(GetRoomID(i));

																				if (IsArcedWall)
																				{
																								polys = GetSurfacePolys(i);
																				}
																				else
																				{
																								polys = new Polygons();
																								polys.Add(GetSurfacePoly(i));
																				}

																				// A side with no room is drawn dashed; outline mode
																				// uses the hidden-line colour and other modes the
																				// stair-surface colour.
																				dp.engine.SetLineStyle(noRoom ? RenderLineStyle.RLS_DASH : ls);
																				DrawProps dprop = DrawProps.GetDrawProp(mode == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.STAIRS_SURFACE);
																				dp.engine.SetPenColor(dprop.LineColor);
																				foreach (Polygon p in polys)
																				{
																								dp.engine.Line(p.P0, p.P1);
																				}
																}

																dp.engine.SetLineStyle(ls);
												}

												base.PlanDisplay(dp);
								}

								/// <summary>
								/// Fails if the base copy fails or the source is not a
								/// StaircaseWall; otherwise copies the type, flag, all rail temps
								/// and the partial height.
								/// </summary>
								protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
								{
												if (!base.CopyFrom(srcObj, fixup, pPath))
																return false;

												if (!srcObj.IsA(TypeID.StaircaseWall))
																return false;

												StaircaseWall sw = (StaircaseWall)srcObj;
												_wallType = sw._wallType;
												_belongToRoomUnder = sw._belongToRoomUnder;
												_tempHasRail = sw._tempHasRail;
												_tempHH = sw._tempHH;
												_tempRailConstruction = sw._tempRailConstruction;
												_tempHandrail = sw._tempHandrail;
												_tempBalusters = sw._tempBalusters;
												_tempNewels = sw._tempNewels;
												_tempFalseCapTreads = sw._tempFalseCapTreads;
												_tempFittings = sw._tempFittings;
												_tempRailingShoe = sw._tempRailingShoe;
												_tempWallCap = sw._tempWallCap;
												_tempVolute = sw._tempVolute;
												_tempNumNewels = sw._tempNumNewels;
												_tempNumFittings = sw._tempNumFittings;
												_tempNewelHeight = sw._tempNewelHeight;

												PartialMissingWallHeight = sw.PartialMissingWallHeight;

												return true;
								}

								/// <summary>
								/// Existing values act as defaults for the wall type and height
								/// tags. Old rail tags are read only for Version ≤ 122, ahead of
								/// ConvertClientData.
								/// </summary>
								public override bool Read(InStream stream)
								{
												if (!base.Read(stream))
																return false;

												int wt = (int)_wallType;
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_TYPE, ref wt);
												_wallType = (StaircaseWallType)wt;

												double d = PartialMissingWallHeight;
												stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_PARTIAL_MISSING_HEIGHT, ref d);
												PartialMissingWallHeight = d;

												if (Version <= 122)
																ReadOldRailDataToTemps(stream);

												return true;
								}

								/// <summary>
								/// Only the wall type (as an int) and the partial-missing height
								/// are written after the base fields.
								/// </summary>
								[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_STAIRCASE_WALL_TYPE", TypeOfData = SktTypeOfData.type_long, FullEnumName = "Sketch.Busi.StaircaseWallType")]
								public override void Write(OutStream stream)
								{
												base.Write(stream);
												stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_TYPE, (int)_wallType);
												stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_PARTIAL_MISSING_HEIGHT, PartialMissingWallHeight);
								}

								/// <summary>
								/// Adds the wall type and partial height to whatever the base class
								/// lists.
								/// </summary>
								public override void GetProperties(Properties props)
								{
												base.GetProperties(props);
												AddProperty(PropID.SC_WALL_TYPE, props);
												AddProperty(PropID.PartialMissingWallHeight, props);
								}

								/// <summary>
								/// Rail properties are handled before the switch and return early.
								/// They go to every opening attached at both ends and to every
								/// staircase-facing surface, and the returned result is from the
								/// last target set. That path adds no update flags of its own.
								/// </summary>
								public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
								{
												Result result = new Result();
												bool setValue = false;

												if (SharedBalusterProps.IsHandledProp(prop.ID))
												{
																//get staircase opening overlapping this wall...
																foreach (WallOpening wo in GetAllOverlappingWallOpenings())
																{
																				if (wo.IsEndAttachedToVertex(this, 0)
																								&& wo.IsEndAttachedToVertex(this, 1))
																				{
																								result = wo.RailProps.SetProperty(prop, ref updateFlags, dependentProps);
																				}
																}


																//also set these values on the surfaces facing a staircase...
																foreach (WallSurface ws in GetWallSurfaces())
																{
																				Room r = ws.GetRoom();
																				if (r != null && r.IsA(TypeID.Staircase))
																								result = ws.RailProps.SetProperty(prop, ref updateFlags, dependentProps);
																}

																return result;
												}

												switch (prop.ID)
												{
																case PropID.SC_WALL_TYPE:

																				// Goes through the WallType setter so the base
																				// missing state follows. Choosing partial-missing
																				// resets the height to the default.
																				WallType = (StaircaseWallType)prop.Value;
																				if (WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS)
																								PartialMissingWallHeight = DimDefs.DefaultParitialMissingWallHeight;

																				setValue = true;
																				break;

																case PropID.PartialMissingWallHeight:
																				PartialMissingWallHeight = ValidatePartialMissingWallHeight((double)prop.Value);
																				setValue = true;
																				break;

																default:
																				result = base.SetProperty(prop, ref updateFlags, dependentProps);
																				break;
												}

												// Only the two wall-level properties mark the wall
												// dirty and request single-object, measurement,
												// label and fake-it updates.
												if (setValue)
												{
																Dirty = true;
																updateFlags |= UpdateType.UPDATE_SINGLE_OBJECT;
																updateFlags |= UpdateType.MEASUREMENTS;
																updateFlags |= UpdateType.UPDATE_LABEL;
																updateFlags |= UpdateType.UPDATE_FAKE_IT;
												}

												return result;
								}

								private static double ValidatePartialMissingWallHeight(double value)
								{
												return value;
								}

								/// <summary>
								/// A rail property is read from the first opening attached at both
								/// ends. Otherwise each staircase-facing surface reads into the
								/// same prop, so prop.Value ends as the last surface's value.
								/// </summary>
								public override bool GetProperty(PropID id, Property prop)
								{
												if (SharedBalusterProps.IsHandledProp(id))
												{
																//get staircase opening overlapping this wall...
																foreach (WallOpening wo in GetAllOverlappingWallOpenings())
																{
																				if (wo.IsEndAttachedToVertex(this, 0)
																								&& wo.IsEndAttachedToVertex(this, 1))
																				{
																								return wo.RailProps.GetProperty(id, prop);
																				}
																}

																//get all wall surfaces....
																List<object> props = new List<object>();
																foreach (WallSurface ws in GetWallSurfaces())
																{
																				Room r = ws.GetRoom();
																				if (r != null && r.IsA(TypeID.Staircase))
																				{
																								ws.RailProps.GetProperty(id, prop);
																								props.Add(prop.Value);
																				}
																}

																bool dirty = false;
																// Pairwise comparison: values 900 and 900 leave
																// IsMultipleValue false, 900 and 1000 set it true;
																// zero or one surface also gives false, and the
																// method still returns true.
																for (int i = 0; i < props.Count - 1; i++)
																{
																				for (int j = i + 1; j < props.Count; j++)
																				{
																								if (!props[i].Equals(props[j]))
																								{
																												dirty = true;
																												break; //for multiple
																								}
																				}
																}

																prop.IsMultipleValue = dirty;

																return true;
												}

												switch (id)
												{
																// Offers the four wall types with their
																// resource-string labels.
																case PropID.SC_WALL_TYPE:
																				prop.Value = _wallType;
																				prop.AddOption(StaircaseWallType.FULL, RC.GetStr("SKPROP_FULL"));
																				prop.AddOption(StaircaseWallType.MISSING, RC.GetStr("SKPROPDEF_MISSING_END_TO_END"));
																				prop.AddOption(StaircaseWallType.MISSING_ABOVE_STAIRS, RC.GetStr("SKPROP_MISSING_ABOVE_STAIRS"));
																				prop.AddOption(StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS, RC.GetStr("SKPROP_PARTIAL_MISSING_ABOVE_STAIRS"));
																				break;

																case PropID.PartialMissingWallHeight:
																				prop.Value = PartialMissingWallHeight;
																				prop.SetRange(0, DimDefs.MaxCeilingHeight, 127);
																				if (GetIsMetric())
																								prop.SetDefaultUnits(SktDimensionUnit.Inch, true);
																				else
																								prop.SetDefaultUnits(SktDimensionUnit.Inch, false);
																				break;

																default:
																				return base.GetProperty(id, prop);
												}

												return true;
								}

								/// <summary>
								/// A null property is invalid. A rail property is decided by the
								/// first opening attached at both ends; otherwise it is valid if
								/// any surface's RailProps accepts it, with no staircase-room check
								/// here.
								/// </summary>
								public override bool IsValidProperty(Property prop)
								{
												if (prop == null)
																return false;

												bool result = false;

												if (SharedBalusterProps.IsHandledProp(prop.ID))
												{
																//get staircase opening overlapping this wall...
																foreach (WallOpening wo in GetAllOverlappingWallOpenings())
																{
																				if (wo.IsEndAttachedToVertex(this, 0)
																								&& wo.IsEndAttachedToVertex(this, 1))
																				{
																								result = wo.RailProps.IsValidProperty(prop);
																								return result;
																				}
																}

																foreach (WallSurface ws in GetWallSurfaces())
																{
																				result = ws.RailProps.IsValidProperty(prop);
																				if (result)
																								break;
																}

																return result;
												}

												switch (prop.ID)
												{
																// Thickness and bearing cannot be edited once either
																// side borders an exterior staircase.
																case PropID.Thickness:
																case PropID.Bearing:
																				result = !BordersExteriorStaircase();
																				break;

																case PropID.SC_WALL_TYPE:
																				result = true;
																				break;

																// The height only applies to the partial-missing
																// type.
																case PropID.PartialMissingWallHeight:
																				result = WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS;
																				break;

																// Missing always reports invalid, since missing
																// state is driven through the wall type.
																case PropID.Missing:
																				break;

																default:
																				result = base.IsValidProperty(prop);
																				break;
												}

												return result;
								}

								/// <summary>
								/// For documents converted at version ≤ 125, a side wall with a
								/// rail flag moves its temps to the attached opening when missing,
								/// or to the staircase-facing surfaces otherwise.
								/// </summary>
								public override bool ConvertClientData()
								{
												if (!base.ConvertClientData())
																return false;

												if (Document.ConvertedVersion <= 125)
												{
																if (_tempHasRail && ConvertSideWallCheck())
																{
																				if (IsMissing())
																								CopyRailTempsToOpening();
																				else
																								CopyRailTempsToSurf();
																}
												}

												return true;
								}

								/// <summary>
								/// True maps to MISSING and false to FULL, so clearing it also
								/// drops any above-stairs variant.
								/// </summary>
								public override void SetIsMissing(bool value)
								{
												WallType = value ? StaircaseWallType.MISSING : StaircaseWallType.FULL;
								}

								/// <summary>
								/// Setting the same value is a no-op; otherwise the base missing
								/// flag is true only for MISSING, not for the above-stairs types.
								/// </summary>
								public override StaircaseWallType WallType
								{
												get { return _wallType; }
												set
												{
																if (value == _wallType)
																				return;

																_wallType = value;
																base.SetIsMissing(_wallType == StaircaseWallType.MISSING);
												}
								}

								public bool BelongToRoomUnder
								{
												get { return _belongToRoomUnder; }
												set { _belongToRoomUnder = value; }
								}

								/// <summary>
								/// Zero until set by Read, CopyFrom or a property change.
								/// </summary>
								public double PartialMissingWallHeight { get; set; }

								public override void SetPrefOptionsToDefaults()
								{
								}

								/// <summary>
								/// Side 0 is left/A and 1 is right/B. The other side is tried only
								/// when the flag is set and this side is not a staircase; null
								/// means neither qualifies.
								/// </summary>
								public Staircase GetStaircase(int side, bool useOtherSideIfNull = false)
								{
												//side = 0, left or A; 1 = right or B
												Staircase s = null;

												Room r = GetRoom(side);
												if (r != null && r.IsA(TypeID.Staircase))
																s = (Staircase)r;
												else if (useOtherSideIfNull)
												{
																r = GetRoom((side + 1) % 2);
																if (r != null && r.IsA(TypeID.Staircase))
																				s = (Staircase)r;
												}

												return s;
								}

								/// <summary>
								/// A null srcObj casts to null and is skipped; any
								/// non-StaircaseWall object throws on the cast. The field is
								/// assigned directly, bypassing the WallType setter.
								/// </summary>
								public void CopySCWallMembersFrom(Base srcObj)
								{
												StaircaseWall w = (StaircaseWall)srcObj;
												if (w != null)
												{
																_wallType = w._wallType;
												}
								}

								/// <summary>
								/// Exterior stairs start the wall as missing and others as full.
								/// Rail options fall back to the host's staircase defaults when
								/// none are passed, and to SetPrefOptionsToDefaults when the host
								/// has none either.
								/// </summary>
								public void SetDefaultsByWallPos(Staircase pStairs, IStaircaseConstrOpts opts)
								{
												WallType = pStairs.IsExterior ? StaircaseWallType.MISSING : StaircaseWallType.FULL;

												if (opts == null)
																opts = Host.GetStaircaseConstructionDefaults(); //get default opts...

												if (opts != null) //can be null
																InitializeSCWFromOpts(opts);
												else
																SetPrefOptionsToDefaults();
								}

								/// <summary>
								/// Every overlapping opening is initialized here, with no
								/// end-attachment test, plus every surface whose room is a
								/// staircase.
								/// </summary>
								public void InitializeSCWFromOpts(IStaircaseConstrOpts opts)
								{
												foreach (WallOpening wo in GetAllOverlappingWallOpenings())
												{
																wo.RailProps.InitializeFromUserPrefs(opts);
												}

												foreach (WallSurface ws in GetWallSurfaces())
												{
																Room r = ws.GetRoom();
																if (r != null && r.IsA(TypeID.Staircase))
																				ws.RailProps.InitializeFromUserPrefs(opts);
												}
								}

								/// <summary>
								/// The same wall position is handled differently by the two
								/// branches. With isRoom, FRONT builds the back-open quad and BACK
								/// removes the whole wall. Without it, FRONT and ERR do nothing and
								/// BACK builds the back-open quad. SIDE cuts the stairs out in both
								/// branches.
								/// </summary>
								public void MakeSurfaceOpen(Staircase pStairs, int side, bool isRoom)
								{
												if (isRoom)
												{
																switch (GetWallPos(pStairs))
																{
																				case StaircaseWallPos.FRONT:
																								MakeBackSurfaceOpen(pStairs, side);
																								break;
																				case StaircaseWallPos.BACK:
																								MakeFrontSurfaceOpen();
																								break;
																				case StaircaseWallPos.SIDE:
																								MakeSideSurfaceOpen(pStairs, side);
																								break;
																				default:
																								break;
																}
												}
												else
												{
																switch (GetWallPos(pStairs))
																{
																				case StaircaseWallPos.FRONT:
																				case StaircaseWallPos.ERR:
																								break;
																				case StaircaseWallPos.SIDE:
																								MakeSideSurfaceOpen(pStairs, side);
																								break;
																				case StaircaseWallPos.BACK:
																								MakeBackSurfaceOpen(pStairs, side);
																								break;
																				default:
																								break;
																}
												}
								}

								/// <summary>
								/// Builds a closed outline between the wall's centre line and that
								/// line projected onto the stair plane. It uses the staircase with
								/// the higher tread base height when both sides have one, and
								/// returns null when neither side is a staircase.
								/// </summary>
								public Polygon GetOpenWallFramingPoly()
								{
												Polygon p = null;

												Staircase pStairs = null;
												for (int i = 0; i < 2; i++)
												{
																Room r = GetRoom(i);
																if (r != null && r.IsA(TypeID.Staircase))
																{
																				if (pStairs == null)
																								pStairs = (Staircase)r;
																				else if (((Staircase)r).TreadBaseHeight > pStairs.TreadBaseHeight)
																								pStairs = (Staircase)r;
																}
												}

												if (pStairs != null)
												{
																//get the lowest plane of the treads - project the wall points onto that plane (regardless of the actual angle)
																//then add the wall line itself - this shouldn't include the rails...
																pStairs.GetStairPlaneEq(out PlaneEq eq);

																LineSeg lsCenter = GetCenterLine();

																//project whole line to stair plane -
																LineSeg ls2 = lsCenter.ProjectZToPlane(eq);

																{
																				//rooms can be null when we are defining holes in a stair with walls,
																				//	so use the wall values in that case...
																				if ((int)BuildNumber >= 1800)
																				{
																								Room r = GetRoom(0);
																								double d1 = r == null ? double.MaxValue : r.FloorLevelOffset;
																								Room r2 = GetRoom(1);
																								double d2 = r2 == null ? double.MaxValue : r2.FloorLevelOffset;

																								double d = Math.Min(d1, d2);
																								if (d != double.MaxValue)
																												lsCenter = new LineSeg(lsCenter.P0.AddZ(d), lsCenter.P1.AddZ(d));
																				}

																				PointD eye0 = ls2.P0;
																				PointD eye1 = ls2.P1;
																				PointD cpt0 = lsCenter.P0;
																				PointD cpt1 = lsCenter.P1;

																				//get lowest z of bottoms of both surfaces...
																				double d0 = (cpt0.Z < cpt1.Z) ? cpt0.Z : cpt1.Z; //bottom of wall

																				double dMin = (eye0.Z < eye1.Z) ? eye0.Z : eye1.Z;
																				// When the plane dips below the wall bottom the
																				// centre line is lowered to meet it; e.g. bottom 0
																				// and plane minimum -200 shift both points by -200.
																				if (dMin.LT(d0))
																				{
																								double d = dMin - d0;
																								cpt0 = cpt0.AddZ(d);
																								cpt1 = cpt1.AddZ(d);

																								lsCenter = new LineSeg(cpt0, cpt1);
																				}


																				p = new Polygon();
																				p.AddPoints(lsCenter);

																				// Reversing the projected line makes the polygon run
																				// out along the wall and back along the plane, so
																				// the outline does not cross itself.
																				ls2 = ls2.Reverse();

																				p.AddPoints(ls2);
																				p.RemoveDuplicatePoints(); //just double check that there are no duplicated points....
																}
												}

												return p;
								}

								/// <summary>
								/// Returns true when the surface line runs in the stair
								/// orientation. pt0 is the end the steps start from and pt1 the far
								/// end. bottomPt is pt0 snapped onto the slotted-stair bottom line.
								/// </summary>
								public bool GetUnderStairsBasePoints(out PointD pt0, out PointD pt1, out PointD bottomPt, Staircase pStairs, int side)
								{
												bool stepAlong = true;

												// vector of moving (step) the stairs forwards
												PointD stepVec = pStairs.GetOrientation();

												// bottom of slotted stair - that is, opposite side of the wall - onto which underside surface is projected downward...
												LineSeg ls3 = GetSurfaceBottomLine(pStairs);

												LineSeg ls = GetSurface(side).GetSurfaceLine(); //wall surface line..
												PointD vec = ls.GetVector();

												int i = 0;
												// Exact vector equality picks the ends; any other
												// direction starts from line point 1.
												if (vec != stepVec)
												{
																i = i.Other();
																stepAlong = false;
												}

												pt0 = ls.GetPoint(i);
												pt1 = ls.GetPoint(i.Other());

												bottomPt = ls3.SnapPoint(pt0, 1E-6);

												PointD vecA = PointD.NormalizedVector(pt0, bottomPt);
												// If pt0 already lies on or past the bottom line in
												// the step direction, the profile starts at the
												// snapped point instead.
												if (vecA == stepVec || vecA.IsZero()) //starting endpoint is not outside of the stair opening...
																pt0 = bottomPt; 


												return stepAlong;
								}

								/// <summary>
								/// Produces the base edge between the two surface ends followed by
								/// a stepped riser-and-tread profile between them. The profile is
								/// reversed when needed so the ring closes.
								/// </summary>
								public Polygon GetUnderStairsPoly(Staircase pStairs, int side)
								{
												Polygon p = new Polygon();

												// Side 1 starts with stepAlong true and side 0
												// false; the value flips when the surface line runs
												// against the stair orientation.
												bool theSide = (side == 1); // left/A is false

												bool stepAlong = theSide;
												if (!GetUnderStairsBasePoints(out PointD pt0, out PointD pt1, out PointD bottomPt, pStairs, side))
																stepAlong = !stepAlong;

												// vector of moving (step) the stairs forwards
												PointD stepVec = pStairs.GetOrientation();

												//vector along one tread - depth of the tread without its overhang...
												PointD plane = stepVec * (pStairs.TreadWidth - pStairs.TreadOverhang);
												double height = pStairs.RiserHeight;

												if (!stepAlong)
												{
																p.AddPoint(pt0);
																p.AddPoint(pt1);
												}
												else
												{
																p.AddPoint(pt1);
																p.AddPoint(pt0);
												}

												Polygon p2 = new Polygon(); //for the bumpouts...
												PointD topStart = plane; //vector
												// Adding this vector moves diagonally one tread
												// forward and one riser up.
												topStart = topStart.SetZ(height);  //vector over one tread and up one riser...

												//move from the bottom of the stairs to the first step beyond the start point...
												PointD ptStart = bottomPt;
												PointD ptBase = pt0.SetZ(bottomPt.Z);
												PointD ptCheck = PointD.NormalizedVector(ptStart, ptBase);
												// Steps up the flight from the bottom until the
												// start point is no longer behind pt0 in the step
												// direction.
												while (!ptCheck.IsZero() && ptCheck == stepVec)
												{
																ptStart += topStart;
																ptCheck = ptStart.SetZ(ptBase.Z);
																ptCheck = PointD.NormalizedVector(ptCheck, ptBase);
												}

												// Landing exactly on pt0 in plan takes one more
												// step, so the first rise falls inside the wall
												// span.
												if (ptStart.IsEqualByDistanceXY(pt0))
																ptStart += topStart;

												PointD ptRise = pt0.SetZ(ptStart.Z);
												p2.AddPoint(ptRise);

												ptCheck = ptStart.SetZ(pt1.Z);
												ptCheck = PointD.NormalizedVector(ptCheck, pt1);
												// Each pass adds the foot and top of a riser, then
												// moves one tread forward at the new height, until
												// the start point passes pt1.
												while (ptCheck == stepVec && !ptCheck.IsZero())
												{
																ptRise = ptStart;
																p2.AddPoint(ptRise);

																ptStart = ptStart.AddZ(topStart.Z);
																ptRise = ptStart;
																p2.AddPoint(ptRise);

																double io = ptStart.Z;
																ptStart += topStart; //top of first riser along plane...
																ptStart = ptStart.SetZ(io);

																ptCheck = ptStart.SetZ(pt1.Z);
																ptCheck = PointD.NormalizedVector(ptCheck, pt1);
												}

												ptRise = pt1.SetZ(ptStart.Z);
												p2.AddPoint(ptRise);

												// Reversed so the profile joins the base edge from
												// the end where that edge finished.
												if (!stepAlong)
																p2.Reverse();

												p.AddPoints(p2);

												return p;
								}

								/// <summary>
								/// True when either side's room is a staircase marked exterior.
								/// </summary>
								public bool BordersExteriorStaircase()
								{
												bool border = false;

												for (int i = 0; i < 2; i++)
												{
																Staircase pStair = GetStaircase(i);
																if (pStair != null && pStair.IsExterior)
																				border = true;
												}

												return border;
								}

								/// <summary>
								/// Non-staircase rooms count as absent. With two staircases the one
								/// with the greater or equal start height wins, so a tie picks side
								/// 0; with none the result is null.
								/// </summary>
								public Staircase GetHighestStaircase()
								//returns the highest staircase from up-sloping stairs or just the non-null staircase if only one side exists...
								{
												Room r1 = GetRoom(0);
												Room r2 = GetRoom(1);
												if (r1 != null && !r1.IsA(TypeID.Staircase))
																r1 = null;

												if (r2 != null && !r2.IsA(TypeID.Staircase))
																r2 = null;

												Staircase s;
												if (r1 != null && r2 != null)
																s = (Staircase)((((Staircase)r1).StairStartHeight).GE((((Staircase)r2).StairStartHeight)) ? r1 : r2);
												else
																s = (Staircase)(r1 ?? r2);

												return s;
								}
				}
}
