/*
 * Draws an annotation polyline through its control points and, when drawing reaches the last
 * point, a triangular arrowhead there pointing along the final segment.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	[Serializable]
	class AnnoArrow : AnnoLineNew
	{
		#region Display value constants
		/// <summary>Arrow size, value picked to mimic old FIFs.</summary>
		public const double ARROW_SIZE = 444.5;
		#endregion

		#region Type Registration
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			AnnoLineNew.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.AnnoArrow);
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
		public AnnoArrow(ObjectsContainer container, SktID objID)
			: base(container, TypeID.AnnoArrow, objID, _typeIDs)
		{
		}

		#region Overrides of AnnoLineNew

		/// <summary>Draw annotation line and arrow.</summary>
		protected override void Draw(DisplayParams dp, int from, int to)
		{
			SetDrawProps(dp);

			from = Math.Max(from, 0);
			to = Math.Min(to, GetNumControlPoints() - 1);

			var controls = GetControlPoints();

			int index;
			for (index = from; index < to; index++)
			{
				var ptA = controls.GetPoint(index);
				var ptB = controls.GetPoint(index + 1);
				dp.engine.Line(ptA, ptB);
			}
			// With 3 points and to of int.MaxValue, to clamps to 2, the loop ends at index 2 and
			// the head is drawn.
			if (index == GetNumControlPoints() - 1)
			{
				var arrowHead = new GeomD();
				CalcArrowHead(arrowHead);
				var fillType = RenderFillType.RFT_FILL;
				// The head is outlined instead of filled under any of these view or display flags.
				if ((dp.view.IsDisplayFlagOn(128u)) ||
					dp.dispFlags.IsFlagOn(DispFlags.BACKGROUND) ||
					dp.dispFlags.IsFlagOn(DispFlags.NOFILLS) ||
					dp.view.IsDisplayFlagOn(DispFlags.NOFILLS))
				{
					fillType = RenderFillType.RFT_OUTLINE;
				}
				dp.engine.Polygon(arrowHead, fillType);
			}
		}

		void CalcArrowHead(GeomD head)
		{
			if (GetNumControlPoints() <= 1) return;
			var pt = GetControlPoint(GetNumControlPoints() - 2);
			var pt1= GetControlPoint(GetNumControlPoints() - 1);
			var normVec =PointD.NormalizedVector(pt, pt1);
			var dx = normVec.X * ARROW_SIZE;
			var dy = normVec.Y * ARROW_SIZE;

			// Wing points sit ARROW_SIZE back along the last segment and ARROW_SIZE to each side,
			// a right angle at the tip; for a segment along +X they lie at (-444.5, -444.5) and
			// (-444.5, 444.5) from the tip.
			pt = pt1 + new PointD(-dx + dy, -dy - dx, 0);
			head.AddPoint(pt);
			head.AddPoint(pt1);
			pt = pt1 + new PointD(-dx - dy, -dy + dx, 0);
			head.AddPoint(pt);
		}
		#endregion
	}
}
