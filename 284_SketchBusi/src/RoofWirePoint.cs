/*
 * A roof wire-frame vertex that stores its plan position, a wire area ID and a cornice-ends count,
 * with stream persistence, copying, transforming and hit testing. Position changes in copying and
 * transforming go through SetPointXY, which flags every WireArea child of the parent RoofWireFrame
 * as having modified points. Plan hit tests use a square pick box around the point. In
 * image-alignment mode, camera picks match the point against the ray on each face that meets at
 * it.
 */
using System;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Utils;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	[Serializable]
	public partial class RoofWirePoint : Base, IDumpableObject
	{
	    /// <summary>
	    /// Type ID set built once by AddToTypeIDs and handed to the base constructor for every
	    /// instance.
	    /// </summary>
	    private static readonly TypeIDs _typeIDs = InitTypeIDs();

        private static TypeIDs InitTypeIDs()
        {
            var typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            typeIDs.Add(TypeID.RoofWirePoint);
        }

		public RoofWirePoint(ObjectsContainer container, SktID objID) :
            base(container, TypeID.RoofWirePoint, objID, _typeIDs)
		{
            
		}

		private PointD _pointXY;
        public PointD PointXY { get { return _pointXY; } }

	    /// <summary>
	    /// When the parent is not a RoofWireFrame, only the field changes.
	    /// </summary>
	    public void SetPointXY(PointD pointXY)
	    {
	        _pointXY = pointXY;
             var frame = this.Parent as RoofWireFrame;
            if (frame == null)
                return;
            var wireAreas = frame.ChildrenOfType<WireArea>();
            foreach (var wireArea in wireAreas)
                wireArea.SetModifiedPointsFlag();
        }

        private int _wireAreaID;
        public int WireAreaID { get { return _wireAreaID; } set { _wireAreaID = value; } }
        //==============================================================================

		private int _corniceEnds;
		public int CorniceEnds
		{
			get { return _corniceEnds; }
		}

		public void SetCorniceEnds(int corniceEnds)
		{
			_corniceEnds = corniceEnds;
		}
		// from class Busi - Read from InStream 
		//==============================================================================
		public override bool Read(InStream stream)
		{
			// Fields are read in the same order Write emits them, before the base class data.
			stream.ReadField(SketchTag.ATTR_SKT_FN_POINT, ref _pointXY);
			stream.ReadField(SketchTag.ATTR_SKT_FN_AREA_ID, ref _wireAreaID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_POINT_CORNICE_ENDS, ref _corniceEnds);
			return base.Read(stream);
		}
		//==============================================================================
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofWireCorrespondencePoint", IsContained = true, Recurrance = SktRecurrance.ZeroToMany)]
		// Write To OutStream - from old class Devl
		public override void Write(OutStream stream)
		{
            stream.WriteField(SketchTag.ATTR_SKT_FN_POINT, _pointXY);
            stream.WriteField(SketchTag.ATTR_SKT_FN_AREA_ID, WireAreaID);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_POINT_CORNICE_ENDS, CorniceEnds);
			base.Write(stream);
		}
		//==============================================================================
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			// Expects srcObj to be a RoofWirePoint; the cast throws otherwise.
			var pSrc = (RoofWirePoint)srcObj;
            _wireAreaID = pSrc._wireAreaID;
			_corniceEnds = pSrc._corniceEnds;
			// Goes through SetPointXY so the wire areas of this point's frame are flagged.
			this.SetPointXY(pSrc.PointXY);
			return base.CopyFrom(srcObj, pFixup, pPath);
		}
		//==============================================================================
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
			// Returns -1, not selectable, when wire points are hidden outside wire mode, or in
			// camera or base-map views; with no dp these checks are skipped.
			if (dp != null && (!dp.view.IsExtDisplayFlagOn((uint)ViewDisplayFlags.ShowWirePoints) && !RoofWireFrame2.IsWireMode(this) ||
				   dp.view.Type == View.ViewType.Camera || dp.view.IsExtDisplayFlagOn((uint)ViewDisplayFlags.BaseMap)))
				return -1;

			// The doubled selection distance is doubled again inside the box builder, so a
			// distance of 3 gives a box of plus or minus 12 around the point; with no dp the box
			// collapses to the point.
			var cube = GetRoofWirePointBoundingCube(dp != null ? dp.view.GetSelectionDistance() * 2 : 0, PointXY);
			if (!cube.IsPtInsideXY(pt))	return 0;
			return 1;
		}
		//==============================================================================
		
		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			// Only the wire-point flag and the base-map flag lead to -1 here; camera views and
			// wire mode are not checked.
			if (dp!= null && (!dp.view.IsExtDisplayFlagOn((uint)ViewDisplayFlags.ShowWirePoints) || 
				dp.view.IsExtDisplayFlagOn((uint)ViewDisplayFlags.BaseMap)))
                return -1;
            // This overload passes the plain selection distance, so the box half-size is twice
            // that distance, half the size of the point-pick box.
            var rectPt = GetRoofWirePointBoundingCube(dp, PointXY);
            var rectBB = rectPt.GetRectXY();
            if (!rect.Overlap(rectBB))
                return 0;
            return 1;
        }

		public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			// Outside image-alignment mode the base class decides.
			if (!ImageAlignmentModeIsOn())
				return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
			intersectPt = PointD.Origin;
			t = double.MaxValue;
			var ray = new LineSeg(nearPt, farPt);
			var frame = this.Parent as RoofWireFrame2;
			if (frame == null)
				return 0;
			Rect viewPort = dp.view.GetViewPort();
			double viewSize = Math.Min(viewPort.Width, viewPort.Height);
			// Keeps the nearest hit along the ray: for each face, the point is projected in Z onto
			// the face plane and then snapped onto the ray.
			foreach (RoofWireFace face in frame.GetFacesConnectedToPoint(ID))
			{
				PointD ptXY = PointXY;
				PlaneEq planeEq = face.FacePlaneEq;
				PointD ptOnFace = ptXY.ProjectZToPlane(ref planeEq);
				PointD ptOnRay;
				double param = ray.SnapPoint(ptOnFace, out ptOnRay, 1e-06);
				if (param < 0 || param > 1 || param >= t)
					continue;
				PointD screenPtFace = dp.engine.Project(ptOnFace);
				PointD screenPtRay = dp.engine.Project(ptOnRay);
				// A hit is accepted when the screen gap is at most 1% of the smaller viewport
				// side, for example 6 units for an 800 by 600 viewport.
				if (screenPtFace.Distance2D(screenPtRay) / viewSize <= 0.01)
				{
					t = param;
					intersectPt = ptOnRay;
				}
			}
			if (t == double.MaxValue)
				return 0;
			return 1;
		}
        
		public string DumpPoints()
        {
            return PointXY.DumpPoints();
		}
		public void DeleteWireCorrespondencePoint(SktID id)
		{
			// Deletes only when the ID names a RoofWireCorrespondencePoint child.
			var croPt = this.GetByID<RoofWireCorrespondencePoint>(id);
			if (croPt != null)
				DeleteByID(id);
		}
		/// <summary>
		/// The point's pick box at the view's selection distance.
		/// </summary>
		public static BoundingCube GetRoofWirePointBoundingCube(DisplayParams dp, PointD pointXY)
		{
			return GetRoofWirePointBoundingCube(dp.view.GetSelectionDistance(), pointXY);
		}
		public static BoundingCube GetRoofWirePointBoundingCube(double selectionDistance, PointD pointXY)
		{
            // Having some problems with selection for some Queries - try increasing twice in size
            // see if this is the issue - it could also be selecting the planes which would allow selection of others
            // Item 115364 -
            double delta = selectionDistance * 2;
            // The half-size is twice the given distance, along X and Y only.
            var deltaPt = new PointD(delta, delta, 0);
            PointD ptMin = pointXY - deltaPt;
            PointD ptMax = pointXY + deltaPt;
			return new BoundingCube(ptMin, ptMax);
		}
		//==============================================================================

		public override void Transform(Transform transform, Base pSource)
		{
			base.Transform(transform, pSource);

			// A RoofWirePoint source supplies the point to transform; otherwise this point's own
			// position is transformed.
			var rwpt = pSource as RoofWirePoint;
            if (rwpt != null)
			    SetPointXY(transform.Matrix.Transform(rwpt.PointXY));
            else
                SetPointXY(transform.Matrix.Transform(PointXY));
		}
	}
}
