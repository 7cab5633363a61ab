/*
 * Base for placing a reference line along part of a roof wireframe line. PopulateCandidates keeps
 * the lines the subclass accepts. FindBestCandidate picks the candidate nearest the cursor and
 * measures it split at the snap point. SetSelectedLine creates the RefLine with both ends at the
 * snapped start, UpdateEndPoint moves its second end, and FinalizeLine snaps that end and calls
 * OffsetRefLine. Finish then tags the line, or Abort detaches it. Every snap is found by testing a
 * vertical line through the cursor against the segment.
 */
namespace Sketch.Busi {
	using Sketch.Sys;
	using Sketch.CoreEnumerations;
	using System.Collections.Generic;
	using System;
	
	using Interface.Extras;
	
	
	[System.Serializable]
    public abstract class ValbenixRoofWireLinePrim : EditPrimitive { 

		/// <summary>
		/// Snap points closer than this to a segment end jump to that end, and FinalizeLine treats
		/// a line shorter than this as a whole-segment line.
		/// </summary>
		private const double END_SNAP_EPSILON = 254.0;
		private const double MIN_LENGTH_EPSILON = 254.0;
		/// <summary>
		/// Largest XY distance at which a candidate counts as hovered.
		/// </summary>
		private const double HOVER_EPSILON = 762.0;
		private const double TICK_LENGTH = 762.0;

		protected RoofWireLine _selectedLine;
		protected LineSeg _lineSeg;

		protected RefLineGeom _refLineGeom;
		/// <summary>
		/// Grows with each PopulateCandidates call, which appends and never clears.
		/// </summary>
		private RoofWireLines _candidates = new RoofWireLines();
		protected PointD _selectionPoint;
		public RoofWireLine BestCandidate { get; private set; }
		public RefLine RefLine { get; private set; }

		public ValbenixRoofWireLinePrim( Document document ) : base( SKT_EP_TYPE.SKT_EPT_VALBENIX_ROOF_WIRE_LINE, document ) {

		}

		#region Candidates
		// Retrieve the calculated candidates (intersecting lines)
		public RoofWireLines GetCandidates() {
			// Returns a new collection built from the candidates.
			return new RoofWireLines( _candidates );
		}

		// Given a set of roof lines, discard those that are incompatible with
		// the primitives type and find the candidates that are nearby
		public void PopulateCandidates( IEnumerable<RoofWireLine> roofWireLines ) {
			foreach( RoofWireLine line in roofWireLines ) {
				if( IsValidRoofLine( line ) ) {
					_candidates.Add( line );
				}
			}
		}
		public void FindBestCandidate( PointD point ) {
			BestCandidate = FindClosestLine( point );

			if( BestCandidate != null ) {
				// Measures two pieces: from P0 to the snap point, and from the snap point to P1.
				UpdatePreOpMeasurements( BestCandidate.GetLine(), FindSnapPointOnLine( point, BestCandidate.GetLine() ) );
				_measurements.Update();
			}
		}
		public abstract bool IsValidRoofLine( RoofWireLine line );
		#endregion

		#region Display
		public PointD BestCandidateSnapPoint( PointD point ) {
			// Requires BestCandidate to be non-null.
			return FindSnapPointOnLine( point, BestCandidate.GetLine() );
		}
		public PointD GetEndPointSnapPoint() {
			return FindSnapPointOnLine( _refLineGeom.GetControlPoint( 1 ), _lineSeg );
		}

		public override void DisplayDrag( DisplayParams dp ) {
			dp.engine.BeginImmediateModeCapture();

			{
				var candidateLine = BestCandidate.GetLine();
				DrawTick( dp, _selectionPoint, candidateLine );
				DrawTick( dp, GetEndPointSnapPoint(), candidateLine );
				RefLine.PlanDisplay( dp );
				_measurements.Display( dp );
			}

			dp.engine.EndImmediateModeCapture();
		}
		public void DisplayCandidateSnap( DisplayParams dp, PointD point ) {
			PointD snapPoint = BestCandidateSnapPoint( point );

			DrawTick( dp, snapPoint, BestCandidate.GetLine() );
			_measurements.Display( dp );

		}
		#endregion

		#region Drag_LifeTime
		protected abstract void SetDrawProps( RefLine refLine );

		public void SetSelectedLine( RoofWireLine selectedLine, PointD point ) {
			RoofWireFaces selectedLines = selectedLine.GetConnectedFaces();
			// A line with no connected faces is ignored and the prim state is left unchanged.
			if( selectedLines.Count < 1 ) {
				return;
			}
			RoofWireFace selectedFace = selectedLines[0];

			_selectedLine = selectedLine;
			_lineSeg = _selectedLine.GetLine3D();
			_selectionPoint = FindSnapPointOnLine( point, _lineSeg );
			RefLine = selectedFace?.GetRoofWireFrameGroup()?.AddChildObject<RefLine>();
			SetDrawProps( RefLine );
			RefLine.ForceDims = true;
			_refLineGeom = RefLine.GetLine();

			_refLineGeom?.ClearControlPoints();
			_refLineGeom?.AddControlPoint( _selectionPoint );
			// Both ends start at the same point; UpdateEndPoint and FinalizeLine then move the
			// second one.
			_refLineGeom?.AddControlPoint( _selectionPoint ); // will be updated in UpdateEndPoint

			UpdateOpMeasurements();
		}
		public void UpdateEndPoint( PointD point ) {
			PointD snappedPoint = FindSnapPointOnLine( point, _lineSeg );
			_refLineGeom.SetControlPoint( 1, snappedPoint );
			UpdateOpMeasurements();
		}
		public void FinalizeLine( PointD point ) {
			PointD snappedPoint = FindSnapPointOnLine( point, _lineSeg );

			// Example: an end that snaps 100 from the start is under 254, so the line covers the
			// segment from P0 to P1.
			if( ( _selectionPoint - snappedPoint ).Magnitude < END_SNAP_EPSILON ) {
				// Too short a line spans the whole selected line instead
				_refLineGeom.SetControlPoint( 0, _lineSeg.P0 );
				snappedPoint = _lineSeg.P1;
			}

			// Reset second control point
			_refLineGeom.SetControlPoint( 1, snappedPoint );

			OffsetRefLine();
		}
		public virtual void Abort() {
			// Detaches the RefLine that SetSelectedLine added to the wireframe group.
			RefLine?.DisconnectFromParent();
			RefLine = null;
		}
		protected abstract string ElementType { get; }
		protected abstract string ElementClass { get; }

		public void Finish() {
			if( RefLine != null ) {
				RefLine.PIElementType = ElementType;
				RefLine.PIElementClass = ElementClass;
				RefLine.AttachedToObjId = _selectedLine.ID;

				RefLine.Name = ElementType;
				// The name starts as the element type and is then made unique within the level.
				RefLine.GetLevel().MakeNamesUnique( RefLine, false, true );
			}
		}
		#endregion

		#region Helpers
		public PointD FindSnapPointOnLine( PointD point, LineSeg seg ) {

			PointD retValue;
			if( GetSnapPointWithZ( point, seg, out retValue ) ) {
				// If the snap point is on the end of the line, then snap to the end of the line
				double t = seg.SnapT( retValue );
				double dFirstToEnd = retValue.Distance( seg.P0 );
				double dSecToEnd = retValue.Distance( seg.P1 );

				// Example: t 1.2 falls past P1 and clamps to the nearer end. Points inside the
				// segment that lie within END_SNAP_EPSILON of an end snap to that end.
				if( t > 1 || t < 0 ) {
					retValue = ( dFirstToEnd < dSecToEnd ) ? seg.P0 : seg.P1;
				} else if( dFirstToEnd < END_SNAP_EPSILON ) {
					retValue = seg.P0;
				} else if( dSecToEnd < END_SNAP_EPSILON ) {
					retValue = seg.P1;
				}
			}

			return retValue;
		}
		private void DrawTick( DisplayParams dp, PointD point, LineSeg seg ) {
			dp.engine.SetPenColor( SysCore.STDCOLOR_BLACK );
			dp.engine.SetLineWidth( 1 );
			dp.engine.SetLineStyle( RenderLineStyle.RLS_SOLID );

			// The tick is centered on the point and runs perpendicular to the segment in XY,
			// TICK_LENGTH long in total.
			PointD offset = GetNormal2D( seg ) * ( TICK_LENGTH / 2 );
			PointD p0 = point + offset;
			PointD p1 = point - offset;

			dp.engine.Line( p0, p1 );
		}

		private bool GetSnapPointWithZ( PointD mousePos, LineSeg seg, out PointD snapPoint ) {
			PointD midPoint;
			// Tests the segment against a vertical line through the cursor; the second output is
			// discarded.
			return LineSeg.ClosestLineSeg( seg.P0,
				seg.P1,
				mousePos,
				mousePos.AddZ( 1524.0 ),
				out snapPoint,
				out midPoint );
		}
		private RoofWireLine FindClosestLine( PointD point ) {
			// Element1: The line we are potentially snapping to,
			// Element2: The distance that would be traveled to snap to it
			Tuple<RoofWireLine, double> closest = null;

			foreach( RoofWireLine line in _candidates ) {
				LineSeg lineSeg = line.GetLine();
				if( LineSeg.ClosestLineSeg( lineSeg.P0,
					lineSeg.P1,
					point,
					point.AddZ( 1524.0 ),
					out PointD intersection,
					out PointD mid ) ) {

					double t = lineSeg.SnapT( intersection );
					// Strict bounds, so a hit exactly at an end point is not a candidate.
					if( t < 1 && t > 0 ) {
						// Only calculate distance between 2D points so the line and
						// offsets can have different heights without affecting distance
						double dist = intersection.Distance2D( point );
						if( dist < HOVER_EPSILON ) {
							// Keeps the smallest distance; on a tie the earlier candidate wins.
							if( closest == null || closest.Item2 > dist ) {
								closest = new Tuple<RoofWireLine, double>( line, dist );
							}
						}
					}
				}
			}

			return closest?.Item1;
		}

		protected PointD GetNormal2D( LineSeg seg ) {
			PointD normal = seg.GetVector();
			// Rotating by -90 degrees in XY gives the perpendicular used for ticks and the gutter
			// offset.
			normal = normal.RotateXYMinus90();

			return normal;
		}

		private void UpdateOpMeasurements() {
			_measurements.Clear();
			RefLine.GetMeasurements( _measurements, 1, false );
			AddEndMeasurements();
			_measurements.Update();
		}
		private void UpdatePreOpMeasurements( LineSeg seg, PointD snapPoint ) {
			_measurements.Clear();
			AddMeasureLine( seg.P0, snapPoint );
			AddMeasureLine( snapPoint, seg.P1 );
		}
		private void AddMeasureLine( PointD p0, PointD p1 ) {
			MeasureLine measureLine = new MeasureLine( _doc );
			measureLine.SetLine( p0, p1 );
			measureLine.SetDisplayFlag( 0x80000000u );
			measureLine.GetMeasurements( _measurements, 0, false );
		}
		private void AddEndMeasurements() {
			PointD anchorP0 = _lineSeg.P0;
			PointD anchorP1 = _lineSeg.P1;
			PointD refP0 = _refLineGeom.GetControlPoint( 0 );
			PointD refP1 = _refLineGeom.GetControlPoint( 1 );

			double distLengthP0 = ( anchorP0 - refP0 ).Magnitude;
			double distLengthP1 = ( anchorP0 - refP1 ).Magnitude;

			// Both distances are taken from anchorP0 so each segment end is paired with the nearer
			// RefLine end. Example: if refP1 is nearer anchorP0, the gaps measured are anchorP1 to
			// refP0 and refP1 to anchorP0.
			if( distLengthP0 < distLengthP1 ) {
				AddMeasureLine( anchorP0, refP0 );
				AddMeasureLine( refP1, anchorP1 );
			} else {
				AddMeasureLine( anchorP1, refP0 );
				AddMeasureLine( refP1, anchorP0 );
			}
		}
		/// <summary>
		/// By default no offset is applied, so the line stays on the roof line.
		/// </summary>
		protected virtual void OffsetRefLine() {
		}
		#endregion
	}
}
