/*
 * Draws and hit-tests an ellipse annotation fitted to its rectangle: the center is the midpoint of
 * one diagonal and the semi-axes reach the midpoints of two adjacent sides.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
	[Serializable]
	class AnnoEllipse : AnnoRectNew
	{
		#region Type Registration
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			AnnoRectNew.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.AnnoEllipse);
		}
		static readonly TypeIDs _typeIDs = InitTypeIDs();
		static TypeIDs InitTypeIDs()
		{
			var typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
		#endregion

		/// <summary>Constructor.</summary>
		public AnnoEllipse(ObjectsContainer container, SktID objID)
			: base(container, TypeID.AnnoEllipse, objID, _typeIDs)
		{ }

		/// <summary>We want to sort these by size, smaller ones in front so they
		/// are selectable.</summary>
		public override bool SortPlanDisplay => true;

		/// <summary>Select an ellipse.</summary>
		/// $SEE: http://www.geometrictools.com/Documentation/DistancePointEllipseEllipsoid.pdf
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			if (!CanSelect(dp)) return 0;
			if (dp.view.IsDisplayFlagOn(DispFlags.WIREFRAME)) return 0;

			// Focal test: a is the larger semi-axis, b the smaller, the foci lie c = sqrt(a² - b²)
			// either side of the center along the major axis, and a point hits when its distances
			// to both foci sum to less than 2a; with a = 5 and b = 3, c = 4.
			GetKeyPoints(out var A0, out var A1, out var A2);
			var l0 = A1.Distance2D(A0);
			var l1 = A2.Distance2D(A0);
			var a = Math.Max(l0, l1);
			var b = Math.Min(l0, l1);
			var c = Math.Sqrt(a * a - b * b);
			var vec = PointD.ScaledVector(A0, l0 > l1 ? A1 : A2, c);
			var F0 = A0 + vec;
			var F1 = A0 - vec;
			var d = F0.Distance2D(pt) + F1.Distance2D(pt);
			return d < 2 * a ? 1 : 0;
		}

		/// <summary>Redraw ellipse outline and fill.</summary>
		protected override void Draw(DisplayParams dp, int from, int to)
		{
			SetDrawProps(dp);

			GetKeyPoints(out var center, out var p0, out var p1);
			var semi0 = p0.Distance2D(center);
			var semi1 = p1.Distance2D(center);
			var fillType = RenderFillType.RFT_OUTLINE;
			if (ShouldFill())
			{
				fillType = RenderFillType.RFT_FILL;
			}

			var ang = 0.0;
			// Rotation comes from the first side's midpoint relative to the center, only with at
			// least four control points; otherwise the ellipse is unrotated.
			if (GetNumControlPoints() >= 4)
			{
				var rp = GetRectPoly();
				rp.Translate(-center);
				ang = -PointD.GetMidPoint(rp.P0, rp.P1).Angle + 180.0;
			}

			dp.engine.SetZOrder(7);
			dp.engine.Ellipse(center, semi0, semi1, fillType, ang);
		}

		void GetKeyPoints(out PointD center, out PointD p0, out PointD p1)
		{
			var rp = GetRectPoly();
			var midP0P2 = PointD.GetMidPoint(rp.P0, rp.P2);
			var midP0P1 = PointD.GetMidPoint(rp.P0, rp.P1);
			var midP1P2 = PointD.GetMidPoint(rp.P1, rp.P2);
			center = midP0P2;
			p0 = midP0P1;
			p1 = midP1P2;
		}
	}
}
