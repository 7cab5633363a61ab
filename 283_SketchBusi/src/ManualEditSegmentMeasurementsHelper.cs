/*
 * Supplies five edit-time dimensions for one polygon edge: its 3D length, its length flattened to
 * the polygon's lowest Z, the rise of its second vertex above that Z, and the lengths of the edges
 * before and after it. The constructor fixes four vertex indices around the edited vertex. Update
 * rereads their points from the polygon, and GetLinearMeasurement returns the point pair for each
 * measurement type.
 */
namespace Sketch.Busi
{
	using System;
	using Sketch.Sys;
	using Sketch.Utils;
	using Sketch.CoreInterface;

	[Serializable]
	public class ManualEditSegmentMeasurementsHelper : Measurable
	{
		public int PreID;
		public int VertexID0;
		public int VertexID1;
		public int PostID;
		public PointD PrePt;
		public PointD VertexPt0;
		public PointD VertexPt1;
		public PointD PostPt;
		Polygon _editedPoly;
		public Document Doc;
		public double PolygonMinZ;

		public ManualEditSegmentMeasurementsHelper(int vertexId, Polygon editedPoly, Document doc)
		{
			this._editedPoly = editedPoly;
			// A null or empty polygon returns before Doc and the indices are set, leaving them at
			// their defaults; GetMeasurements then returns false.
			if (Polygon.NullOrEmpty(editedPoly))
				return;

			Doc = doc;
			// Update reads points by these indices, so after an edit they must still name the same
			// vertices.
			PreID = editedPoly.CircIndex(vertexId - 1);
			VertexID0 = vertexId;
			VertexID1 = editedPoly.CircIndex(vertexId + 1);
			PostID = editedPoly.CircIndex(vertexId + 2);
			
			Update(editedPoly);
		}

		public void Update(Polygon editedPoly)
		{
			this._editedPoly = editedPoly;
			if (Polygon.NullOrEmpty(editedPoly))
				return;

			PrePt = editedPoly.GetPoint(PreID);
			VertexPt0 = editedPoly.GetPoint(VertexID0);
			VertexPt1 = editedPoly.GetPoint(VertexID1);
			PostPt = editedPoly.GetPoint(PostID);
			PolygonMinZ = _editedPoly.GetMinZ();
		}

		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (Polygon.NullOrEmpty(_editedPoly))
				return false;

			mmts.Add(new LinearMeasurement(this, MSR_TYPE.ManCorr_Length3D, true, Doc));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.ManCorr_Length2D, true, Doc));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.ManCorr_2DHeight, true, Doc));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.ManCorr_NextPrevDist, true, Doc));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.ManCorr_PostPreDist, true, Doc));
		
			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;

			if (Polygon.NullOrEmpty(_editedPoly))
				return false;

			switch ((MSR_TYPE)mmt.GetID())
			{
				case MSR_TYPE.ManCorr_Length3D:
					pt0 = VertexPt0;
					pt1 = VertexPt1;
					break;
				case MSR_TYPE.ManCorr_Length2D:
					// Measures the segment flattened onto the polygon's lowest Z.
					pt0 = VertexPt0.SetZ(PolygonMinZ);
					pt1 = VertexPt1.SetZ(PolygonMinZ);
					break;
				// For example, VertexPt1 at Z 3 with a PolygonMinZ of 1 gives a vertical
				// measurement of 2.
				case MSR_TYPE.ManCorr_2DHeight:
					pt0 = VertexPt1.SetZ(PolygonMinZ);
					pt1 = VertexPt1;
					break;
				case MSR_TYPE.ManCorr_NextPrevDist:
					pt0 = PrePt;
					pt1 = VertexPt0;
					break;
				case MSR_TYPE.ManCorr_PostPreDist:
					pt0 = VertexPt1;
					pt1 = PostPt;
					break;
				default:
					return false;
			}

			// Every returned pair also adds an offset along the polygon's surface normal to the
			// measurement's 3D container.
			var perpVec = _editedPoly.GetSurfaceNormal(true);
			mmt.Container3D.Add(new LMC_OffsetAlongVec(perpVec, false, 0.5, CameraConstraint.None));			

			return true;
		}
	}
}
