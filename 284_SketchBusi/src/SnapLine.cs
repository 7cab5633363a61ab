/*
 * Describes a snap guide at one point, _position, shown as a horizontal and a vertical line
 * through it. GetDisplayLines clips both lines to the view's projection rectangle, leaving a
 * zero-length segment at the origin for a line whose coordinate falls outside it. PlanDisplay and
 * both PlanSelect overloads use that method and skip zero-length lines. GetInfiniteLines instead
 * returns fixed, very long lines through the position. MoveToStruct moves the object under its
 * structure unless paste info is present.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using System;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Newtonsoft.Json;

namespace Sketch.Busi
{
	// SnapLines
	[Serializable]
	public class SnapLine : Base
	{
		// Private Data
		private PointD _position;

		// Protected Static Methods
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.SnapLine);
		}

        /// <summary>
        /// Built once and shared by every instance, this list is passed to the base constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs); /* Add our info */
            return typeIDs;
        }

		// Constructors
		public SnapLine (ObjectsContainer container, SktID objID) : base(container, TypeID.SnapLine, objID, _typeIDs)
		{
			// Leave _position blank for now
		}

		// Public Methods
		// Overrides
		public override void SkyNetDisplay (DisplayParams dp)
		{
			// The SkyNet view draws exactly what the plan view draws.
			PlanDisplay(dp);
		}

		public override void PlanDisplay(DisplayParams dp)
		{
			dp.engine.SetZOrder(8);
			
			// With DRAW_UNSET set no guide lines are drawn, but base.PlanDisplay below still runs.
			if (!SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET))
			{
				// Get the lines
				LineSeg hLine;
				LineSeg vLine;
				GetDisplayLines(dp, out hLine, out vLine);

				// Set up drawing props
				DrawProps drawProps;

                // The outline flag switches to drag-feedback properties drawn dashed.
                if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.AS_OUTLINE))
				{
					drawProps = DrawProps.GetDrawProp(DrawingProps.DRAG_FEEDBACK);
					drawProps.LineStyle = RenderLineStyle.RLS_DASH;
				}
				else
				{
					drawProps = DrawProps.GetDrawProp(DrawingProps.SNAP_LINE);
				}
				drawProps.SetProps(dp.engine);

				// Draw
				if (dp.view.IsObjSelected(ID))
				{
					dp.engine.SetLineWidth(1.5);
				}
				if (!(hLine.IsZeroLength()))
				{
					dp.engine.Line(hLine);
				}
				if (!(vLine.IsZeroLength()))
				{
					dp.engine.Line(vLine);
				}
			}

			base.PlanDisplay(dp);
		}

		// Protected Methods
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath)) // Let our base have his way	
				return false;

			if (!srcObj.IsA(TypeID.SnapLine))
				return false;

			// Copy our stuff over
			SnapLine src = (SnapLine)srcObj;
			_position = src._position;

			return true;
		}

		public override void Transform(Transform transform, Base pSource)
		{
			if (pSource != null)
			{
				// Copies the source position first, so the transform applies to the source's
				// value.
				_position = ((SnapLine)pSource)._position;
			}

			// The position is transformed as a point, so unlike a direction it picks up
			// translation.
			_position = transform.Matrix.Transform(_position);

			base.Transform(transform, pSource);
		}

        /// <summary>
        /// Hits when the point projects inside a non-zero line (SnapT from 0 to 1) and lies closer
        /// to either line than the view's selection distance. A zero-length line keeps
        /// double.MaxValue, so Math.Min always reports the other line. For example, with a
        /// horizontal line spanning x 0 to 100 at y 50, the point (30,52) and a selection distance
        /// of 5, T is 0.3 and the distance is 2, so the method returns 1 and records 2.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            LineSeg Hline, Vline;
            GetDisplayLines(dp, out Hline, out Vline);

            double HlineLen = Hline.GetLength();
            double VlineLen = Vline.GetLength();
            if (HlineLen == 0 && VlineLen == 0)
            {
                return 0;
            }

            double Htvalue = Hline.SnapT(pt);
            double Vtvalue = Vline.SnapT(pt);

            if ((HlineLen != 0 && (SktMathExt.Range0_1(Htvalue))) || (VlineLen != 0 && SktMathExt.Range0_1(Vtvalue)))
            {
                double dist1 = double.MaxValue;
                double dist2 = double.MaxValue;
                if (HlineLen != 0)
                {
                    dist1 = Hline.DistanceXY(pt);
                }
                if (VlineLen != 0)
                {
                    dist2 = Vline.DistanceXY(pt);
                }
                double distValue = dp.view.GetSelectionDistance();
                if ((dist1 < distValue) || (dist2 < distValue))
                {
                    record?.SetAsLinearDistance(Math.Min(dist2, dist1), false);
                    return 1;
                }
            }

            return 0;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            LineSeg Hline, Vline;
            GetDisplayLines(dp, out Hline, out Vline);

            // Either non-zero line overlapping the rectangle makes the guide count as selected.
            if ( !(Hline.IsZeroLength()) && (rect.Overlap(Hline)))
            {
                return 1;
            }
            if ( !(Vline.IsZeroLength()) && (rect.Overlap(Vline)) )
            {
                return 1;
            }
             
            return 0;
        }

        public override bool Read(InStream stream)
        {
            if (!base.Read(stream)) // Let our base have his way
                return false;

            stream.ReadField(SketchTag.ATTR_SKT_FN_POSITION, ref _position);

            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);

            stream.WriteField(SketchTag.ATTR_SKT_FN_POSITION, _position);
        }

        // Public Methods
        public LineSegs GetInfiniteLines()
        {
            // Both lines span ±3810000 on their axis at Z 0, whatever the view.
            LineSegs seg = new LineSegs();

            // Horizontal Line
            PointD hs = new PointD(-3810000.0, _position.Y, 0);
            PointD he = new PointD(3810000.0, _position.Y, 0);
            seg.Add(new LineSeg(hs, he));

            // Vertical Line
            PointD vs = new PointD(_position.X, 3810000.0, 0);
            PointD ve = new PointD(_position.X, -3810000.0, 0);
            seg.Add(new LineSeg(vs, ve));

            return seg;
        }

        public void GetDisplayLines(DisplayParams dp, out LineSeg Hline, out LineSeg Vline)
        {
            PointD v;
            PointD start = PointD.Origin;
            PointD end = PointD.Origin;
            Hline = new LineSeg(start, end);
            Vline = new LineSeg(start, end);

            // The bounds are inclusive, so a guide exactly on the view's edge is still drawn.
            if (_position.Y >= dp.view.GetProjBottom() && _position.Y <= dp.view.GetProjTop())
            {
                // Horizontal Line
                v = new PointD(1, 0, 0);
                // The unit X vector is scaled by the view's width and added to the left edge. With
                // left -10, right 30 and Y 5, this gives the segment from (-10,5) to (30,5).
                v = v * (dp.view.GetProjRight() - dp.view.GetProjLeft());
                start = new PointD(dp.view.GetProjLeft(), _position.Y, 0);
                end = start + v;
                Hline = new LineSeg(start, end);
            }

            if (_position.X >= dp.view.GetProjLeft() && _position.X <= dp.view.GetProjRight())
            {
                //Vertical Line
                v = new PointD(0, 1, 0);
                // Built the same way as the horizontal line, running from the bottom edge up by
                // the view's height.
                v = v * (dp.view.GetProjTop() - dp.view.GetProjBottom());
                start = new PointD(_position.X, dp.view.GetProjBottom(), 0);
                end = start + v;
                Vline = new LineSeg(start, end);
            }
        }
        public PointD Position { get { return _position; } set { _position = value; } }

        /// <summary>
        /// Nothing is moved while paste info exists.
        /// </summary>
        public void MoveToStruct()
        {
            if (Document.GetPasteInfo() != null)
            {
                return;
            }

            Structure structure = GetStructure();
            MoveUnder(structure);
        }
    }
}
