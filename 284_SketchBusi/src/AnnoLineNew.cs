/*
 * Annotation polyline that keeps its own color and width, writes them after the base object's
 * data, reads them back in that order, and copies them with the object. Display and selection are
 * skipped when the view has EXT_UNSET or wireframe on. PlanDisplay draws through Draw(dp), which
 * draws only when no-fills is off in both the display flags and the view. Subclasses use the
 * constructor that takes a type ID and override the range-based Draw.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	[Serializable]
	public class AnnoLineNew : DoodadLines
	{
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		/// <summary>
		/// Defaults kept until SetLineData, CopyFrom or a Read of these fields replaces them.
		/// </summary>
		private int _lineColor = SysCore.STDCOLOR_BLACK;
		private int _lineWidth = 1;

		#region Type Registration
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			DoodadLines.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.AnnoLineNew);
		}
		private static TypeIDs InitTypeIDs()
		{
			var typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
		#endregion

		/// <summary>Constructor.</summary>
		public AnnoLineNew(ObjectsContainer container, SktID objID)
			: base(container, TypeID.AnnoLineNew, objID, _typeIDs)
		{ }

		/// <summary>Constructor to allow sub-classing</summary>
		protected AnnoLineNew(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
			: base(container, objType, objID, typeIDs)
		{ }

		/// <summary>Set the annotation line color and width.</summary>
		public void SetLineData(int lineColor, int lineWidth)
		{
			_lineColor = lineColor;
			_lineWidth = lineWidth;
		}

		#region Selectable overrides

		/// <summary>Select an annot line.</summary>
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			if (!CanSelect(dp)) return 0;
			if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) return 0;
			return dp.view.IsDisplayFlagOn(DispFlags.WIREFRAME) ? 0 : base.PlanSelect(dp, pt);
		}

		/// <summary>Select annot line.</summary>
		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			if (!CanSelect(dp)) return 0;
			if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) return 0;
			return dp.view.IsDisplayFlagOn(DispFlags.WIREFRAME) ? 0 : base.PlanSelect(dp, rect);
		}
		#endregion

		#region Display overrides
		/// <summary>Display annotation line.</summary>
		public override void PlanDisplay(DisplayParams dp)
		{
			if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) return;
			if (!dp.view.IsDisplayFlagOn(DispFlags.WIREFRAME))
				Draw(dp);
		}

		protected void Draw(DisplayParams dp)
		{
			// Nothing is drawn while fills are off; the int.MaxValue end is clamped by the
			// range-based Draw, so every segment is drawn at z-order 8.
			if (!dp.dispFlags.IsFlagOn(DispFlags.NOFILLS) && !dp.view.IsDisplayFlagOn(DispFlags.NOFILLS))
			{
				dp.engine.SetZOrder(8);
				Draw(dp, 0, int.MaxValue);
			}
		}
		#endregion

		#region Edit Handles
		/// <summary>Get edit handle position by type.</summary>
		/// <remarks>This is called for a change; i.e. drag uses a copy of the
		/// actual object.</remarks>
		public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
		{
			pt = PointD.Origin;
			// The move handle always uses index 0, the midpoint of the first segment; an edge-move
			// handle uses segment ehID, with its end point taken through CircGetControlPoint.
			if (ehType == SKT_EH_TYPE_ID.SKT_EHT_MOVE) ehID = 0;		// move

			if (ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
			{
				pt = GetControlPoint(ehID);
				return true;                                // control point
			}
			if (ehType == SKT_EH_TYPE_ID.SKT_EHT_MOVE || ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
			{
				var pt0 = GetControlPoint(ehID);
				var pt1 = CircGetControlPoint(ehID + 1);
				pt = PointD.GetMidPoint(pt0, pt1);
				return true;                                // mid-point
			}
			return false;
		}

		/// <summary>Get number of edit handles for the "square boxes".</summary>
		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			return GetEditHandleInfosAnnoLineOrRefLine(dp, ehInfos);
		}
		#endregion

		#region Override of DoodadLines
		/// <summary>Draw annotation line.</summary>
		protected override void Draw(DisplayParams dp, int from, int to)
		{
			SetDrawProps(dp);

			from = Math.Max(from, 0);
			// Clamping keeps the range on real points, segment i running from point i to i + 1;
			// with fewer than two points nothing is drawn.
			to = Math.Min(to, GetNumControlPoints() - 1);

			var controls = GetControlPoints();

			for (var index = from; index < to; index++)
			{
				var ptA = controls.GetPoint(index);
				var ptB = controls.GetPoint(index + 1);
				dp.engine.Line(ptA, ptB);
			}
		}

		/// <summary>Set draw properties for annotation line.</summary>
		protected override void SetDrawProps(DisplayParams dp)
		{
			// Fill takes the line color; selection gets a fixed color, else no-fills gives dashed
			// gray 210 and background dashed gray 128, tested in that order so selection wins.
			var drawProps = new DrawProps
			{
				_lineColor = _lineColor,
				_lineWidth = _lineWidth,
				_fillColor = _lineColor,
			};
			if (dp.dispFlags.IsFlagOn(DispFlags.SELECTED))
			{
				drawProps._lineColor = SysCore.MakeArgb(255, 0, 0);
			}
			else if (dp.dispFlags.IsFlagOn(DispFlags.NOFILLS) || dp.view.IsDisplayFlagOn(DispFlags.NOFILLS))
			{
				drawProps._lineColor = SysCore.GRAY(210);
				drawProps._lineStyle = RenderLineStyle.RLS_DASH;
			}
			else if (dp.dispFlags.IsFlagOn(DispFlags.BACKGROUND))
			{
				drawProps._lineColor = SysCore.GRAY(128);
				drawProps._lineStyle = RenderLineStyle.RLS_DASH;
			}
			drawProps.SetProps(dp.engine);
		}

		/// <summary>Copy common object's data.  Return true if successful.</summary>
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath)) return false;
			// This type check runs after the base copy has already happened.
			if (!srcObj.IsA(TypeID.AnnoLineNew)) return false;
			var srcAnnoLine = (AnnoLineNew)srcObj;

			_lineColor = srcAnnoLine._lineColor;
			_lineWidth = srcAnnoLine._lineWidth;
			return true;
		}

		/// <summary>Read object data from input stream.</summary>
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream)) return false;

			stream.ReadField(SketchTag.ATTR_SKT_FN_LINECOLOR, ref _lineColor);
			stream.ReadField(SketchTag.ATTR_SKT_FN_LINEWIDTH, ref _lineWidth);
			return true;
		}

		/// <summary>Write object data to output stream.</summary>
		public override void Write(OutStream stream)
		{
			base.Write(stream);
			stream.WriteField(SketchTag.ATTR_SKT_FN_LINECOLOR, _lineColor);
			stream.WriteField(SketchTag.ATTR_SKT_FN_LINEWIDTH, _lineWidth);
		}

		/// <summary>True if we want this object to be included in FIF writes (save, saveas,
		/// copy, cut).</summary>
		public override bool IncludeInFIFWrite() { return true; }
		#endregion Properities and methods

		#region Measurements
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			// AllowMeasurements is called for this object, yet no measurements are added and false
			// is returned.
			Measurable.AllowMeasurements(Document, this);
			return false;
		}
		#endregion
	}
}
