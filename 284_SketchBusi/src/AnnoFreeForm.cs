using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
	[Serializable]
	public class AnnoFreeForm : AnnoLineNew
	{
		#region Type Registration
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			AnnoLineNew.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.AnnoFreeForm);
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
		public AnnoFreeForm(ObjectsContainer container, SktID objID)
			: base(container, TypeID.AnnoFreeForm, objID, _typeIDs)
		{ }

		#region Edit Handles
		/// <summary>Get number of edit handles for the "square boxes".</summary>
		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			if (ehInfos == null) return false;

			// Add center point first. It will be processed first. We need this because
			// the control points are on top of this in the same place.
			var pt = GetControlPoints().GetCenterPoint();
			ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt));

			// Add all control points
			var nControls = GetNumControlPoints();
			for (var i = 0; i < nControls; ++i)
			{
				pt = GetControlPoint(i);
				ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, i, pt));
			}
			return true;
		}

		/// <summary>Get edit handle position by type.</summary>
		public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
		{
			pt = PointD.Origin;
			switch (ehType)
			{
				case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
					var cps = GetControlPoints();
					pt = cps.GetCenterPoint();
					return true;
				case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
					// ehID indexes straight into the control points and is not range checked.
					pt = GetControlPoint(ehID);
					return true;
			}
			return false;
		}
		#endregion
		
		/// <summary>
		/// Gives the origin, not the only point, when there is one control point or none.
		/// </summary>
		public PointD GetLastControlPt()
		{
			var cps = GetControlPoints();
			return cps.Count > 1 ? cps.LastPoint : PointD.Origin;
		}
	}
}
