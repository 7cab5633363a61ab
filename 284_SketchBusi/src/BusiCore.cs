/*
 * Gathers the sketch engine's shared constants and a few geometric helpers. The constants cover
 * document tag names, file version numbers, bit flags for walls, openings, measurements and roofs,
 * and numeric tolerances. CalculateViewPort fits a projection's bounding box into an initial
 * viewport by calling the width and height helpers, and keeps the box's aspect ratio. The
 * UnionPolys overloads merge a polygon list in place, pair by pair, and restart the scan after
 * each change until no pair qualifies. GetFaceTotals sums face areas, converting computed areas to
 * square feet, and FEET_INCH sets the length scale that many constants share.
 */
using System;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Interface;
using System.Collections.Generic;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using System.Linq;

namespace Sketch.Busi
{
	public static class BusiCore
	{
		/// <summary>
		/// Scales the viewport height by the width-to-height ratio: width 200, height 100 and
		/// initVP.Height 300 give 200 / 100 * 300 = 600.
		/// </summary>
		public
		static
		int
		CalculateViewPortWidth(double	width,
							   double	height,
							   Rect		initVP
							)
		{
			// A zero height would divide by zero and give infinity or NaN, so 0 is returned
			// instead and a degenerate box yields a zero-width viewport.
			if (height != 0)
				return SktMath.RoundDoubleToInt(width / height * initVP.Height);
			else
				return 0;
		}

		/// <summary>
		/// Mirror of CalculateViewPortWidth, computing height / width * initVP.Width: width 400,
		/// height 100 and initVP.Width 800 give 200. A zero width returns 0.
		/// </summary>
		public
		static
		int
		CalculateViewPortHeight(double	width,
								double	height,
								Rect		initVP
							 )
		{
			if (width != 0)
				return SktMath.RoundDoubleToInt(height / width * initVP.Width);
			else
				return 0;
		}

		/// <summary>
		/// The result keeps initVP's origin, matches the ratio of projBC's X and Y extents and fits
		/// inside initVP. The longer axis first takes the full viewport dimension; if the other
		/// axis then overflows, the shorter axis takes the full dimension instead. projBC is an in
		/// parameter, passed by read-only reference.
		/// </summary>
		public
		static
		void
		CalculateViewPort
			(in BoundingCube	projBC,
			 Rect				initVP,
			 out Rect			vp
			)
		{
			double deltaX = projBC.DeltaX;
			double deltaY = projBC.DeltaY;
			double x, y;
			// Wider than tall. With initVP 800 x 600 and deltas 400 x 100, height = 100 / 400 *
			// 800 = 200, which fits, so vp is 800 x 200. With initVP 800 x 300 and deltas 400 x
			// 390, height would be 780, so y becomes 300 and x = 400 / 390 * 300 ≈ 308.
			if (deltaX > deltaY)
			{
				int height = CalculateViewPortHeight(deltaX, deltaY, initVP);
				if (height <= initVP.Height)
				{
					x = initVP.Width;
					y = height;
				}
				else
				{
					y = initVP.Height;
					x = CalculateViewPortWidth(deltaX, deltaY, initVP);
				}
			}
			else
			{
				// Equal deltas land here, as does an all-zero box. With deltaY 0,
				// CalculateViewPortWidth returns 0, which fits, so vp gets width 0 and the full
				// initial height.
				int width = CalculateViewPortWidth(deltaX, deltaY, initVP);
				if (width <= initVP.Width)
				{
					y = initVP.Height;
					x = width;
				}
				else
				{
					x = initVP.Width;
					y = CalculateViewPortHeight(deltaX, deltaY, initVP);
				}
			}
			// x and y hold the computed width and height, not a position; the origin is copied
			// from initVP.
			vp = new Rect(initVP.X, initVP.Y, x, y);
		}
		// end CalculateViewPort

		//  The wall poly is a long thin polygon that spans the wall.  This routine
		//  shortens it at each end, by our minimum door and window distance from the
		//  wall.  This is the only valid area for drawing the door and window during
		//  drag, and it also saves major amounts of time during hit detection.  If
		//  all the points don't end up in the wall, then we won't let the user drop
		//  there.
		public
		const
		string
		SKT_ROOF_METAL = "Metal";

		/// <summary>
		/// Works on the polygon in place, and a null polygon is left as is. A vector is built by
		/// PointD.ScaledVector from P0, P1 and the metric or imperial minimum opening distance. It
		/// is added to point 0 and to the point at CircIndex(-1), and its negation is added to
		/// points 1 and 2. Both ends therefore shift only for a strip whose points 0 and
		/// CircIndex(-1) sit at one end and points 1 and 2 at the other; any other points are not
		/// moved.
		/// </summary>
		public
		static
		void
		SetWallPolyForDoorsAndWindows(Polygon	wallPolyForDoorsAndWindows,
									   bool		isMetric
									  )
		{
			if (wallPolyForDoorsAndWindows == null)
				return;

			// Both corners are read and the vector is built before any point moves, so every
			// AddVectToPoint call uses a vector taken from the unshifted geometry.
			PointD baseP0 = wallPolyForDoorsAndWindows.P0;
			PointD baseP1 = wallPolyForDoorsAndWindows.P1;

			PointD centVect = PointD.ScaledVector(baseP0,
													baseP1,
													DimDefs.GetDimDef(isMetric).MinDistOpeningFromWall
													);

			int baseP2ndx = wallPolyForDoorsAndWindows.CircIndex(-1);

			wallPolyForDoorsAndWindows.AddVectToPoint(0, centVect);
			wallPolyForDoorsAndWindows.AddVectToPoint(baseP2ndx, centVect);

			centVect = -centVect;

			wallPolyForDoorsAndWindows.AddVectToPoint(1, centVect);
			wallPolyForDoorsAndWindows.AddVectToPoint(2, centVect);
		}

		public const string GI_RF_NEW_MATERIAL = "RoofFace.NewMaterial";
		/// <summary>
		/// Joins the group's ID and the item's code with an underscore: ID 7 and code "FLR" give
		/// "7_FLR". A null item gives the empty string. group is dereferenced only when item is
		/// non-null, so a null group then throws NullReferenceException.
		/// </summary>
		public static string GetFlooringGroupName(ISketchTransferItemDoc item, Group group)
		{
			string val = "";

			if (item != null)
			{
				val = group.ID.ToString() + "_" + item.Code;
			}

			return val;
		}

		public const string GI_RF_TILE_AND_SLATE_TYPE = "RoofFace.TileAndSlateType";
		public const string GI_RF_ACTION = "RoofFace.Action";
		public const string GI_RF_REPAIR_SHINGLE_QTY = "RoofFace.RepairShingleQuantity";
		public const string GI_RF_REPAIR_SF = "RoofFace.RepairSF";
		public const string GI_REPLACE = "Replace";
		public const string GI_REPAIR = "Repair";
		public const char SKT_VARIABLE_DELIM = '.';
		public const int SKT_MAX_GROUP_NAME = 12;
		public const string SKT_MAIN_GROUP_NAME = "MAIN";

		/// <summary>
		/// Four distinct, consecutive codes rather than single bits, so they suit equality tests,
		/// not bitwise combination.
		/// </summary>
		public
		const
		uint
		CP_FRONT			= 1001,
		CP_BACK				= 1002,
		CP_ONPLANE			= 1003,
		CP_SPANNING			= 1004;

		public
		const
		uint
		BIGNORMAL_MULT = 1000000000;

		///<summary>
		///  Gets rid of overlapping polys, as long as they are not overlapping by 
		///  too much.
		///</summary>
		///
		public
		static
		void
		UnionPolys(List<Polygon>	polys,
				   double			epsilon
				  )
		{
			// Shorthand for the full overload with areaCheck on and copyLineInfo off. Only pairs
			// whose union area matches their summed areas merge, and no RIPolygon member data is
			// carried over.
			UnionPolys(polys, true, false, epsilon);
		} // UnionPolys


		/// <summary>
		/// A pair is accepted only when UnionXY succeeds, the result has no repeated vertex and,
		/// with areaCheck, the union area equals area1 + area2 under SktMath.DistCmp. Two 10 x 10
		/// squares sharing an edge give 200 = 100 + 100 and merge; squares overlapping by half give
		/// 150 and are refused. A refused pair is still thinned if one polygon lies inside the
		/// other. Each merge or removal shortens the list by one before the restart, so the scan
		/// ends after at most Count - 1 restarts.
		/// </summary>
		public
		static
		void
		UnionPolys(List<Polygon>	polys,
				   bool				areaCheck,
				   bool				copyLineInfo,
				   double			epsilon
				  )
		{
			// Duplicate points are stripped from the inputs first (1e-06 tolerance), so that
			// repeats already present in an input do not make the HasDuplicatePointsXY test reject
			// its union.
			foreach (Polygon poly in polys)
				poly.RemoveDuplicatePointsXY(true, 1e-06);

			for (int i = 0; i < polys.Count; ++i)
			{
				// area1 is taken once per i. polys[i] does not change inside the k loop, because
				// any accepted merge leaves the loop at once.
				double area1 = polys[i].AreaXY();
				//--------------------------------------------------------------------------
				for (int k = i + 1; k < polys.Count; ++k)
				{
					double area2 = polys[k].AreaXY();
					{
						Polygon unionPoly			   = new Polygon();
						Polygons		deletedHolePolys = new Polygons();

						if (polys[i].UnionXY(polys[k], unionPoly, deletedHolePolys, epsilon))
						{
							//  Don't accept if there are duplicate points.
							//--------------------------------------------
							if (!HasDuplicatePointsXY(unionPoly) &&
								(areaCheck == false || SktMath.DistCmp(unionPoly.AreaXY(), area1 + area2)))
							{
								// polys[i] is about to be removed, so its RIPolygon member data is
								// folded into polys[k], which survives and receives the union
								// shape.
								if (copyLineInfo &&
									polys[i] is RIPolygon && polys[k] is RIPolygon
								   )
								{
									((RIPolygon)polys[k]).MergeMemberData((RIPolygon)polys[i]);
								}

								// Collinear runs in the union are reduced before polys[k] takes
								// over its outline.
								unionPoly.CoalesceColinearSidesXY();
								polys[k].Set(unionPoly);
								// Removing index i, which is below k, shifts the survivor down one
								// slot without changing its contents.
								polys.RemoveAt(i);
								// After ++i the scan restarts at 0, because the grown polys[k] may
								// now union with, or contain, entries the scan has already passed.
								i = -1;
								break;
							}
						}
					}

					// Reached only when the pair did not merge. Containment is tested both ways,
					// and the enclosed polygon is dropped without any merging of member data.
					if (polys[i].IsPolyInsidePoly(polys[k])) // can't use plane yet, they may not be planar.
					{
						polys.RemoveAt(k);
						i = -1;
						break;
					}

					if (polys[k].IsPolyInsidePoly(polys[i]))
					{
						polys.RemoveAt(i);
						i = -1; // this will make it 0 next time through the loop.
						break;
					}
				}
			}
		} // end UnionPolys

		/// <summary>
		/// Receives the hole polygons that UnionXY removed from a union; returning false refuses
		/// that pair's merge.
		/// </summary>
		public
		delegate
		bool
		AllowHoles(Polygons holePolys);

		/// <summary>
		/// Unlike the four-argument overload, this one takes the tolerance second and has no
		/// repeated-vertex check and no containment removal. With allowHoles null, no hole list is
		/// made, null is passed to UnionXY, and holes never block a merge. Otherwise the callback
		/// runs once for each pair that passes the area check and loses at least one hole.
		/// </summary>
		public
		static
		void
		UnionPolys(List<Polygon>	polys,
				   double			eps,
				   bool				areaCheck,
				   bool				copyLineInfo,
				   AllowHoles		allowHoles
				  )
		{
			foreach (Polygon poly in polys)
				poly.RemoveDuplicatePointsXY(true, 1e-06);

			for (int i = 0; i < polys.Count; ++i)
			{
				double area1 = polys[i].AreaXY();
				//--------------------------------------------------------------------------
				for (int k = i + 1; k < polys.Count; ++k)
				{
					double area2 = polys[k].AreaXY();
					{
						Polygon				unionPoly	   = new Polygon();
						Polygons			deletedHolePolys = allowHoles != null ?
																new Polygons() : null;

						if (polys[i].UnionXY(polys[k], unionPoly, deletedHolePolys, eps))
						{
							if (areaCheck == false || SktMath.DistCmp(unionPoly.AreaXY(), area1 + area2))
							{
								bool goodToUnion = true;
								//  Just allow small holes in the union polygon.
								//----------------------------------------------
								if (allowHoles != null && deletedHolePolys.Count > 0)
								{
									// Early out on the first "false" callbsck.
									//-----------------------------------------
									goodToUnion = allowHoles(deletedHolePolys);
								}
								// A refused pair leaves both polygons unchanged, and the k loop
								// moves on to the next candidate.
								if (goodToUnion)
								{
									if (copyLineInfo &&
										polys[i] is RIPolygon && polys[k] is RIPolygon
									   )
									{
										((RIPolygon)polys[k]).MergeMemberData((RIPolygon)polys[i]);
									}

									unionPoly.CoalesceColinearSidesXY();
									polys[k].Set(unionPoly);
									polys.RemoveAt(i);
									// As in the other overload, i becomes 0 after the increment
									// and the list has one entry fewer.
									i = -1;
									break;
								}
							}
						}
					}
				}
			}
		} // end UnionPolys

		/// <summary>
		/// Compares every vertex with every later one by IsEqualByDistanceXY, O(n²), and returns at
		/// the first match; fewer than two points return false. It rejects a union outline that
		/// passes through the same point twice, which stripping duplicates from the inputs does not
		/// prevent.
		/// </summary>
		private
		static
		bool
		HasDuplicatePointsXY(Polygon poly)
		{
			for (int i = 0; i < poly.Count; ++i)
			{
				PointD c = poly[i];
				for (int k = i + 1; k < poly.Count; ++k)
				{
					if (c.IsEqualByDistanceXY(poly[k]))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Uses ReportedArea when it is positive. Otherwise it divides the computed Area() by
		/// 2322576, which is 1524², the square of FEET_INCH's units per foot, giving square feet.
		/// For example, ReportedArea 0 and Area() 4645152 add 2.0. Zero or negative ReportedArea
		/// both fall back to the computed area, and an empty list returns 0.
		/// </summary>
		public
		static
		double
		GetFaceTotals(List<RIFace> faces)
		{
			double ret = 0.0;

			foreach (RIFace face in faces)
			{
				if (face.Poly.ReportedArea > 0.0)
				{
					ret += face.Poly.ReportedArea;

				}
				else
					ret += face.Poly.Area() / 2322576.0;
			}
			return ret;
		} // end GetFaceTotals

		/// <summary>
		/// 762 * 762 * 2 = 1161288, half of 2322576, which makes it half a square foot in
		/// GetFaceTotals' area scale. The other two follow as 232257.6 and 3483864.
		/// </summary>
		public
		const
		double
		OUTLIER_THRESHOLD				= 1161288, //762 * 762 * 2,
		OVERLAP_THRESHOLD				= OUTLIER_THRESHOLD * 0.2,
		ALLOW_EAVE_HOLE_THRESHOLD		= OUTLIER_THRESHOLD * 3;

		/// <summary>
		/// These are static fields rather than const because FEET_INCH is a method call, which a
		/// constant cannot use. They are set at type initialization: 92.625 * 127 = 11763.375,
		/// rounded to 11763, then 13287 and 14811.
		/// </summary>
		public static int
		PRE_CUT_8_LENGTH = FEET_INCH(0, 92.625),
		PRE_CUT_9_LENGTH = FEET_INCH(0, 104.625),
		PRE_CUT_10_LENGTH = FEET_INCH(0, 116.625);

		public const string ITEM_CODE_OBJECT_NAME_POSTFIX = "_0";
		public const string OLD_SKETCHITEM_ELEMENT_NAME = "SKETCHITEM";
		public const string OLD_SKETCHITEMACT_ELEMENT_NAME = "SKETCHITEMACTIVITY";
		public const string VALBENIX_ITEMS_ELEMENT_PREFIX = "GEOMNIITEMS";

		//Project level sketch document info
		public
		const
		double
		ExtendExtWallsFromRoofCoalesceEps				= 127.0;

		public
		const
		string
		PROJECT_INFO_TAG = "PROJECT_INFO";

		public
		const
		uint
		WALL_MIN_DISTANCE = 0;

		/// <summary>
		/// 32 &gt;&gt; 3 is 4.
		/// </summary>
		public
		const
		int
		SKT_MIN_SELECT_DIST = 32 >> 3;

		/// <summary>
		/// DOC_TAG_SKT_ITEM and DOC_TAG_SKT_ITEM_ACTIVITY hold the same strings as the OLD_ tag
		/// constants above, so either name matches the same element.
		/// </summary>
		public const string DOC_TAG_PROJECT_SKETCH = "SKETCHDOCUMENTS";
		public const string DOC_TAG_SKT_DOCUMENT = "SKETCHDOCUMENT";
		public const string DOC_TAG_SKT_STRUCT = "SKETCHSTRUCTURE";
		public const string DOC_TAG_SKT_LEVEL = "SKETCHLEVEL";
		public const string DOC_TAG_SKT_ITEM = "SKETCHITEM";
		public const string DOC_TAG_SKT_ITEM_ACTIVITY = "SKETCHITEMACTIVITY";
		public const string DOC_TAG_SKT_NAME = "name";
		public const string DOC_TAG_SKT_KEY = "key";
		public const string DOC_TAG_SKT_ID = "id";
		public const string DOC_TAG_SKT_ITEM_CODE = "itemClientCode";
		public const string DOC_TAG_SKT_ACT_ID = "actID",
							DOC_TAG_SKT_ACT_USE_ALG_QTY = "useAlgQty",
							DOC_TAG_SKT_ACT_ALG_QTY = "algQty";

		public const string DOC_TAG_SKVW_CURR = "pathIDs";
		public const string DOC_TAG_SKVW_PROJ = "projections";
		public const string DOC_TAG_SKVW_UNDERLAY = "underlayPath";
		public const string DOC_TAG_SKVW_SCALE = "scale";

		public const string DOC_TAG_PROJECTDOC = "XACTDOC";
		///**
		// *  Handle old document readers here - all constants
		// */
		public const int SKT_VERSION_FIRST = 100;

		// previous document versions
		//------------------------------------------------------------------
		public const int SKT_VERSION_99_1 = 100;
		//  added WF_E0R0_RT_INT, etc. and WOF_CALC_DIM_VARS flags
		public const int SKT_VERSION_2000 = 101;
		//  added 'feetHeading' and 'isSF' attributes to item (affects: clySketch::ReadFile)
		public const int SKT_VERSION_2000_SF = 102;
		//  added block flags to clyRefObjEditData - SKT_BV_2000_1
		//  added 'originalShape' attribute to clyRefObjEditData - SKT_BV_2000_3
		//  added block heights to clyRefObjEditData - SKT_BV_2000_4 (7)
		public const int SKT_VERSION_2001 = 103;
		//  changes to math routines - differences in results - SKT_BV_2002_1
		public const int SKT_VERSION_2002_SF = 104;

		public const int SKT_VERSION_2002 = 105;
		public const int SKT_VERSION_2002_B = 106;

		//  added RW_USE_REPEAT_RIDGE_END flag
		public const int SKT_VERSION_2002_GE = 107;

		//  added lineDefFlags_ to line def
		public const int SKT_VERSION_2003_RMB = 108;
		public const int SKT_VERSION_2003_RM = 109;

		//  Changed slope values for new SKU's with 1/12 increment			SKT_BV_2003_1
		public const int SKT_VERSION_2003_RM2 = 110;

		//  Changed slope values for new SKU's with old SKU's with values	SKT_BV_2004_1
		//  > 22.6, < 24 as was done in above version to close to the next	SKT_BV_DBL_NEXT_1
		//  whole slope.
		//  This version gets around the problem of ExtWall not using twice	SKT_BV_2004_4
		//  the available offset for calculating the common rafter dropped
		//  height.
		public const int SKT_VERSION_2004 = 111;

		//  New March SP
		//  Changed slope values for new SKU's with old SKU's with values	SKT_BV_2004_1
		public const int SKT_VERSION_2004_SP_MARCH = 112;

		//  Changed slope values for new SKU's with old SKU's with values		SKT_BV_2004_1
		public const int SKT_VERSION_2004_SP_APRIL = 113;

		//  Changed slope values for new SKU's with old SKU's with values		SKT_BV_2004_1
		//  Updated the Christmas Sale Item Codes to closest match this time
		public const int SKT_VERSION_2004_SP_MAY = 114;

		//  Added ghost walls to be drawn
		public const int SKT_VERSION_2004_RM = 116;

		//  New Nov P-Shed SKU's
		public const int SKT_VERSION_2005_SF = 117;

		//  New Nov CX-11 SKU's
		public const int SKT_VERSION_2004_SP_NOV = 117;

		//  Fixed problems with the CX-18 roof algorithm.  Primitives that		SKT_BV_24I_1
		//  were 'very' close to original primitives were 1 SKU larger
		//  since the items API was querying the wrong part
		public const int SKT_VERSION_24I = 118;

		//  Changed slope values for new SKU's with old SKU's with values		SKT_BV_2004_1
		public const int SKT_VERSION_2006_SP_MAY = 119;

		//  Changed slope values for new SKU's with old SKU's with values
		public const int SKT_VERSION_2006_SP_NOV = 120;

		//  New Nov M-Shed SKU's
		public const int SKT_VERSION_2006_SF = 121;
		//  New Nov SpecialBuildings SKU's
		public const int SKT_VERSION_2008_SF = 122;
		//  Added DT_DORMER_STD
		public const int SKT_VERSION_2009_27 = 123;
		//	New Nov 2010 27.1A SKU's
		public const int SKT_VERSION_2010_271A = 124;
		//  added LT_DORMER_HDWALL line type to rip MM if dormer at eave isn't at top of wall
		//		removed later
		//	New Nov 2010 27.2 SKU's
		public const int SKT_VERSION_2010_272 = 125;
		//  New Nov 2012 27.5.0UC SKU's
		public const int SKT_VERSION_2012_275UC = 126;
		//New version added for integration with Production data
		public const int SKT_VERSION_2013_28 = 127;


		/// <summary>
		/// Aliases 127, the highest value above. No name holds 115, and SKT_VERSION_2005_SF and
		/// SKT_VERSION_2004_SP_NOV share 117, so the number alone cannot tell those two apart.
		/// </summary>
		public const int SKT_VERSION_CURRENT = SKT_VERSION_2013_28;
		///**
		// *  End Polywall flags.
		// */
		public
		const
		uint
		PWF_MISSING				=  0x00000001,
		PWF_E0R0CAP				=  0x00000002,
		PWF_E0R1CAP				=  0x00000004,
		PWF_E1R0CAP				=  0x00000008,
		PWF_E1R1CAP				=  0x00000010,
		PWF_TEMP_DISPLAY		=  0x00000020;

		///**
		// *  Extra flags.
		// */
		public
		const
		uint
		PWF_ROOF				=  0x0040,

		PWF_REFOBJEDGE			=  0x0080,
		//  This edge is a refObjEdge if attached to the ground.
		PWF_ONWALL				=  0x0100,

		PWF_ATTACHED			=  0x0200,
		PWF_ATTACHED_E0			=  0x0400,
		PWF_ATTACHED_E1			=  0x0800,
		PWF_HOLE				=  0x1000;

		// non-persistent flags
		//---------------------

		public
		const
		uint
		PWF_EVIEW				=  0x2000,
		PWF_VIEWED_SURF			=  0x4000,
		PWF_ARCED				=  0x8000,
		PWF_MASK				=  0xFFFF;

		/// <summary>
		/// WF flags use the upper 16 bits and PWF flags the lower 16, so both kinds fit in one uint
		/// and PWF_MASK or WF_MASK separates them. For example, PWF_ROOF | WF_DIRTY = 0x00010040,
		/// and masking with PWF_MASK leaves 0x0040.
		/// </summary>
		public
		const
		uint
		WF_DIRTY				= 0x00010000;

		/// <summary>
		/// Each cap flag and WF_TEMP_DISPLAY is its PWF_ counterpart shifted left 16 bits:
		/// PWF_E0R0CAP 0x2 &lt;&lt; 16 gives WF_E0R0CAP 0x20000.
		/// </summary>
		public
		const
		uint
		WF_E0R0CAP				= 0x00020000,		WF_E0R1CAP				= 0x00040000,
		WF_E1R0CAP				= 0x00080000,		WF_E1R1CAP				= 0x00100000,
		WF_TEMP_DISPLAY			= 0x00200000;

		public
		const
		uint
		WF_NO_SURF_E0			= 0x00400000,		WF_NO_SURF_E1			= 0x00800000,
		WF_VALID_SURF0			= 0x01000000,		WF_VALID_SURF1			= 0x02000000;

		public
		const
		uint
		WF_E0R0_RT_INT			= 0x04000000,		WF_E0R1_RT_INT			= 0x08000000,
		WF_E1R0_RT_INT			= 0x10000000,		WF_E1R1_RT_INT			= 0x20000000;

		/// <summary>
		/// Keeps only the upper half and is the complement of PWF_MASK.
		/// </summary>
		public
		const
		uint
		WF_MASK					= 0xFFFF0000;

		///**
		// *  Renderer Flags and Constants - some are used by the item builder as well
		// */
		public
		const
		uint
		MF_INITIAL_PLACEMENT	= 0x01,
		MF_EXPLICIT_SIZE		= 0x02;

		public
		const
		uint
		SECT_INVALID			= 0x01;

		public
		const
		double
		OBLIQUE_IMAGE_CENTER_X	= 0,
		OBLIQUE_IMAGE_CENTER_Y	= 0;
		///**
		// *  Standard Item Division.
		// */
		public
		const
		uint
		REPLACE_STDITEM			= 0x02;

		///**
		// *  Area item computations source.
		// */
		public
		const
		uint
		ACTIVITY_AREA = 0x4;

		public const bool DO_POLY_IN_POLY_COLINEAR_CHK = true;

		/// <summary>
		/// Three groups share this declaration with overlapping values; POS and ENABLE_DISPLAY_GRID
		/// are both 1. Each group therefore needs its own flags variable.
		/// </summary>
		public
		const
		uint
		POS							= 0x0001,		NEG							= 0x0002,
		ENABLE_DISPLAY_GRID			= 0x0001,		ENABLE_SNAP_GRID			= 0x0002,
		ENABLE_MERGE_SNAP			= 0x0004,		ENABLE_GROUP_BY_LEVEL		= 0x0008,
		ENABLE_EXISTING_PROPOSED	= 0x0010,		ENABLE_AUDIO_FEEDBACK		= 0x0020,
		ENABLE_MANUAL_CALCULATIONS	= 0x0040;

		public
		const
		uint
		MMS_SIDE_0	= 0x00000001,
		MMS_SIDE_1	= 0x00000002;

		/// <summary>
		/// MMS_ALL sets every bit, including both high flags. MMS_SIDE_0 and MMS_SIDE_1 above
		/// repeat the values 1 and 2.
		/// </summary>
		public
		const
		uint
		MMS_EDGES		= 0x00000001,	MMS_ANGLES		= 0x00000002,
		MMS_VERTICAL	= 0x40000000,	MMS_3D			= 0x80000000,
		MMS_ALL			= 0xFFFFFFFF;

		/// <summary>
		/// The low 16 bits hold an index and the bits above hold flags. For example, 5 | MM_RIDGE
		/// is 0x10000005, and masking with MM_INDEX_MASK returns 5. An index must stay below 65536
		/// to be recovered by the mask.
		/// </summary>
		public
		const
		uint
		MM_INDEX_MASK			= 0x0000FFFF,		MM_PARTIAL_HIP			= 0x00400000,
		MM_SPAN					= 0x00800000,		MM_GAMBREL_UPPER_RAFTER = 0x01000000,
		MM_GAMBREL_LOWER_RAFTER	= 0x02000000,		MM_HIP_RIDGE			= 0x04000000,
		MM_RIDGE_TO_RIDGE		= 0x08000000,		MM_RIDGE				= 0x10000000,
		MM_RAFTER_END0			= 0x20000000,		MM_RAFTER_END1			= 0x40000000,
		MM_3D						= 0x80000000;

		/// <summary>
		/// MMF_DEFAULT is 0, meaning no flag is set. The others are single bits from 0x001 to
		/// 0x4000 and combine with |.
		/// </summary>
		public
		const
		uint
		MMF_EDITABLE			= 0x001,
		MMF_HIGHLIGHTED			= 0x002,			MMF_TEXT_REVERSED		= 0x004,
		MMF_TEXT_ONLY			= 0x008,			MMF_STATIC				= 0x010,
		MMF_COALESCEABLE		= 0x020,			MMF_LEFT_JUSTIFY		= 0x040,
		MMF_RIGHT_JUSTIFY		= 0x080,			MMF_IS_ROOF				= 0x100,
		MMF_TEXT_ONLY_CUR_ZOOM	= 0x200,			MMF_EXPLODABLE			= 0x400,
		MMF_EXPLODE				= 0x800,			MMF_HIDE_UNITS			= 0x1000,
		MMF_GREY_EDITABLE		= 0x2000,			MMF_EXTRA_OFFSET		= 0x4000,
		MMF_DEFAULT				= 0;


		public
		const
		uint
		LMDF_SLASH_END0		= 0x00000001,		LMDF_SLASH_END1		= 0x00000002,
		LMDF_LEFT_OFFSET	= 0x00000010,		LMDF_NO_SHIFT		= 0x00020000,
		LMDF_2D_AND_3D		= 0x40000000,		LMDF_3D				= 0x80000000;

		public
		const
		uint
		EHF_ACTIVE = 0x0001, EHF_PRIMARY = 0x0002;

		/// <summary>
		/// 127 equals FEET_INCH(0, 1). The tolerances below reuse it and its fractions: 63.5 is a
		/// half, 31.75 a quarter, 15.875 an eighth and 7.9375 a sixteenth.
		/// </summary>
		public
		const
		double
		FIND_POINT_EPS			= 127.0,
		UNIONXY_EPS				= 0.0001;

		/// <summary>
		/// 63.5 * 4.0 = 254, the same as FEET_INCH(0, 2).
		/// </summary>
		public
		const
		double
		EDGE_OFFSET_EPS			= 63.5 * 4.0;

		public
		const
		double
		EDGE_MATCH_DEGREES_EPS	= 1; // .25 was too big an angle

		public
		const
		double
		PRIM_ORIENT_EPS_DEGREES = 5; // .25 was too big an angle

		public
		const
		double
		PRIM_SLOPE_EPS_SKU		= 8;

		public
		const
		double
		RIDGE_HIP_EPS			= 1.0 / 128.0;

		public
		const
		double
		EAVE_EDGE_ANGLE_EPS = 1;

		public
		const
		double
		CLASSIFY_ON_PLANE_EPS				= 63.5;

		public
		const
		double
		DUTCH_GABLE_HEIGHT_EPS				= 762.0;

		/// <summary>
		/// 7620 / 10.0 divides by a double, so the result is 762.0 with no integer truncation, the
		/// same as FEET_INCH(0, 6).
		/// </summary>
		public
		const
		double
		TURRET_CENTER_EPS					= 7620 / 10.0,
		TURRET_SLOPE_EPS					= 31.75;

		public
		const
		double
		GAMBREL_SLOPE_EPS					= 31.75,
		GAMBREL_BASELINE_Z_EPS				= 127;

		/// <summary>
		/// 127.0 * 6 = 762.
		/// </summary>
		public
		const
		double
		GetLineTotalsRidgeLineEps			= 127.0 * 6;

		public
		const
		int
		R2EF_EPSILON						= 6; // used for min # debug checks.

		public
		const
		double
		GetUSPolyFromLineOffsetsSharedLinesEps	= 127.0;

		public
		const
		double
		FixupConnsAfterSplitFindPointXYEps = 7.9375;

		public
		const
		double
		AssembleFacesUnionPolyCoalesceEps				= 127.0;

		public
		const
		double
		CreateBaseUnionPolyCoalesceEps				 = 127.0;

		public
		const
		double
		AllowExtendOverHoleSegEps						 = 127.0;

		public
		const
		double
		ExtendToBoundsMergePolysCoalesceEps		= 127.0;

		public
		const
		double
		FindOverlapRemoveDupPointsEps			 = 15.875;

		public
		const
		double
		ExtendOverlapPolysForFullEdgeFindSharedLinesEps	= 127.0;

		public
		const
		double
		ExtendOverlapPolysForFullEdgePolyInsidePolyEps	= 63.5;

		public
		const
		double
		GetParrallelLineOverlapsDistEps					= 127.0;

		public
		const
		double
		GetParrallelLineOverlapsRemoveDupPointsEps		= 15.875;

		public
		const
		double
		SplitConcaveOverlapPolysFindSharedLinesEps		= 127.0;

		public
		const
		double
		Get3rdPartyEdgeOffsetsFindSharedLinesEps			= 127.0;

		public
		const
		double
		BuildBspTreeClassifyPolysEps								= 127.0;

		public
		const
		double
		ClassifyPolyExactClassificationEps							= 70.0;

		public
		const
		double
		RemoveOverlappingSegmentsZeroLengthEps						= 127.0;

		public
		const
		double
		CreateEaveSectionsMinEaveEdgeLength							= 127.0;

		public
		const
		double
		SURFACE_BUDDIES_EPS											= 127;

		public
		const
		double
		WALL_OPENING_OVERLAP_EPS									= 762;

		public
		const
		uint
		PF_STAIRCASE					= 0x00000008;

		public
		const
		uint
		HOLE						= 0x00000001;

		/// <summary>
		/// REFLINE_INVALID and RFF_PRIMARY are both 1, and later groups reuse bits too, so each
		/// group must be read from its own flags value. RF_DEFAULT = 0x10 | 0x40 = 0x50.
		/// </summary>
		public
		const
		uint
		REFLINE_INVALID				= 0x0001,

		///**
		// *  GetRoofFacesWeak flags.
		// */

		RFF_PRIMARY					= 0x00000001,

		///**
		// *  flags for calcHeightGrade 
		// */
		FPET_NONE					= 0,
		FPET_EAVE					= 0x00000002,
		FPET_RAKE					= 0x00000004,

		///**
		// *  clySketch flags
		// */
		RF_MEASURE_RAFTERS			= 0x00000004,
		RF_MEASURE_LEFT_RAFTER_DEPRECATED = 0x00000008,
		RF_SAME_SLOPES				= 0x00000010,
		RF_MEASURE_RIDGE			= 0x00000020,
		RF_MEASURE_SLOPE			= 0x00000040,
		RF_MEASURE_EAVE_HEIGHT		= 0x00000080,
		RF_DEFAULT					= RF_SAME_SLOPES | RF_MEASURE_SLOPE;


		/// <summary>
		/// WOF_VER_99_1_MASK = 0xFF covers the eight flags from WOF_INVALID to WOF_ENDS_REVERSED,
		/// and masking drops WOF_DOUBLE_DOOR and everything after it. For example, WOF_MAIN_DOOR |
		/// WOF_HINGE_AT_E0 = 0x1010 becomes 0x10. RIDGE_POINT, OBJECT_BUILDER_INVALID and
		/// WOF_INVALID all reuse the value 1.
		/// </summary>
		public
		const
		uint
		RIDGE_POINT					= 0x00000001,
		EXTERIOR_POINT				= 0x00000002,

		OBJECT_BUILDER_INVALID		= 0x00000001,

		WOF_INVALID					= 0x00000001,
		WOF_E0_ATTACHED				= 0x00000002,
		WOF_E1_ATTACHED				= 0x00000004,
		WOF_CALC_DIM_VARS			= 0x00000008,
		WOF_HINGE_AT_E0				= 0x00000010,
		WOF_ROTATE_CW				= 0x00000020,
		WOF_GOES_TO_TOP				= 0x00000040,
		WOF_ENDS_REVERSED			= 0x00000080,

		// used when we only had the Big Door and Door flags
		WOF_VER_99_1_MASK			= 0x000000ff,

		WOF_DOUBLE_DOOR				= 0x00000100,
		WOF_WINDOW_GRID				= 0x00000200,
		WOF_SURF0_GOES_TO_CEILING	= 0x00000400,
		WOF_SURF1_GOES_TO_CEILING	= 0x00000800,
		WOF_MAIN_DOOR				= 0x00001000;

		/// <summary>
		/// Each line type is a single bit, so one value can combine several types.
		/// </summary>
		public
		const
		uint
		LT_EXTERIOR_EDGE			= 0x01,
		LT_INTERIOR_EDGE			= 0x02,
		LT_COMMON_RAFTER			= 0x04,
		LT_UNDEFINED				= 0x08, // newer format
		LT_RIDGE_RAFTER				= 0x10,
		LT_VALLEY_RAFTER			= 0x20;

		/// <summary>
		/// Height is defined from the width, so the bitmap stays square at 9 x 9 if the width
		/// changes.
		/// </summary>
		public
		const
		uint
		SKT_EH_BITMAP_WIDTH			= 9,
		SKT_EH_BITMAP_HEIGHT		= SKT_EH_BITMAP_WIDTH;

		/* 
			Colors
		*/
		public
		const
		uint
		SKT_TEMP_GRAY = 128,
		SKT_UNDERLAY_GRAY = 210;

		// SDF draw attachment point logic.
		public
		const
		uint
		SDF_HIGHLIGHT_ATTACH_FLAGS = 0xFC00;

		/// <summary>
		/// 1524 units per foot is 12 × 127 units per inch, so feet and inches share one scale:
		/// FEET_INCH(1, 6) = 1524 + 762 = 2286. Fractional results are rounded to an int by
		/// SktMath.RoundDoubleToInt.
		/// </summary>
		public
		static
		int
		FEET_INCH(int feet, double inch)
		{
			return SktMath.RoundDoubleToInt(feet * 1524.0 + inch * 127.0);
		}
	}

	/// <summary>
	/// Holds string constants only and keeps no state.
	/// </summary>
	public class DefaultGrpNames
	{
		public const string DECK = "Deck1";
		public const string ROOF = "Roof";
		public const string ROOF1 = "Roof1";
		public const string ROOM = "Room";
		public const string ROOM1 = "Room1";
		public const string SECTOR = "Area1";
		public const string LEVELSLICE = "LevelSlice1";
		public const string STAIRS = "Stairs";
		public const string MISSING_WALL = "MissingWall";
		public const string DOOR = "Door";
		public const string LANDING = "Landing";
		public const string WINDOW = "Window";
		public const string REF_OBJECT = "Block1";
		public const string SHAPE = "Shape1";
		public const string REFLINE = "RefLine1";
		public const string REFPT = "RefPoint1";
	}

	/// <summary>
	/// These named List&lt;T&gt; subclasses add no members and only forward the three List&lt;T&gt;
	/// constructors. [Serializable] lets serializers that require the attribute handle them,
	/// provided the element type is serializable too.
	/// </summary>
	[Serializable]
	public class
		CoveringStartPoints
		: List<CoveringStartPoint>
	{
		public CoveringStartPoints() { }
		/// <summary>
		/// A negative capacity makes List&lt;T&gt; throw ArgumentOutOfRangeException.
		/// </summary>
		public CoveringStartPoints(int val) : base(val) { }
		/// <summary>
		/// Copies the sequence's elements into a new list, so later adds or removes on either
		/// collection do not affect the other. A null sequence throws ArgumentNullException.
		/// </summary>
		public CoveringStartPoints(IEnumerable<CoveringStartPoint> val) : base(val) { }
	}


	[Serializable]
	public class
		MergeInfos
		: List<MergeInfo>
	{
		public MergeInfos() { }
		public MergeInfos(int val) : base(val) { }
		public MergeInfos(IEnumerable<MergeInfo> val) : base(val) { }
	}

	[Serializable]
	public class
		EHInfos
		: List<EditHandleInfo>
	{
		public EHInfos() { }
		public EHInfos(int val) : base(val) { }
		public EHInfos(IEnumerable<EditHandleInfo> val) : base(val) { }
	}

	[Serializable]
	public class
		VariableDefs
		: List<VariableDef>
	{
		public VariableDefs() { }
		public VariableDefs(int val) : base(val) { }
		public VariableDefs(IEnumerable<VariableDef> val) : base(val) { }
	}

	[Serializable]
	public class
		VariableRefs
		: List<VariableRef>
	{
		public VariableRefs() { }
		public VariableRefs(int val) : base(val) { }
		public VariableRefs(IEnumerable<VariableRef> val) : base(val) { }
	}
	[Serializable]
	public class
		FramingItems
		: List<FramingItem>
	{
		public FramingItems()
		{ }
		public FramingItems(int capacity) : base(capacity)
		{ }
		public FramingItems(IEnumerable<FramingItem> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		FootingItems
		: List<FootingItem>
	{
		public FootingItems()
		{ }
		public FootingItems(int capacity) : base(capacity)
		{ }
		public FootingItems(IEnumerable<FootingItem> collection) : base(collection)
		{ }
	}
	[Serializable]
	public class
		Bases
		: List<Base>
	{
		public Bases()
		{ }
		public Bases(int capacity) : base(capacity)
		{ }
		public Bases(IEnumerable<Base> collection) : base(collection)
		{ }
	}
	[Serializable]
	public class
		Structures
		: List<Structure>
	{
		public Structures()
		{ }
		public Structures(int capacity) : base(capacity)
		{ }
		public Structures(IEnumerable<Structure> collection) : base(collection)
		{ }
	}
	[Serializable]
	public class
		Levels
		: List<Level>
	{
		public Levels()
		{ }
		public Levels(int capacity) : base(capacity)
		{ }
		public Levels(IEnumerable<Level> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		Rooms
		: List<Room>
	{
		public Rooms()
		{ }
		public Rooms(int capacity) : base(capacity)
		{ }
		public Rooms(IEnumerable<Room> collection) : base(collection)
		{ }
	}


	[Serializable]
	public class
		Staircases
		: List<Staircase>
	{
		public Staircases()
		{ }
		public Staircases(int capacity) : base(capacity)
		{ }
		public Staircases(IEnumerable<Staircase> collection) : base(collection)
		{ }
	}


	[Serializable]
	public class
		Walls
		: List<Wall>
	{
		public Walls() { }
		public Walls(int val) : base(val) { }
		public Walls(IEnumerable<Wall> val) : base(val) { }
	}


	[Serializable]
	public class
		StaircaseWalls
		: List<StaircaseWall>
	{
		public StaircaseWalls()
		{ }
		public StaircaseWalls(int capacity) : base(capacity)
		{ }
		public StaircaseWalls(IEnumerable<StaircaseWall> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		LevelVerts
		: List<LevelVertex>
	{
		public LevelVerts()
		{ }
		public LevelVerts(int capacity) : base(capacity)
		{ }
		public LevelVerts(IEnumerable<LevelVertex> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		Sectors
		: List<Sector>
	{
		public Sectors()
		{ }
		public Sectors(int capacity) : base(capacity)
		{ }
		public Sectors(IEnumerable<Sector> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		LevelSlices
		: List<LevelSlice>
	{
		public LevelSlices()
		{ }
		public LevelSlices(int capacity) : base(capacity)
		{ }
		public LevelSlices(IEnumerable<LevelSlice> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		SectorWalls
		: List<SectorWall>
	{
		public SectorWalls()
		{ }
		public SectorWalls(int capacity) : base(capacity)
		{ }
		public SectorWalls(IEnumerable<SectorWall> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		EditableDoodads
		: List<EditableDoodad>
	{
		public EditableDoodads()
		{ }
		public EditableDoodads(int capacity) : base(capacity)
		{ }
		public EditableDoodads(IEnumerable<EditableDoodad> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		Doodads
		: List<Doodad>
	{
		public Doodads()
		{ }
		public Doodads(int capacity) : base(capacity)
		{ }
		public Doodads(IEnumerable<Doodad> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		PhotoList
		: List<Photo>
	{
		public PhotoList()
		{ }
		public PhotoList(int capacity) : base(capacity)
		{ }
		public PhotoList(IEnumerable<Photo> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		Groups
		: List<Group>
	{
		public Groups() { }
		public Groups(int val) : base(val) { }
		public Groups(IEnumerable<Group> val) : base(val) { }
	}

	[Serializable]
	public class
		Dimensioneds
		: List<Dimensioned>
	{
		public Dimensioneds() { }
		public Dimensioneds(int val) : base(val) { }
		public Dimensioneds(IEnumerable<Dimensioned> val) : base(val) { }
	}

	[Serializable]
	public class
		Roof2s
		: List<Roof2>
	{
		public Roof2s()
		{ }
		public Roof2s(int capacity) : base(capacity)
		{ }
		public Roof2s(IEnumerable<Roof2> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		StdRoof2s
		: List<StdRoof2>
	{
		public StdRoof2s()
		{ }
		public StdRoof2s(int capacity) : base(capacity)
		{ }
		public StdRoof2s(IEnumerable<StdRoof2> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class
		RefPoints
		: List<RefPoint>
	{
		public RefPoints() { }
		public RefPoints(int val) : base(val) { }
		public RefPoints(IEnumerable<RefPoint> val) : base(val) { }
	}
}
