using System;
using System.Collections.Generic;
using Sketch.Busi.Data;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// Measures how far one exterior wall surface rises above the floor elevation of its level.
	/// </summary>
	[Serializable]
	public class HeightChangeMeasurementsHelper : Measurable
	{
		public ExteriorSurface ExSurf;

		public HeightChangeMeasurementsHelper(ExteriorSurface exSurf)
		{
			ExSurf = exSurf;
		}
		/// <summary>
		/// Get the measurement for this measurable object, given the set of STarget operations being performed.
		/// </summary>
		/// <param name="mmts">List of measurements to add to</param>
		/// <param name="sets">STarget operation flags</param>
		/// <param name="is3D">is a 3D measuring</param>
		/// <returns>true if some measurements shoukd be made, false otherwise</returns>
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (ExSurf != null)
			{
				Document doc = ExSurf.Document;
				if (!AllowMeasurements(doc, ExSurf)) return false;

				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_HEIGHT_OFFSET, true, doc));

				return true;
			}
			return false;
		}
		/// <summary>
		/// Get the measuring points for the "measurement" given
		/// </summary>
		/// <param name="mmt">measurement</param>
		/// <param name="pt0">returns first measuring point</param>
		/// <param name="pt1">returns second measuring point</param>
		/// <returns>true if successful</returns>
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (mmt.GetID() == (uint)MSR_TYPE.MSR_HEIGHT_OFFSET)
			{
				// Only surfaces grouped under an exterior surface group get the height label; any
				// other parent yields no measuring points.
				if (!ExSurf.Parent.IsA(TypeID.ExteriorLoop)) return false;

				Level lev = ExSurf.GetLevel();
				Polygon poly = ExSurf.GetSurfacePolyCopy();
				PointD surfNrm = poly.GetSurfaceNormal();
				pt1 = poly.GetSideMidPoint(0);
				// The lower point is the midpoint of the surface's first side dropped to the
				// level's floor elevation, so the label spans floor to that side.
				pt0 = pt1.SetZ(lev.FloorElev);
				// Offsetting along the surface normal keeps the dimension line off the wall face.
				mmt.Container3D.Add(new LMC_OffsetAlongVec(surfNrm, false, true, true));
				return true;
			}
			return false;
		}
	}
}
