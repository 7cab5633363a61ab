/*
 * Decides which text labels stay visible and returns only those still active. GetAnswer runs
 * Process, which applies three filters in a fixed order, each of which can only set Active to
 * false. The first drops valued labels below a minimum, the second drops the smaller of
 * overlapping valued labels, and the third drops valued labels that overlap an unvalued one. Each
 * filter tests overlap with the label's latest answer rectangle, or its text polygon if it has
 * none, and at the end PositionAnswer is copied from Position.
 */
using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
	public class AdjustLabelPositions
	{
		public class Label
		{
			public string Text;
			public string FontName;
			public int FontSizePts;
			public RenderFontStyle FontStyle;
			public double FontAngle;
			public int FontColor;
			public double TextWidth;
			public double TextHeight;
			public double? Value;
			public SK_TEXT_JUSTIFY TextJustify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
			public PointD Position;
			public Polygon TextPoly;
			public PointD PositionAnswer;
			
			public bool Active = true;
			public List<Constraint> Constraints = new List<Constraint>();
			public List<Polygon> AnswerRects = new List<Polygon>();

			/// <summary>
			/// Builds the label's box from width and height; Value stays null, so the overlap
			/// filters treat this label as unvalued.
			/// </summary>
			public Label(string str, PointD pos, double width, double height)
			{
				Text = str;
				Value = null;
				TextWidth = width;
				TextHeight = height;
				Position = pos;
				TextPoly = GetTextPolygon(pos);
			}
			
			/// <summary>
			/// Takes a caller-supplied rectangle as the text polygon instead of building one.
			/// </summary>
			public Label(string str, double value, PointD pos, Polygon rect, double width, double height)
			{
				Text = str;
				Value = value;
				TextPoly = rect;
				TextWidth = width;
				TextHeight = height;
				Position = pos;
			}

			/// <summary>
			/// The rectangle is horizontally centered on the given point and runs from its y to
			/// TextHeight in negative y, so the point marks the bottom edge.
			/// </summary>
			Polygon GetTextPolygon(PointD center)
			{
				Polygon poly = new Polygon(4);
				
				// create rectangle points centered at origin
				var ll = new PointD(-TextWidth / 2, 0);
				var lr = new PointD(TextWidth / 2, 0);
				var ur = new PointD(TextWidth / 2, -TextHeight);
				var ul = new PointD(-TextWidth / 2, -TextHeight);
				
				poly.AddPoint(ll);
				poly.AddPoint(lr);
				poly.AddPoint(ur);
				poly.AddPoint(ul);
				
				// rotate polygon about the origin, then move it to the text center
				var m = new Mat4();
				m.RotateXY(FontAngle.ToTurnDegrees());
				m.Translate(center);
				poly.Transform(m);
				return poly;
			}
			
			public Polygon GetCurrentPolygon()
			{
				if (AnswerRects.Count > 0) return AnswerRects[AnswerRects.Count - 1];
				return TextPoly;
			}

			/// <summary>
			/// A label with no polygon never overlaps anything.
			/// </summary>
			public static bool DoesOverlap(Label a, Label b, double eps)
			{
				var p1 = a.GetCurrentPolygon();
				var p2 = b.GetCurrentPolygon();
				if (p1 == null || p2 == null) return false;
				PolygonIntersect.PolyIntFlag state;
				PolygonIntersect.StaticIntersectXY(p1, p2, out state, eps);
				// Any state other than no intersection counts as an overlap.
				return state != PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT;
			}
		}

		public class Constraint
		{
			public ConstraintType TypeOf;
			public Polygon Info;

			public Constraint(ConstraintType typeOf, Polygon info)
			{
				TypeOf = typeOf;
				Info = info;
			}
		}

		public enum ConstraintType
		{
			PositionStart,
			AreaIn,
			AreaOut,
			Seg
		}

		private AdjustParams _adjustParams;
		public List<Label> Labels = new List<Label>();
		
		public AdjustLabelPositions(AdjustParams adjustParams)
		{
			// A null argument gets the default settings, 0.35 for the minimum value and 127.0 for
			// the overlap tolerance.
			_adjustParams = adjustParams ?? new AdjustParams();
		}
				
		public void AddLabel(Label label)
		{
			if (label != null)
			{
				Labels.Add(label);
			}
		}

		/// <summary>
		/// Attaches the constraint to the most recently added label, and does nothing if no label
		/// exists yet.
		/// </summary>
		public void AddConstraintToLatestLabel(Constraint constraint)
		{
			if (Labels.Count == 0 || constraint == null) return;
			Label label = Labels[Labels.Count - 1];
			label.Constraints.Add(constraint);
		}

		/// <summary>
		/// Process runs again on every call, but deactivated labels stay inactive, so repeated
		/// calls can only keep or shrink the result.
		/// </summary>
		public List<Label> GetAnswer()
		{
			Process();
			return BuildAnswer();
		}

		private List<Label> BuildAnswer()
		{
			List<Label> labels = new List<Label>();
			foreach (var l in Labels)
			{
				if (l.Active) labels.Add(l);
			}
			return labels;
		}
		private void Process()
		{
			FilterTooSmall();
			FilterOverlapLabelsWithValue();
			RemoveValueIfOverlapNonValue();

			// Answer same as start.
			foreach(var l in Labels) l.PositionAnswer = l.Position;
		}
		
		private void FilterTooSmall()
		{
			foreach (var l in Labels)
			{
				if (l.Active && l.Value.HasValue && (l.Value < _adjustParams.MinLengthFilter))
				{
					l.Active = false;
				}
			}
		}
		
		/// <summary>
		/// With values 2.0, 1.0 and 0.5 the sorted order is [2.0, 1.0, 0.5]. The 0.5 label is
		/// checked first against 1.0 and 2.0 and is dropped if it overlaps either of them. Then 1.0
		/// is checked against 2.0, so the largest value in an overlapping group survives.
		/// </summary>
		private void FilterOverlapLabelsWithValue()
		{
			List<Label> filteredLabels = new List<Label>(Labels);
			filteredLabels.Sort(CompareShortestLastIfValue);
			// Going through the list backwards by size, so smallest first.  Keep the largest.
			for (var i = filteredLabels.Count - 1; i >= 0; i--)
			{
				Label l = filteredLabels[i];
				if (l == null || l.Active == false || (l.Value.HasValue == false)) continue;
				for (var j = i - 1; j >= 0; j--)
				{
					Label l2 = filteredLabels[j];
					if (l2 == null || l2.Active == false || (l2.Value.HasValue == false)) continue;
					if (Label.DoesOverlap(l, l2, _adjustParams.LabelOverlapEps))
					{
						l.Active = false;
						break;
					}
				}
			}
		}
		
		private void RemoveValueIfOverlapNonValue()
		{
			// A label with a value is removed if it overlaps a label without a value.
			foreach (var l1 in Labels)
			{
				// Only active unvalued labels act as blockers, and they are never deactivated
				// here.
				if ((l1.Active) && (l1.Value.HasValue == false))
				{
					foreach (var l2 in Labels)
					{
						if (l2.Active == false) continue;
						if (l2.Value.HasValue == false) continue;
						if (Label.DoesOverlap(l1, l2, _adjustParams.LabelOverlapEps) == false) continue;
						l2.Active = false;
					}
				}
			}
		}

		private void ProcessPassThrough()
		{
			foreach (var l in Labels)
			{
				l.PositionAnswer = l.Position;
			}
		}

		private int CompareShortestLastIfValue(Label a, Label b)
		{
			// Null, inactive or unvalued labels get MaxValue, so the descending sort puts them
			// first, where the backward loop reaches them last and skips them.
			double l1 = (a == null || a.Active == false || a.Value.HasValue == false) ? double.MaxValue : a.Value.Value;
			double l2 = (b == null || b.Active == false || b.Value.HasValue == false) ? double.MaxValue : b.Value.Value;
			return l2.CompareTo(l1);  // swapped for DescendingOrder
		}

		public class AdjustParams
		{
			public double MinLengthFilter = 0.35;
			public double LabelOverlapEps = 127.0;
		}
	}
}
