/*
 * Measures two depths for a segment flattened to one Z: at each end, the perpendicular gap between
 * that end and the far endpoint of the adjoining line. The constructor picks the far endpoints
 * once, and Update recomputes the feet of the perpendiculars whenever the segment moves.
 * GetMeasurements and GetLinearMeasurement then expose side 0 as MSR_BREAK and side 1 as MSR_A_IN,
 * and UpdateMeasurementWork turns a typed depth into a new segment midpoint.
 */
namespace Sketch.Busi
{
	using System;
	using Sketch.Sys;
	using Sketch.Utils;
	using Sketch.CoreInterface;
	using Extras = Sketch.Interface.Extras.SktMathExt;

	[Serializable]
	public class DepthMeasurementHelper : Measurable
	{
		readonly Document _doc;
		readonly double _zValue;
		PointD _pt0;
		PointD _pt1;
		PointD _otherPt0;
		PointD _otherPt1;
		/// <summary>
		/// Segment direction as first given, which stays fixed across Update calls; an obtuse side
		/// measures against a line through the far point parallel to it.
		/// </summary>
		readonly PointD _originalLineVector;
		bool _hideMeasurement0;
		bool _hideMeasurement1;
		PointD _perpendicularPt0;
		PointD _perpendicularPt1;
		/// <summary>
		/// True when the far point's projection parameter falls in the 0..1 range of the segment;
		/// this decides which pair of points the depth spans.
		/// </summary>
		bool _isAcuteAngle0;
		bool _isAcuteAngle1;


		public DepthMeasurementHelper(LineSeg line, LineSeg line0, LineSeg line1, Document doc, double zValue, double epsilonSamePt)
		{
			_doc = doc;
			_zValue = zValue;

			//ignore line.P0.Z
			_pt0 = line.P0;
			_pt1 = line.P1;
			
			this._pt0 = _pt0.SetZ(this._zValue);
			this._pt1 = _pt1.SetZ(this._zValue);
			
			_originalLineVector = PointD.Vector(_pt0, _pt1);
			
			PointD lineP00 = line0.P0;
			PointD lineP01 = line0.P1;
			double lp00Dist = lineP00.Distance2D(_pt0);
			// Takes the end of line0 away from pt0: when Extras.LT0 reports line0.P0 within
			// epsilonSamePt of pt0, the other end P1 is used.
			_otherPt0 = Extras.LT0(lp00Dist, epsilonSamePt) ? lineP01 : lineP00;
			_otherPt0 = this._otherPt0.SetZ(this._zValue);
			
			PointD lineP10 = line1.P0;
			PointD lineP11 = line1.P1;
			double lp10Dist = lineP10.Distance2D(_pt1);
			_otherPt1 = Extras.LT0(lp10Dist, epsilonSamePt) ? lineP11 : lineP10;
			_otherPt1 = this._otherPt1.SetZ(this._zValue);
			Update(line);
		}

		public void Update(LineSeg line)
		{
			this._pt0 = line.P0;
			this._pt1 = line.P1;
			this._pt0 = _pt0.SetZ(this._zValue);
			this._pt1 = _pt1.SetZ(this._zValue);

			LineSeg segT0 = new LineSeg(_pt0, _pt1);
			// Example: with pt0 (0,0), pt1 (10,0) and a far point at (3,4), if SnapT yields t0 =
			// 0.3 the side is acute and GetPointByT gives the foot (3,0), so the depth runs from
			// (3,4) to (3,0) with length 4.
			double t0 = segT0.SnapT(_otherPt0);
			_isAcuteAngle0 = Extras.Range0_1(t0);
			_hideMeasurement0 = false;
			if (_isAcuteAngle0)
				_perpendicularPt0 = segT0.GetPointByT(t0);
			else
			{
				// Outside the segment the roles swap: pt0 is projected onto a line through the far
				// point that runs along the original direction, so the depth runs from pt0 to that
				// foot.
				var otherPt0OffsetPt = _otherPt0 + _originalLineVector;
				var lineSegOter0 = new LineSeg(_otherPt0, otherPt0OffsetPt);
				var ot0 = lineSegOter0.SnapT(_pt0);
				_perpendicularPt0 = lineSegOter0.GetPointByT(ot0);
				// Here the end point projects onto the far point itself (t = 0), so the depth
				// would be zero and is hidden. The flag is cleared again while the side is acute.
				_hideMeasurement0 = Extras.EQ0(ot0);
			}

			double t1 = segT0.SnapT(_otherPt1);
			_isAcuteAngle1 = Extras.Range0_1(t1);
			_hideMeasurement1 = false;
			if (_isAcuteAngle1)
				_perpendicularPt1 = segT0.GetPointByT(t1);
			else
			{
				var otherPt1OffsetPt = _otherPt1 + _originalLineVector;
				var lineSegOter1 = new LineSeg(_otherPt1, otherPt1OffsetPt);
				var ot1 = lineSegOter1.SnapT(_pt1);
				_perpendicularPt1 = lineSegOter1.GetPointByT(ot1);
				// Side 1 is hidden when the projection parameter equals 1, that is when pt1's foot
				// lands at otherPt1 + _originalLineVector rather than at otherPt1.
				_hideMeasurement1 = Extras.EQ1(ot1);
			}
		}

		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (!_hideMeasurement0)
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK, false, _doc));

			if (!_hideMeasurement1)
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_IN, false, _doc));

			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			uint ID = mmt.GetID();

			switch (ID)
			{
				case (uint)MSR_TYPE.MSR_BREAK:
					if (_isAcuteAngle0)
					{
						pt0 = _otherPt0;
						pt1 = _perpendicularPt0;
					}
					else
					{
						pt0 = _pt0;
						pt1 = _perpendicularPt0;
					}
					return true;

				case (uint)MSR_TYPE.MSR_A_IN:
					if (_isAcuteAngle1)
					{
						pt0 = _otherPt1;
						pt1 = _perpendicularPt1;
					}
					else
					{
						pt0 = _pt1;
						pt1 = _perpendicularPt1;
					}
					return true;

				default:
					pt0 = pt1 = PointD.Origin;
					return false;
			}

		}

		public bool UpdateMeasurementWork(Measurement pMsr, double newValue, out PointD newMidPoint)
		{
			var mPt = PointD.GetMidPoint(_pt0, _pt1);
			double oldLength;
			PointD dir;
			switch ((MSR_TYPE)pMsr.GetID())
			{
				case MSR_TYPE.MSR_BREAK:
					PointD from0 = _isAcuteAngle0 ? _otherPt0 : _perpendicularPt0;
					PointD to0 = _isAcuteAngle0 ? _perpendicularPt0 : _pt0;
					oldLength = from0.Distance2D(to0);
					dir = PointD.NormalizedVectorXY(from0, to0);
					break;
				case MSR_TYPE.MSR_A_IN:
					PointD from1 = _isAcuteAngle1 ? _otherPt1 : _perpendicularPt1;
					PointD to1 = _isAcuteAngle1 ? _perpendicularPt1 : _pt1;
					oldLength = from1.Distance2D(to1);
					dir = PointD.NormalizedVectorXY(from1, to1);
					break;
				default:
					newMidPoint = mPt;
					return false;
			}
			// The midpoint moves along the depth's XY direction by the difference between the new
			// and old lengths. For example, a depth of 4 pointing (0,-1) edited to 6 gives add =
			// 2, which shifts the midpoint 2 units along (0,-1); a smaller value gives a negative
			// add.
			double add = newValue - oldLength;
			newMidPoint = mPt + (dir * add);
			return true;
		}

		public void Display(DisplayParams dp)
		{
		}
	}
}
