using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using System.Threading;
using Sketch.CoreInterface;
using Sketch.Utils;
using System.Text.RegularExpressions;

namespace Sketch.Busi
{
	//Describes an opening for a door or window.
	public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
	{
		private static readonly VariableDefs _varDefs = new VariableDefs();
		private static string _lastVarDefLanguage = Thread.CurrentThread.CurrentCulture.Name;
		private static bool DISABLE_MULTI_GROUP_OPENINGS = false;

		private static readonly PropID[] allProps = new PropID[]
		{
			PropID.BaseHeightHeader,
			PropID.BaseHeight,
			PropID.BaseHeightInterior,
			PropID.BaseHeightExterior,
			PropID.BaseHeightInteriorRoom0,
			PropID.BaseHeightInteriorRoom1,
			PropID.BaseHeightInteriorRoom2,
			PropID.BaseHeightInteriorRoom3,
			PropID.BaseHeightInteriorRoom4,
			PropID.Width,
			PropID.Height,
			PropID.DeductOpeningHeader,
			PropID.DeductOpening,
			PropID.DeductOpeningIfAreaGreaterThan,
			PropID.Shape,
			PropID.WindowType,
			PropID.Grid,
			PropID.DoorType,
			PropID.DoorStyle,
			PropID.DoubleDoor,
			PropID.DoorAngle,
			PropID.DoorSwing,
			PropID.ToCeiling,
			PropID.OpeningPos,
			PropID.OpeningAHeight,
			PropID.OpeningBHeight,
			PropID.OpeningPeakHeight,
			PropID.OpeningSideHeight,
			PropID.NONE
		};

		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		public void SetCenterPoly(GeomD poly)
		{
			_centerPoly.Set(poly);
		}

		//Tests whether polygon is NULL or empty and checks the number of points
		//minimum vertices = 3  //please note, arc edges may have only 2 points
		public void SetCustomPoly(GeomD poly)
		{
			// Fewer than 3 points, or a null or empty polygon, clears the custom outline instead
			// of storing a degenerate one.
			if (Polygon.NullOrEmpty(poly, 3))
			{
				_customPoly = null;
				return;
			}

			_customPoly = new Polygon(poly);

			// The copy is normalized to the opening's orientation and position before later use.
			ResetOrientationAndShiftPoly(_customPoly, true);
		}

		//shown in dialogbox but not read from there -> update the actual values on the fly
		public void FloorHeightChanged()
		{
			// Assigning the property to itself runs its setter, so values that depend on the floor
			// height are recomputed.
			BaseHeight = BaseHeight;
		}
		

		//Returns the transformed m_LastValidPt.
		//is called by DrawingData.DrawingElements.DisplayOpeningInfo
		public void GetLastValidPts(out PointD pt0, out PointD pt1)
		{
			pt0 = _lastValidPt0;
			pt1 = _lastValidPt1;

			// The stored points are kept in the working view's transformed space; when that view
			// is Camera or Elevation3D they are mapped back with the inverse elevation transform
			// before being returned.
			View wview = Document.GetView("--Internal Working View--");

			if (wview != null)
			{
				if ((wview.Type == View.ViewType.Camera) || (wview.Type == View.ViewType.Elevation3D))
				{
					Dimensioned what = GetOwner();

					if (what != null)
					{
						Transform trans = new Transform();
						Transform inv_trans = new Transform();

						HelperGetElevationTransforms(what, trans, inv_trans, HelperViewedSurface(what));

						pt0 = inv_trans.Matrix.Transform(_lastValidPt0);
						pt1 = inv_trans.Matrix.Transform(_lastValidPt1);
					}
				}
			}
		}

		// Sets the m_LastValidPt (unit coordinates)
		//Is called by hmiView.DrawSelectBox in effect only when activeView.Type == View.ViewType.Camera || activeView.Type == View.ViewType.Elevation3D
		public void SetLastValidPts(PointD pt0, PointD pt1)
		{
			_lastValidPt0 = pt0;
			_lastValidPt1 = pt1;

			View wview = Document.GetView("--Internal Working View--");

			if (wview != null)
			{
				if ((wview.Type == View.ViewType.Camera) || (wview.Type == View.ViewType.Elevation3D))
				{
					Dimensioned what = GetOwner();

					if (what != null)
					{
						Transform trans = new Transform();

						HelperGetElevationTransforms(what, trans, null, HelperViewedSurface(what));

						_lastValidPt0 = trans.Matrix.Transform(_lastValidPt0);
						_lastValidPt1 = trans.Matrix.Transform(_lastValidPt1);
					}
				}
			}
		}

		public double GetLowestZ()
		{
			return _centerPoly.GetMinZ();
		}


		// ----------------------------------------------------------------------------------
		// @func This arc is built on the entire model level, which means that its start and end
		// do not fit the opening itself but are also generated from the complete base line of the wall.
		// -----------------------------------------------------------------------------------
		public Arc GetOpeningArc(Dimensioned pWall)
		{
			LineSeg line = GetCenterLine();

			PointD i = line.P0;
			PointD e = line.P1;

			// A cached _wallArc wins over the owner's arc; the result is the owner arc cut at the
			// opening's center-line ends.
			Arc arc = _wallArc ?? HelperGetArcInfo(pWall);

			return arc.GetArcSplitOnPoints(i, e);
		}

		public void ForceRedraw(Dimensioneds wallList)
		{
			// With no list given, every overlapping wall is redrawn, so a moved opening also
			// clears the area it left.
			Dimensioneds wall_list = wallList ?? GetAllOverlapingWalls();
			WallBase wall;


			// Loop thru list of walls this window/door is in and mark those walls
			// First clear the render lists so drawList is redone
			foreach (Dimensioned a in wall_list)
			{
				// Make sure the walls that were in proximity before the move are
				// marked dirty so redraw will clear the old area.
				a.Dirty = true;
				a.ClearRenderList();
				if (a.IsA(TypeID.WallBase))
				{
					wall = (WallBase)a;
					wall.ClearDrawingCache();
					// Clear the render lists of the surfaces too
					foreach (WallSurface aSurface in wall.GetWallSurfaces())
						aSurface.ClearRenderList();

				}

			}
			// then clear the render list for the window
			// marking the wall as dirty is not enough!
			ClearRenderList();
		}


		// @brief    Check if ends of items snap to wall points. If so then change the wall endpoint
		//           attachment flags and set the dirty flag on the face or elevation.
		public void UpdateAttachmentFlags()
		{
			Dimensioned twall = GetOwner();

			if (twall == null)
				return;

			PointD eEndPt0 = HelperGetBaseLineEndPoint(twall, 0);
			PointD eEndPt1 = HelperGetBaseLineEndPoint(twall, 1);
			PointD ooEndPt0 = GetBaseLineEndPoint(0);
			PointD ooEndPt1 = GetBaseLineEndPoint(1);

			// endpoint attachment flags.
			// there is a special case of openings where the agreement can be reversed
			if (IsReversedOnWall())
			{
				SetEndAttachedToVertex(twall, 0, (ooEndPt0.IsEqualByDistanceXY(eEndPt1)));
				SetEndAttachedToVertex(twall, 1, (ooEndPt1.IsEqualByDistanceXY(eEndPt0)));
			}
			else
			{
				SetEndAttachedToVertex(twall, 0, (ooEndPt0.IsEqualByDistanceXY(eEndPt0)));
				SetEndAttachedToVertex(twall, 1, (ooEndPt1.IsEqualByDistanceXY(eEndPt1)));
			}

			// A special case for door at wall endpoint should not be a shaped opening.
			if (IsEndAttachedToVertex(twall, 0) || IsEndAttachedToVertex(twall, 1))
				_shape = default(WOPShapeID);

			// The owner is marked dirty so its face or elevation is redrawn with the new
			// attachment state.
			twall.Dirty = true;
		}

		public void UpdateReversedFlag()
		{
			int i, j;

			Dimensioned twall = GetOwner();

			if (twall == null)
				return;

			PointD eEndPt0 = HelperGetBaseLineEndPoint(twall, 0);
			PointD eEndPt1 = HelperGetBaseLineEndPoint(twall, 1);
			PointD ooEndPt0 = GetBaseLineEndPoint(0);
			PointD ooEndPt1 = GetBaseLineEndPoint(1);

			// The comparison uses the wall's dominant axis so a nearly vertical wall is judged by
			// Y and not by a tiny, noisy X difference.
			if (Math.Abs(eEndPt0.X - eEndPt1.X) > Math.Abs(eEndPt0.Y - eEndPt1.Y))
			{
				i = eEndPt1.X - eEndPt0.X < 0 ? -1 : 1;
				j = ooEndPt1.X - ooEndPt0.X < 0 ? -1 : 1;
			}
			else
			{
				i = eEndPt1.Y - eEndPt0.Y < 0 ? -1 : 1;
				j = ooEndPt1.Y - ooEndPt0.Y < 0 ? -1 : 1;
			}

			// Bit 128 of _flags records that the opening runs against its owner's base line; e.g.
			// a wall running +X with an opening whose end 1 has the smaller X sets the flag.
			SktMath.AssignFlag(ref _flags, 128, j != i);
		}

		public void MoveLineItemsAssociatedWithOpening(
			Group fromGroup,
			Group fromOtherGroup,
			Group toGroup,
			Group toOtherGroup,
			IHost host
		)
		{
			//Init
			host.ItemModificationInProgress = true;

			List<KeyValuePair<Group, Group>> pairs = new List<KeyValuePair<Group, Group>>();

			if (toGroup != null && fromGroup != null)
			{
				// Moving within the same group needs no work; this returns before the other-group
				// pair is looked at, and ItemModificationInProgress is cleared first on this path.
				if (toGroup.ID == fromGroup.ID)
				{
					host.ItemModificationInProgress = false;
					return;
				}
				pairs.Add(new KeyValuePair<Group, Group>(fromGroup, toGroup));
			}

			if (toOtherGroup != null && fromOtherGroup != null)
				pairs.Add(new KeyValuePair<Group, Group>(fromOtherGroup, toOtherGroup));

			if (pairs.Count > 0)
			{
				SketchVars vars;

				// Only line items whose Calc text equals one of this opening's formatted long
				// variable names are moved; other items in the source group stay.
				GetVariables(out vars, false);

				List<String> list = new List<String>();
				for (int i = 0; i < vars.Count; i++)
				{
					string s = FormatLongVarName(vars.GetVar(i));
					if (s != null)
						list.Add(s);
				}

				foreach (KeyValuePair<Group, Group> pair in pairs)
				{
					List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();
					GroupingElement element = new GroupingElement();
					// Bug 7930; crash when returnring to 3DSM
					pair.Key.InitializeGrpElem(element);
					host.GetLinItems(element.ID, items, false);

					GroupingElement toGroupElement = new GroupingElement();
					pair.Value.InitializeGrpElem(toGroupElement);

					for (int i = 0; i < items.Count; i++)
					{
						for (int j = 0; j < list.Count; j++)
						{
							if (list[j].Equals(items[i].Calc))
							{
								// Each matching item is deleted and added again under the target
								// group ID, because only RefGrpID changes and the host is updated
								// through delete and add.
								host.DeleteLineItem((uint)items[i].RefItemID);
								items[i].RefGrpID = toGroupElement.ID;
								host.AddLineItem(items[i], (uint)items[i].RefItemID, (uint)items[i].RefGrpID);
							}
						}
					}
				}
			}

			// Callers see ItemModificationInProgress true for the whole move, so host-side
			// reactions to each delete and add can be held back until the end.
			host.ItemModificationInProgress = false;
		}

		public bool IsEdgeOnVerticalWallEdge(PointD pt0, PointD pt1)
		{
			bool retVal = false;

			// Only a degenerate edge, where both points share X and Y, can lie on a vertical wall
			// edge; it counts when it sits on one of the owner's corner points.
			if (pt0.IsEqualXY(pt1))
			{
				PointD pnt = pt1;
				Dimensioned dim = GetOwner();
				WallBase wall = dim as WallBase;

				if (wall != null)
				{
					if (pnt.IsEqualXY(wall.GetSurfacePt(0, 0)) ||
						pnt.IsEqualXY(wall.GetSurfacePt(0, 1)) ||
						pnt.IsEqualXY(wall.GetSurfacePt(1, 0)) ||
						pnt.IsEqualXY(wall.GetSurfacePt(1, 1)))
					{
						retVal = true;
					}
				}
				else
				{
					ExteriorSurface extSurf = dim as ExteriorSurface;

					if (extSurf != null)
					{
						if (pnt.IsEqualXY(extSurf.GetPoint(0)) ||
							pnt.IsEqualXY(extSurf.GetPoint(1)))
						{
							retVal = true;
						}
					}
				}
			}

			return retVal;
		}

		[Serializable]
		struct DOOR_INFO
		{
			public DoorTypeID type;
			public DoorStyleID style;
			public int angle;
		}

		[Serializable]
		struct WINDOW_INFO
		{
			public WindowStyleID type;
		}


		public static bool HelperIsArcedWall(Dimensioned wallBase)
		{
			// A null or non-wall owner counts as not arced.
			if (wallBase == null) return false;
			return (wallBase.IsA(TypeID.WallBase) && ((WallBase)wallBase).IsArcedWall);
		}

		public static Arc HelperGetArcInfo(Dimensioned wallBase)
		{
			if (wallBase != null && (wallBase.IsA(TypeID.WallBase)))
			{
				return ((WallBase)wallBase).GetArcInfo();
			}
			// Owners that are not walls get a default Arc value.
			return default(Arc);
		}
		public static Arc HelperGetArcInfo(Dimensioned wallBase, int side)
		{
			if (wallBase != null && (wallBase.IsA(TypeID.WallBase)))
			{
				return ((WallBase)wallBase).GetArcInfo(side);
			}
			return default(Arc);
		}

		public static PointD HelperGetBaseLineEndPoint(Dimensioned wallBase, int index)
		{
			// Helpers below return the origin, an empty value, zero or null for a null or unknown
			// owner instead of throwing.
			if (wallBase == null)
				return PointD.Origin;
			if (wallBase.IsA(TypeID.WallBase))
			{
				return ((WallBase)wallBase).GetBaseLineEndPoint(index);
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)wallBase).Get2DSegment().GetPoint(index);
			}

			return PointD.Origin;
		}

		public static PointD HelperGetBaseLinePoint(Dimensioned pWall, double t)
		{
			if (pWall == null)
				return PointD.Origin;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetBaseLinePoint(t);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return (((ExteriorSurface)pWall).Get2DSegment().GetPointByT(t));
			}

			return PointD.Origin;
		}

		public static Polygons HelperGetSurfacePolys(Dimensioned wallBase, int side)
		{
			// This helper and HelperGetOpenings dereference the owner without a null check, so
			// callers must pass a non-null owner.
			if (wallBase.IsA(TypeID.WallBase))
			{
				return ((WallBase)wallBase).GetSurfacePolys(side);
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				// there can be no multiple polys for a floor.
				ExteriorSurface paramExteriorSurface = ((ExteriorSurface)wallBase);
				// An exterior surface always yields a one-element collection holding a copy of its
				// polygon.
				Polygons polys = new Polygons();
				polys.Add(paramExteriorSurface.GetSurfacePolyCopy());
				return polys;
			}

			return null;
		}

		public static void HelperGetElevationTransforms(Dimensioned wallBase, Transform trans, Transform revTrans, int surface)
		{
			if (wallBase == null)
				return;
			if (wallBase.IsA(TypeID.WallBase))
			{
				((WallBase)wallBase).GetElevationTransforms(trans, revTrans, surface);
				return;
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				((ExteriorSurface)wallBase).GetElevationTransforms(trans, revTrans);
			}
		}


		public static IEnumerable<WallOpening> HelperGetOpenings(Dimensioned wallBase)
		{
			if (wallBase.IsA(TypeID.WallBase))
			{
				return ((WallBase)wallBase).GetWallOpenings();
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)wallBase).GetWallOpenings();
			}

			// as we return an explicit implementation with a foreach in the caller 
			// we simply go with an empty WallOpenings instead of null
			return (new WallOpenings());
		}

		public static bool HelperIsMissing(Dimensioned wallBase)
		{
			if (wallBase == null)
				return false;

			if (wallBase.IsA(TypeID.WallBase))
			{
				return ((WallBase)wallBase).IsMissing();
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)wallBase).IsMissing;
			}


			// This should not happen anyway
			return false;
		}

		public static PointD HelperGetSurfacePt(Dimensioned pWall, int side, int end)
		{
			if (pWall == null)
				return PointD.Origin;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetSurfacePt(side, end);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				// For an exterior surface, side is ignored and end picks a point of the surface
				// polygon.
				return (((ExteriorSurface)pWall).GetSurfacePolyCopy()).GetPoint(end);
			}

			return PointD.Origin;
		}

		public static GeomD HelperGetArcedSurfacePoints(Dimensioned pWall, int side)
		{
			if (pWall == null)
				return new GeomD();
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetArcedSurfacePoints(side);
			}

			// no exteriorSurface here
			return new GeomD();
		}

		public static void HelperSnapZtoCeiling(Dimensioned pWall, ref PointD pt, int side)
		{
			if (pWall == null)
				return;
			if (pWall.IsA(TypeID.WallBase))
			{
				((WallBase)pWall).SnapZtoCeiling(ref pt, side);
				return;
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				// same as others are Snapped to m_WallHeight
				double height = ((ExteriorSurface)pWall).GetSurfacePolyCopy().GetMaxZ();
				pt = pt.SetZ(height);
			}
		}

		// whether about to be plotted in IDrawContext.PlanShowDimension()
		public static bool HelperIsZeroLength(Dimensioned pWall)
		{

			if (pWall == null)
				return true; // let's play safe 

			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).IsZeroLength();
			}

			// Anything that is neither a wall nor an exterior surface counts as zero length; an
			// exterior surface counts as zero length when its 2D segment is shorter than 3.0.
			return (!pWall.IsA(TypeID.ExteriorSurface) || SktMathExt.LT(((ExteriorSurface)pWall).Get2DSegment().GetLength(), 3.0));
		}

		public static PointD HelperGetVector(Dimensioned pWall)
		{
			if (pWall == null)
				return PointD.Origin;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetVector();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).Get2DSegment().GetVectorXY();
			}

			return PointD.Origin;
		}

		public static bool HelperViewedInElevation(Dimensioned wallBase)
		{
			if (wallBase == null)
				return false;
			if (wallBase.IsA(TypeID.WallBase))
			{
				return ((WallBase)wallBase).ViewedInElevation;
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				// exterior surface flag omitted
			}
			return false;
		}

		public static int HelperViewedSurface(Dimensioned pWall)
		{
			if (pWall == null)
				return 0;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).ViewedSurface;
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				// exterior surface flag omitted
			}
			return 0;
		}

		// base line from start to end
		public static LineSeg HelperGetCenterLine(Dimensioned pWall)
		{
			if (pWall == null)
				return LineSeg.Empty; // better than null
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetCenterLine();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).Get2DSegment();
			}

			return LineSeg.Empty; // better than null
		}

		public static LineSeg HelperGetWallSegmentBetweenSurfaces(Dimensioned pWall)
		{
			if (pWall == null)
				return LineSeg.Empty; // better than null
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetWallSegmentBetweenSurfaces();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).Get2DSegment();
			}

			return LineSeg.Empty; // better than null
		}

		public static Group HelperGetGroup(Dimensioned pWall, int side)
		{
			if (pWall == null)
				return null;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetGroup(side);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).GetGroup();
			}

			return null;
		}

		public static PointD HelperGetArcSurfacePt(Dimensioned pWall, int side, int end)
		{
			if (pWall == null)
				return PointD.Origin;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetArcSurfacePt(side, end);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				// floor is never an arc; NOP for them. 
				// The RoofWalls themselves are represented by Straight_Walls, 
				// which are both thicker in mass than RoofWalls and which can be arced!
				// 
				// If some code wants to use RoofWalls as walls it may need reimplementation here...
				return PointD.Origin;
			}

			// neither wall nor floor
			return PointD.Origin;

		}

		public static PointD HelperGetNormal(Dimensioned pWall)
		{
			if (pWall == null)
				return PointD.Origin;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetNormal();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).GetSurfacePolyCopy().GetSurfaceNormal();
			}

			return PointD.Origin;
		}

		public static double HelperGetSurfaceHeight(Dimensioned wallBase, int surface)
		{
			if (wallBase == null)
				return 0;
			if (wallBase.IsA(TypeID.WallBase))
			{
				return ((WallBase)wallBase).GetSurfaceHeight(surface);
			}
			if (wallBase.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)wallBase).SurfaceHeight;
			}

			return 0;
		}

		public static double HelperWallHeight(Dimensioned pWall)
		{
			if (pWall == null)
				return 0;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).WallHeight;
			}

			// Exterior floors use SurfaceHeight in place of WallHeight
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).SurfaceHeight;
			}

			return 0;
		}

		public static double HelperGetLength(Dimensioned pWall)
		{
			if (pWall == null)
				return 0;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetLength();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).Length();
			}

			return 0;
		}

		public static PointD HelperGetBaseLinePointBetweenSurfacesOnStraightWall(Dimensioned pWall, double t)
		{
			if (pWall == null)
				return PointD.Origin;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetBaseLinePointBetweenSurfacesOnStraightWall(t);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
				return ((ExteriorSurface)pWall).Get2DSegment().GetPointByT(t);

			return PointD.Origin;
		}

		public static LineSeg HelpGetWallSegmentBetweenSurfaces(Dimensioned pWall)
		{
			if (pWall == null)
				return LineSeg.Empty; // let alone C# std.
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetWallSegmentBetweenSurfaces();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).Get2DSegment();
			}

			return LineSeg.Empty;
		}

		public static Polygon HelperGetSurfacePoly(Dimensioned pWall, int side)
		{
			if (pWall == null)
				return new Polygon();

			if (pWall.IsA(TypeID.RoofWall))
			{
				RoofWall rwall = pWall as RoofWall;
				Polygons polys = rwall.GetPolys();

				// A roof wall with several polygons is combined first, so that the single first
				// polygon covers the whole wall.
				if (polys != null && polys.Count > 1)
				{
					rwall.CombineWallPolys();
					polys = rwall.GetPolys();

				}

				if (polys == null || polys.Count < 1)
				{
					return new Polygon();
				}

				// The result is a copy, so callers can change it without touching the roof wall.
				return new Polygon(polys[0]);
			}
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).GetSurfacePoly(side);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).GetSurfacePolyCopy();
			}

			return new Polygon();
		}

		public static void HelperInitRawSurfaces(Dimensioned pWall)
		{
			if (pWall == null)
				return;
			if (pWall.IsA(TypeID.WallBase))
			{
				((WallBase)pWall).InitRawSurfaces();
				return;
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{ }
		}

		public static bool HelperIsExterior(Dimensioned pWall, out int side)
		{
			// A side of -1 marks "not exterior"; an exterior surface always reports side 0.
			side = -1; // means no

			if (pWall == null)
				return false;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).IsExterior(out side);
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				side = 0;
				return true;
			}

			return false;
		}

		public static bool HelperIsArcConcave(Dimensioned pWall)
		{

			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).IsArcConcave();
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				// exterior surface flag omitted
			}

			return false;
		}

		public static double HelperThickness(Dimensioned pWall)
		{
			if (pWall == null)
				return 0;
			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).Thickness;
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				// exterior surface flag omitted
			}
			return 0;
		}

		public static WallOpening HelperAddOpening(Dimensioned pWall, WallOpening pOpen)
		{
			if (pWall == null)
				return null;

			if (pWall.IsA(TypeID.WallBase))
			{
				return ((WallBase)pWall).AddOpening(pOpen);
			}

			if (pWall.IsA(TypeID.ExteriorSurface))
			{
				return ((ExteriorSurface)pWall).AddOpening(pOpen);
			}

			return null;
		}

		public static void HelperSetTempDisplay(Dimensioned pWall, bool flag)
		{
			if (pWall == null)
				return;

			if (pWall.IsA(TypeID.WallBase))
			{
				((WallBase)pWall).SetTempDisplay(flag);
				return;
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
			}
		}

		public static void HelperInhibitSurfCalc(Dimensioned pWall, int end)
		{
			if (pWall == null)
				return;
			if (pWall.IsA(TypeID.WallBase))
			{
				((WallBase)pWall).InhibitSurfCalc(end);
				return;
			}
			if (pWall.IsA(TypeID.ExteriorSurface))
			{
			}
		}

		public static bool HelperCalcPlaneEq(Dimensioned pWall, int side, out PlaneEq planeEq)
		{
			bool retVal = false;
			planeEq = default(PlaneEq);

			// The checks run from exterior surface to roof wall to wall base, so a roof wall takes
			// its plane from its first polygon before the general wall-base branch can match.
			if (pWall == null)
				planeEq = default(PlaneEq);
			else if (pWall.IsA(TypeID.ExteriorSurface))
			{
				Polygon poly = ((ExteriorSurface)pWall).GetSurfacePolyCopy();
				planeEq = poly.CalcPlaneEquation();
				retVal = true;

			}
			else if (pWall.IsA(TypeID.RoofWall))
			{

				Polygons polys = ((RoofWall)pWall).GetPolys();
				// A roof wall with no polygons returns false and leaves planeEq at its default.
				if (polys != null && polys.Count > 0)
				{
					planeEq = polys[0].CalcPlaneEquation();
					retVal = true;

				}

			}
			else if (pWall.IsA(TypeID.WallBase))
			{
				// This plane is computed from the polygon the wall holds, not from a copy.
				Polygon poly = ((WallBase)pWall).GetSurfacePolyNoCopy(side);
				planeEq = poly.CalcPlaneEquation();
				retVal = true;
			}

			return retVal;
		}

		public string DumpPoints()
		{
			return _centerPoly.DumpPoints();
		}

		struct SurfacePointsState
		{
			public WallOpening owner;
			public Dimensioned pWall;
			public int side;
			public PointD tempPt0;
			public PointD tempPt1;
			public PointD temp;
		}
		private void GetSurfaceEndPoints(out PointD p0, out PointD p1, ref SurfacePointsState a)
		{
			p0 = GetSurfaceEndPoint(a.pWall, a.side, 0);
			p1 = GetSurfaceEndPoint(a.pWall, a.side, 1);
		}
		void GetStartSnappedSurfacePoints(out PointD p0, out PointD p1, ref SurfacePointsState a)
		{
			a.tempPt0 = GetSurfaceEndPoint(a.pWall, a.side, 0);
			a.tempPt1 = GetSurfaceEndPoint(a.pWall, a.side, 1);
			a.temp = HelperGetSurfacePt(a.pWall, a.side, 0);
			LineSeg ln = new LineSeg(a.tempPt0, a.tempPt1);

			// p0 is the owner's start surface point snapped onto the opening's surface line; p1 is
			// whichever surface end lies nearer to it.
			ln.SnapPoint(a.temp, out p0, 1e-06);

			p1 = p0.Distance(a.tempPt0) < p0.Distance(a.tempPt1) ? a.tempPt0 : a.tempPt1;
		}
		void GetEndSnappedSurfacePoints(out PointD p0, out PointD p1, ref SurfacePointsState a)
		{
			a.tempPt0 = GetSurfaceEndPoint(a.pWall, a.side, 0);
			a.tempPt1 = GetSurfaceEndPoint(a.pWall, a.side, 1);
			a.temp = HelperGetSurfacePt(a.pWall, a.side, 1);
			LineSeg ln = new LineSeg(a.tempPt0, a.tempPt1);

			// This mirrors the start case: p1 is the snapped end surface point and p0 is the
			// nearer surface end.
			ln.SnapPoint(a.temp, out p1, 1e-06);

			p0 = p1.Distance(a.tempPt0) < p1.Distance(a.tempPt1) ? a.tempPt0 : a.tempPt1;
		}
		struct CenterPolyEdgeState
		{
			public WallOpening owner;
			public int wall;
		}
		private void SetCenterPolyEdge(int pos, PointD p0, PointD p1, ref CenterPolyEdgeState a)
		{
			// The edge begins at vertex a.wall; the second point is set with wrap-around, so using
			// the last index sets the closing edge back to vertex 0.
			_centerPoly.SetPoint(a.wall, p0);
			_centerPoly.CircSetPoint(a.wall + 1, p1);
		}
	}

	// This class is no longer part of WallOpening itself. 
	// Relates to SketchUtils.GetWallEdges and WorksheetAddLiensFunctorIterator
	public class WallOpeningInfo : IComparable //Used for finding elements along a line
	{
		public SktID id;          //Guid of wall
		public bool valid;        //This wall is valid (not deleted or modified)
		public double start;      //start position of opening along reference line
		public double stop;       //stop position of opening along reference line
		public virtual int CompareTo(Object obj)
		{
			var diff = start - ((WallOpeningInfo)obj).start;
			// Differences strictly between -1 and 0 (or 0 and 1) would truncate to 0 in the final
			// cast, so they are forced to -1 or 1 here; e.g. starts 2.0 and 2.4 give diff -0.4,
			// which returns -1 instead of 0.
			if (SktMathExt.GT(diff, -1) && SktMathExt.LT0(diff))
				return -1;
			if (SktMathExt.LT1(diff) && SktMathExt.GT0(diff))
				return 1;
			// Larger differences are truncated toward zero, so -3.7 returns -3; only the sign
			// matters to a sort.
			return (int)diff;
		}
		public double zBottom;       //z level for the bottom of the opening
		public double zTop;       //z level for the top of the opening
		public WallOpening opening;	//A pointer to the object itself (making this 
		//a structure allows it to be copied easily).

	}
}
