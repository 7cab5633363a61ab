using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi {
	public class AutoAddPrimBase {
		/// <summary>
		/// Width alotted to placement area for a single row of added shapes before a new row is added
		/// </summary>
		public const double MAX_PLACEMENT_WIDTH = 152400.0;

		/// <summary>
		/// Horizontal space between shapes in placement area
		/// </summary>
		public const double PLACEMENT_SPACE = 15240.0;

		protected Document _doc;
		protected Level _level;

		protected double _xOffset;
		protected double _yOffset;
		protected double _left;
		protected double _top;

		protected double _lowerLength;
		protected double _upperLength;
		protected double _stairWidth;
		protected double _landingLength;
		protected double _landingWidth;
		protected double _riserHeight;
		protected double _lowerRiserCount;
		protected double _upperRiserCount;
		protected double _treadDepth;
		protected double _treadOverhang;
		protected double _lowerTreadCount;
		protected double _upperTreadCount;

		public AutoAddShape Shape;

		public bool AutoPosition;
		public bool AutoCaptured;

		public Transform Transform;
		public String DispName;

		protected bool _initialized;

		public Dictionary<AutoAddValue, double> Values;
		public Polygon FootPrintPoly;

		public double Latitude;
		public double Longitude;
		public CeilingTypeID CeilingType;
		public SktGroupingType GroupingType;
		public int AddedGrpID;

		protected Level Level { get => _level; set => _level = value; }

		protected AutoAddPrimBase(Document doc, Level level) {
			_doc = doc;
			_level = level;
			_initialized = false;
			_xOffset = 0.0;
			_yOffset = 0.0;
			_left = 0.0;
			_top = 0.0;
			AutoPosition = true;
			AutoCaptured = false;
			Values = new Dictionary<AutoAddValue, double>();
			// Every value starts at zero, so the TryGetValue lookups below succeed and unset
			// values come out as zero.
			foreach (AutoAddValue av in Enum.GetValues(typeof(AutoAddValue))) {
				Values.Add(av, 0.0);
			}
		}

		/// <summary>
		/// Call before each placement. The first call fixes the start column and the anchor corner,
		/// and later calls only move to a new row when the current one is full.
		/// </summary>
		protected void Initialize() {
			BoundingCube bc = Level.GetBoundingCube(null);
			// An empty level gives a zero-sized box in X and Y but keeps its Z range, so placement
			// starts at the origin.
			if (bc.IsEmpty()) {
				PointD lo = new PointD(0, 0, bc.Lo.Z);
				PointD hi = new PointD(0, 0, bc.Hi.Z);
				bc = new BoundingCube(lo, hi);
			}
			if (!_initialized) {
				// The first shape starts one gap to the right of the level, e.g. a level 100000
				// wide gives 115240.
				_xOffset = bc.DeltaX + PLACEMENT_SPACE; // start to the right of the level
				_left = bc.Lo.X;
				_top = bc.Hi.Y;
				_initialized = true;
			}
			// Once the offset is past 152400, placement moves down by the level height plus one
			// gap and starts again at the left.
			if (_xOffset > MAX_PLACEMENT_WIDTH) { // new row
				_yOffset = bc.DeltaY + PLACEMENT_SPACE;
				_xOffset = 0.0;
			}
			// There are some auto added rooms that will never be captured with this method, but placements will be approximately where the
			// user intended.
			if (!AutoCaptured) {
				// Without capturing, any footprint from an earlier shape is dropped so it is not
				// used again.
				FootPrintPoly = null;
			}
		}

		/// <summary>
		/// This routine is used in converting the ends of shapes like the ell and tee from 2 point lines can be with only one width parameter
		/// (with capturing enabled) to a polygon.  It creates an identical polygon but with four vertices.  It accomplishes this by
		/// doing incremental translations and turns and adding the resulting vertices to the provided polygon.
		/// </summary>
		/// <param name="scailerA">Width lower</param>
		/// <param name="scailerB">Length lower</param>
		/// <param name="scailerC">Width upper</param>
		/// <param name="scailerD">Length upper</param>
		/// <param name="poly">Target polygon</param>
		/// <param name="lastPt">Pre-set to begin corner of the shape all translations are from this to avoid cumulative errors</param>
		/// <param name="vec">Pre-set to a unit vector parallel to the shape's major axis should always be rotated to avoid cumulative errors.  Direction is unimportant so the rotation could also be externally described on translation.</param>
		/// <param name="negative90">A switch for rotating it in the two directions necessary to satisfy the eell (negative 90) and tee (positive 90).</param>
		protected static void AddPointsToPoly(double scailerA, double scailerB, double scailerC, double scailerD, Polygon poly, ref PointD lastPt, ref PointD vec, bool negative90) {
			// Adds five points, starting at lastPt. lastPt and vec come back at the last point and
			// direction so the caller can go on from there.
			poly.AddPoint(lastPt);
			PointD pd = vec * scailerB;
			lastPt = lastPt + pd;
			poly.AddPoint(lastPt);
			vec = vec.RotateXYMinus90();
			pd = vec * scailerC;
			lastPt = lastPt + pd;
			poly.AddPoint(lastPt);
			vec = vec.RotateXYMinus90();
			pd = vec * scailerA;
			lastPt = lastPt + pd;
			poly.AddPoint(lastPt);
			Angle.Turn ang = negative90 ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0;
			vec = vec.RotateXY(ang);
			pd = vec * scailerD;
			lastPt = lastPt + pd;
			poly.AddPoint(lastPt);
		}

		/// <summary>
		/// Builds the angled room outline from LengthA to LengthD. It fails unless LengthC is
		/// greater than LengthA and LengthB is greater than LengthD; equal values fail as well.
		/// </summary>
		public static bool AngledRoomPolygon(Dictionary<AutoAddValue, double> valueDictionary, double elevation, out Polygon poly) {
			bool success = true;
			poly = new Polygon();
			if (valueDictionary == null) {
				return false;
			}
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthA, out double la);
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthB, out double lb);
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthC, out double lc);
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthD, out double ld);
			if (!success) {
				return false;
			}
			if (lc.LE(la) || lb.LE(ld)) {
				return false;
			}
			PointD pt = PointD.Origin;
			PointD vec = new PointD(0.0, -1.0, 0.0);
			// LengthC is passed as the lower width and LengthB as the upper width, so the room
			// starts with a side of LengthA running down from the origin.
			AddPointsToPoly(lc, la, lb, ld, poly, ref pt, ref vec, true);
			poly.SetZs(elevation);
			return success;
		}

		/// <summary>
		/// Builds the L room from LengthA to LengthD. Unlike the angled room, the lengths are not
		/// checked against each other.
		/// </summary>
		public static bool LRoomPoly(Dictionary<AutoAddValue, double> valueDictionary, double floorElevation, out Polygon poly) {
			bool success = true;
			poly = new Polygon();
			if (valueDictionary == null) {
				return false;
			}
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthA, out double la);
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthB, out double lb);
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthC, out double lc);
			success &= valueDictionary.TryGetValue(AutoAddValue.LengthD, out double ld);
			if (!success) {
				return false;
			}
			PointD pt = PointD.Origin;
			PointD vec = new PointD(0.0, -1.0, 0.0);
			// This closing side covers the part of LengthA that LengthC leaves over, e.g. LengthA
			// 20 and LengthC 8 give 12.
			double scaler = la - lc;
			// The positive 90 turn sends the last side the other way from the angled room's side,
			// and the extra point below then closes the L.
			AddPointsToPoly(lc, la, lb, ld, poly, ref pt, ref vec, false);
			vec = vec.RotateXYMinus90();
			PointD pd = vec * scaler;
			pt += pd;
			poly.AddPoint(pt);
			poly.SetZs(floorElevation);
			return success;
		}

		public static bool SquareRoomPoly(Dictionary<AutoAddValue, double> valueDictionary, double floorElevation, out Polygon poly) {
			bool success = true;
			poly = new Polygon();
			if (valueDictionary == null) {
				return false;
			}
			success &= valueDictionary.TryGetValue(AutoAddValue.Length, out double len);
			success &= valueDictionary.TryGetValue(AutoAddValue.Width, out double wid);
			if (!success) {
				return false;
			}
			PointD pt = PointD.Origin;
			PointD vec = new PointD(0.0, -1.0, 0.0);
			// Only four corners are added, because the last step lands back on the origin. Even
			// steps use the length and odd steps use the width.
			for (int i = 0; i < 4; i++) {
				poly.AddPoint(pt);
				vec = vec.RotateXY(Angle.Turn.Neg90_0);
				PointD delta = vec;
				delta = delta.Multiply(i % 2 == 0 ? len : wid);
				pt = pt.Add(delta);
			}
			poly.SetZs(floorElevation);
			return success;
		}

		/// <summary>
		/// Adds the corners (0,wid), (len,wid), (len,0) and the origin in that order. No elevation
		/// is set here, so Z stays zero.
		/// </summary>
		public static bool CreateRoofFootprintPolygon(Dictionary<AutoAddValue, double> valueDictionary, out Polygon poly) {
			bool success = true;
			poly = new Polygon();
			if (valueDictionary == null) {
				return false;
			}
			success &= valueDictionary.TryGetValue(AutoAddValue.Length, out double len);
			success &= valueDictionary.TryGetValue(AutoAddValue.Width, out double wid);
			if (!success) {
				return false;
			}
			PointD l01 = new PointD(len, 0.0, 0.0);
			PointD w01 = new PointD(0, wid, 0.0);
			PointD pt1 = l01;
			PointD pt2 = pt1 + w01;
			PointD pt3 = pt2 - l01;
			poly.AddPoint(pt3);
			poly.AddPoint(pt2);
			poly.AddPoint(pt1);
			poly.AddPoint(PointD.Origin);
			return success;
		}
	}
}
