using System;
using System.Collections;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Geometry;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.Busi{
	//=========================================================================
	[Serializable]
	public class AnnoRectNew : AnnoLineNew
	{
		/// <summary>
		/// Zero means no fill; ShouldFill and SetDrawProps both test this field against zero.
		/// </summary>
		private int _fillColor;
		/// <summary>
		/// Calls the base first and then adds this type's own ID, so the set holds the whole
		/// ancestry; a subclass can call this to extend the chain.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs){
			AnnoLineNew.AddToTypeIDs( typeIDs );
			typeIDs.Add( TypeID.AnnoRectNew );
			}
		/// <summary>
		/// Built once at type initialisation and handed to the base by the public constructor.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		private static TypeIDs InitTypeIDs(){
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs( typeIDs );
			return typeIDs;
			}
		//------------------------------------------------------
		private SktID		_underlayImgID;
		/// <summary>
		/// When true, edge handles are offered even though an underlay image is present (see
		/// GetEditHandleInfos).
		/// </summary>
		private bool		_underlayIsIcon; // usericon or providericon
		/// <summary>
		/// Sketch units per image pixel along X. Pixel coordinates are multiplied by it in
		/// ImagePtToWorldPt and divided by it in WorldPtToImagePt, and FlipUnderlay negates it when
		/// the rectangle is mirrored.
		/// </summary>
		private double		_underlayImgSkuPerPixelX;
		private double		_underlayImgSkuPerPixelY;
		/// <summary>
		/// The sign of Z encodes above or below the level, and its magnitude is what the
		/// UnderlayPosZ property shows.
		/// </summary>
		private PointD		_underlayImgPos;	//upper left corner relative to upper
		private double		_underlayImgRotation;
		private string 		_underlayImgProviderID;
		private string		_underlayGeometryCurrentRenderingMode;
		private bool		_isAerial;
		/// <summary>
		/// Read derives this as the underlay rotation minus ImageRotationAtGrabCut.
		/// </summary>
		private double		_grabCutRotationAngle;
		/// <summary>
		/// Holds one point per perimeter segment (its start point). It is written only when
		/// non-empty.
		/// </summary>
		public GeomD		InitialPerimeter;
		/// <summary>
		/// Null means no imported files; GetImportedUnderlayImage only attempts a 3D geometry load
		/// when this list is non-null.
		/// </summary>
		List<long>			_additionalFileIds;

		/// <summary>
		/// A null value makes the next LoadImportedUnderlayImageIfNeeded fetch the image again.
		/// </summary>
		private BoxedImage	_cachedBoxedImage;
		private bool		_cachedImageExcludeFromReports;
		/// <summary>
		/// Width and height are in sketch units. A value of -1 or anything not positive means the
		/// size is unknown, and DrawUnderlayImage then measures it from the render engine.
		/// </summary>
		private double		_cachedImageWidth;
		private double		_cachedImageHeight;
		private double		_cachedImageLongitude;
		private double		_cachedImageLatitude;
		/// <summary>
		/// This value and _cachedGeometryUnitCenter come from the host's underlay record and drive
		/// the first two steps of GetGeometry3DAffineTransformation.
		/// </summary>
		private double		_cachedGeometryUnitPerImgPixel;
		private PointD		_cachedGeometryUnitCenter;
		private IExternalGeometry _cachedGeometry;
		private IExternalGeometryView	_cachedView;
		/// <summary>
		/// This field and _cachedMeshSP are spatial partitions built after loading a point cloud or
		/// a mesh; CameraSelect uses them to pick along a ray.
		/// </summary>
		private PointCloudSpacePartition _cachedSP;
		private MeshSpacePartition _cachedMeshSP;
		/// <summary>
		/// UpdateGeometry3DBoundingCube puts the bounding-cube faces into set 0, and CameraDisplay
		/// renders sets 0, 1 and 2.
		/// </summary>
		private RenderList  _renderList;
		private PointD		_selectionPoint;
		/// <summary>
		/// When set, DrawUnderlayImage draws its DarkenedImage, Write persists its grab-cut
		/// rectangle, and WithinBounds checks against its source size. WipeOutInterface sets it
		/// back to null.
		/// </summary>
		public IAerialSketchInterface ASV2Int;
		/// <summary>
		/// Replaced by the mesh partition's collision info after each mesh ray pick.
		/// </summary>
		public MeshSpacePartition.CollisionInfo collisionInfo = new MeshSpacePartition.CollisionInfo();

		//------------------------------------------------------
		public AnnoRectNew( ObjectsContainer container, SktID objID )
			: base( container, TypeID.AnnoRectNew,  objID,  _typeIDs ){
			Construct();
			}
		protected AnnoRectNew( ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs )
			: base( container, objType, objID, typeIDs ) {
			Construct();
			}
		/// <summary>
		/// IsLoop closes the outline. The cached sizes start at -1 so that the first draw measures
		/// the image.
		/// </summary>
		private void Construct(){
			_fillColor = 0;
			IsLoop = true;
			_underlayImgID = (SktID)0L;
			_underlayImgProviderID = null;
			_cachedImageWidth = _cachedImageHeight = -1;
			_renderList = new RenderList();
			}
		public PointD SelectionPoint { 
			get{
				return _selectionPoint;
				}
			}
		/// <summary>
		/// Guards assignments to _cachedBoxedImage, both in GetImportedUnderlayImage and in the
		/// host callback that can deliver the image bytes.
		/// </summary>
		object _cachedBoxImageLock = new Object();
		/// <summary>
		/// Plan sorting is turned off whenever an underlay is attached.
		/// </summary>
		public override bool SortPlanDisplay{ get{return ! HasUnderLayImage;} }
		public bool HasUnderLayImage{	// Is underlay image or icon
			// Depends only on whether the id is valid, not on whether the image has actually been
			// loaded.
			get{ return UnderLayImageID.IsValid();}
			}
		public SktID UnderLayImageID{
			get{ return _underlayImgID;}
			set{ _underlayImgID = value;}
			}
		public bool UnderLayIsIcon{
			get{ return _underlayIsIcon;}
			set{ _underlayIsIcon = value;}
			}
		public double UnderLayImageSkuPerPixelX{
			get{ return _underlayImgSkuPerPixelX;}
			set{ _underlayImgSkuPerPixelX = value;}
			}
		public double UnderLayImageSkuPerPixelY{
			get{ return _underlayImgSkuPerPixelY;}
			set{ _underlayImgSkuPerPixelY = value;}
			}
		public PointD UnderLayImagePos{
			get{ return _underlayImgPos;}
			set{ _underlayImgPos = value;}
			}
		public string UnderlayImgProviderID{
			get{ return _underlayImgProviderID;}
			set{ _underlayImgProviderID = value;}
			}
		public IExternalGeometry Geometry3D { 
			get {
				return _cachedGeometry;
				}
			}
		public IExternalGeometryView GeometryView { 
			get {
				return _cachedView;
			}
		}
		public List<long> AdditionalFileIds { 
			get {
				return _additionalFileIds;
				}
			set {
				_additionalFileIds = value;
				}
			}
		public double UnderLayImageRotation{
			get{ return _underlayImgRotation;}
			set{ _underlayImgRotation = value;}
			}
		public bool IsAerial {
			get{ return _isAerial; }
			set { _isAerial = value; }
		}
		public IntRectangle GrabCutRect{ get; private set;}
		public double GrabCutRotationAngle {
			get { return _grabCutRotationAngle; }
			set { _grabCutRotationAngle = value; }
			}
		public double ImageRotationAtGrabCut { get; set;}
		//---------------------------------------------
		public PointD CenterPointWorld{
			get{ return GetControlPoints().GetCenterPoint();} // doesn't take into consideration underlay image
			}
		public PointD CenterPointImage{
			get{
				// Uses control point 0 as the image's top-left corner. The result is truncated to
				// whole pixels.
				WorldPtToImagePt( CenterPointWorld, out int x, out int y );
				return new PointD( x,y,0 );
				}
			}
		public PointD TopLeftPoint{
			// Control points are kept in the corner order of SetSizeFromUnderlayImage, so index 0
			// and index 2 are diagonally opposite.
			get{ return (GetControlPoint( 0 ));}
			}
		public PointD BottomRightPoint{
			get{ return (GetControlPoint( 2 ));}
			}		
		public double ResizedImageScale { get; set; }
		public string UnderlayGeometryCurrentRenderingMode { 
			get { return _underlayGeometryCurrentRenderingMode; }
			private set { _underlayGeometryCurrentRenderingMode = value; }
		}
		/// <summary>
		/// A loaded 3D underlay always shows the properties hotspot.
		/// </summary>
		public override bool HasPropertiesHotspot() {
			if(Geometry3D != null) {
				return true;
			}
			return base.HasPropertiesHotspot();
		}		
		/// <summary>
		/// Point clouds add a point count and ObjFile meshes add line and face counts. Every loaded
		/// 3D geometry also gets Z, above/below and rendering mode.
		/// </summary>
		public override void GetProperties( Properties props ){
			base.GetProperties( props );
			if(Geometry3D != null) {
				if(Geometry3D is PointCloud) {
					AddProperty( PropID.UnderlayObjectPointCount, props );
				}
				else if(Geometry3D is ObjFile) {
					AddProperty( PropID.UnderlayObjectLineCount, props );
					AddProperty( PropID.UnderlayObjectFaceCount, props );
				}
				AddProperty( PropID.UnderlayPosZ, props );
				AddProperty( PropID.UnderlayAboveBelowZ, props );
				AddProperty( PropID.UnderlayRenderingMode, props );
			}
		}
		public override bool GetProperty( PropID id, Property prop ){
			// The underlay cases read Geometry3D and _cachedGeometry without a null check; they
			// rely on GetProperties listing them only when a geometry is loaded.
			switch( id ){
				case PropID.UnderlayObjectPointCount:
					prop.Value = Geometry3D.NumPoints;
					prop.UIName = RS.UNDERLAY_OBJECT_POINT_COUNT;
					prop.Category = PROP_GROUP_ID.GENERAL;
					prop.ReadOnly = true;
					break;
				case PropID.UnderlayObjectLineCount:
					prop.Value = Geometry3D.NumLines;
					prop.UIName = RS.UNDERLAY_OBJECT_LINE_COUNT;
					prop.Category = PROP_GROUP_ID.GENERAL;
					prop.ReadOnly = true;
					break;
				case PropID.UnderlayObjectFaceCount:
					prop.Value = Geometry3D.NumFaces;
					prop.UIName = RS.UNDERLAY_OBJECT_FACE_COUNT;
					prop.Category = PROP_GROUP_ID.GENERAL;
					prop.ReadOnly = true;
					break;
				case PropID.UnderlayPosZ:
					// Only the magnitude is shown and the sign goes to UnderlayAboveBelowZ; for
					// example, Z = -30 shows 30 with BELOW.
					prop.Value = Math.Abs(_underlayImgPos.Z);
					prop.UIName = RS.UNDERLAY_OBJECT_POS_Z;
					prop.SetRange( 0.0, DimDefs.MaxFloorElevation, 5 * 12 * 2.54 * 10);
					prop.SetDefaultUnits(SktDimensionUnit.Centimeters, false);
					break;
				case PropID.UnderlayAboveBelowZ:
					// A Z of exactly zero counts as ABOVE.
					prop.Value = (_underlayImgPos.Z >= 0) ? RELATION_TO_LEVEL.ABOVE : RELATION_TO_LEVEL.BELOW;
					prop.UIName = RS.UNDERLAY_OBJECT_RELATION_TO_LEVEL;
					prop.AddOption( RELATION_TO_LEVEL.ABOVE, RS.SKPROPDEF_RELATION_ABOVE );
					prop.AddOption( RELATION_TO_LEVEL.BELOW, RS.SKPROPDEF_RELATION_BELOW );
					break;
				case PropID.UnderlayRenderingMode:
					prop.Value = _underlayGeometryCurrentRenderingMode;
					prop.UIName = RS.UNDERLAY_OBJECT_RENDERING_MODE;
					// The options are the modes the loaded geometry reports, and each label equals
					// its value.
					string[] renderingModes = _cachedGeometry.RenderingModes();
					foreach(string s in renderingModes) {
						prop.AddOption(s, s);
					}
					break;
				default:
					// The base fills the property, and for the Type property the value is then
					// replaced with a point-cloud or mesh label.
					if(base.GetProperty(id, prop)) {
						if(id == PropID.Type && Geometry3D != null) {
							if(Geometry3D is PointCloud) {
								prop.Value = RS.UNDERLAY_OBJECT_POINT_CLOUD;
							}
							else if(Geometry3D is ObjFile) {
								prop.Value = RS.UNDERLAY_OBJECT_MESH;
							}
						}
						return true;
					}
					return false;
			}
			// Every underlay case above reports the property as handled.
			return true;
		}
		public override bool IsValidProperty( Property prop ){
			// The base gets the first chance. The read-only underlay IDs are always valid, while
			// UnderlayPosZ is range-checked.
			if(base.IsValidProperty(prop)) {
				return true;
        }
			if(prop.ID == PropID.UnderlayObjectFaceCount
				|| prop.ID == PropID.UnderlayObjectLineCount
				|| prop.ID == PropID.UnderlayObjectPointCount
				|| prop.ID == PropID.UnderlayAboveBelowZ
				|| prop.ID == PropID.UnderlayRenderingMode) {
				return true;
			}
			else if(prop.ID == PropID.UnderlayPosZ) {
				// The value is unboxed to a double. The accepted range is 0 up to but excluding
				// MaxFloorElevation, so 0 passes and MaxFloorElevation itself fails.
				double z = (double)prop.Value;
				if(z >= 0 && z < DimDefs.MaxFloorElevation) {
					return true;
				}
				return false;
			}
			return false;
		}
		public override Result SetProperty( Property prop, ref UpdateType updateFlags, Properties dependentProps ){
			Result r = new Result();
			PropID id = prop.ID;
			switch(id) {
				case PropID.UnderlayPosZ:
					// Keeps the current sign and takes the new magnitude; for example, a current Z
					// of -20 with a new value of 35 gives -35. A current Z of 0 counts as
					// positive.
					double newZ = ((_underlayImgPos.Z >= 0) ? 1 : -1) * Math.Abs((double)prop.Value);
					_underlayImgPos = new PointD(_underlayImgPos.X, _underlayImgPos.Y, newZ);	
					r = new Result(ResultCodes.RC_OK, "");
					RenderListClear();
					break;
				case PropID.UnderlayAboveBelowZ:
					(bool currentAboveValue, bool newAboveValue) = (_underlayImgPos.Z >= 0, (prop.Value == null || (prop.Value is RELATION_TO_LEVEL && (RELATION_TO_LEVEL)prop.Value == RELATION_TO_LEVEL.ABOVE)));
					// Z is negated only when the side changes; for example, Z = 12 set to BELOW
					// becomes -12. A Z of 0 stays 0 and so still reads as above.
					if(currentAboveValue != newAboveValue) {
						_underlayImgPos = new PointD(_underlayImgPos.X, _underlayImgPos.Y, -_underlayImgPos.Z);
					}
					r = new Result(ResultCodes.RC_OK, "");
					RenderListClear();
					break;
				case PropID.UnderlayRenderingMode:
					// Rebuilds the view and its thumbnail for the new mode, so the plan image
					// matches what is selected.
					_underlayGeometryCurrentRenderingMode = (string)prop.Value;
					r = new Result(ResultCodes.RC_OK, "");
					RenderListClear();
					_cachedView = _cachedGeometry.GetView(_underlayGeometryCurrentRenderingMode);
					ThumbnailData data = _cachedView.Thumbnail(true);
					_cachedBoxedImage = new BoxedImage(data.Image, BoxedImageTypes.ByteArray); 
					_cachedBoxedImage.renderingHint = RenderingHint.INTERPOLATE;
					break;
				default:
					// Every other property goes to the base.
					r = base.SetProperty(prop, ref updateFlags, dependentProps);
					break;
			}
			return r;
		}
		
		/// <summary>
		/// The box of the 3D geometry where it stands in the sketch (its bounding cube through
		/// GetGeometry3DAffineTransformation), kept in the render list that CameraDisplay outlines
		/// (set 0). Rebuilt when the geometry is loaded or the underlay moves.
		/// </summary>
		private void UpdateGeometry3DBoundingCube() {
			// Clearing first means that a missing or empty view leaves the list empty, which
			// CameraDisplay tests before rendering.
			_renderList.Clear();
			if(_cachedView == null || _cachedView.BoundingCube.IsEmpty()) {
				return;
			}
			Mat4 toSketch = GetGeometry3DAffineTransformation();
			foreach(Polygon face in _cachedView.BoundingCube.GetPolygons()) {
				face.Transform(toSketch);
				_renderList.Polygon(face, 0);
			}
		}

		/// <summary>
		/// Maps geometry units to sketch space in a fixed order: recentre, geometry units to
		/// pixels, pixels to sketch units, rotate by the negated underlay rotation, then move to
		/// the underlay position. For example, with centre (10,20), 2 units per pixel, scales of
		/// 0.5 and no rotation, the point (11,20,0) becomes (1,0,0), then (2,0,0), then (1,0,0),
		/// and is then offset by the position.
		/// </summary>
		public Mat4 GetGeometry3DAffineTransformation() {
			Mat4 ret = new Mat4();
			ret.Translate(-_cachedGeometryUnitCenter); // move to local 0,0
			ret.Scale(new PointD(_cachedGeometryUnitPerImgPixel, _cachedGeometryUnitPerImgPixel, _cachedGeometryUnitPerImgPixel)); // unit of original geometry to pixel
			// Z is scaled by the mean of the absolute X and Y scales, so a negative X scale from
			// FlipUnderlay mirrors only X.
			ret.Scale(new PointD(_underlayImgSkuPerPixelX, _underlayImgSkuPerPixelY, (Math.Abs(_underlayImgSkuPerPixelY) + Math.Abs(_underlayImgSkuPerPixelX)) / 2)); // pixel to sketchup unit
			ret.RotateXY(Angle.Turn.InDegrees(-_underlayImgRotation)); // rotate image
			// Adding the level's floor elevation makes the stored Z relative to that level.
			ret.Translate(_underlayImgPos + new PointD(0, 0, GetLevel().FloorElev));	// world position in sketchup space
			return ret;
		}

		/// <summary>
		/// Loads on demand and returns false unless the geometry is an ObjFile. Faces are handed
		/// over in local coordinates together with the transform, and line segments are transformed
		/// point by point.
		/// </summary>
		public bool GetGeometry3DObjFileMesh(out TrianglesSet faces, out SegmentSet segments) {
			LoadImportedUnderlayImageIfNeeded();
			if(!(Geometry3D is ObjFile)) {
				faces = null;
				segments = null;
				return false;
			}
			
			Mat4 SU = GetGeometry3DAffineTransformation();

			// Existing scene sets are looked up by ID and name, so a mesh with no faces or lines
			// clears whatever was added before.
			faces = GeometryBuilder.FindTrianglesSet(ID, "Mesh_faces");
			segments = GeometryBuilder.FindSegmentSet(ID, "Mesh_segments");
			if(_cachedView.Faces?.Count > 0) {
				faces = GeometryBuilder.AddToScene(new TrianglesSet(_cachedView.GetTriangles(), ID, "Mesh_faces"));
			}
			else {
				if(faces != null) {
					faces.Clear();
				}
			}
			if(faces != null) {
				faces.SktId = ID;
				faces.SetTransform(SU);
			}
			if(_cachedView.Lines?.Count > 0) {
				List<Segment> segs = new List<Segment>();
				foreach(Segment s in _cachedView.Lines) { 
					Segment seg = new Segment(s._segment, s._color);
					seg.Transform(SU);
					segs.Add(seg);
				}
				segments = GeometryBuilder.AddToScene(new SegmentSet(segs, ID, "Mesh_segments"));
			}
			else {
				if(segments != null) {
					segments.Clear();
				}
			}
			if(segments != null) {
				segments.SktId = ID;
				segments?.SetTransform(SU);
			}
			// True when at least one of the two sets exists.
			return (faces != null || segments != null);
		}
		//------------------------------------------------------
		public void ClearImageCache(){
			// This should only be necessary when the image object goes away
			_cachedBoxedImage = null;
			// Both sizes go back to -1 so the next draw measures the image again. Geometry, view
			// and partitions are left as they are.
			_cachedImageHeight =
			_cachedImageWidth = -1;
			_cachedImageExcludeFromReports = false;
			}
		/// <summary>
		/// The control points are rebuilt from the position and size first, and the underlay fields
		/// are stored afterwards. A size of zero leaves a single point, and DrawUnderlayImage later
		/// completes the rectangle once it knows the measured size.
		/// </summary>
		public void SetUnderLayImage( SktID newImageID,string providerID, double skuPerPixelX, double skuPerPixelY, PointD imagePosSku, double imageWidthSku, double imageHeightSku){
			SetSizeFromUnderlayImage( imagePosSku, imageWidthSku, imageHeightSku);
			UnderLayImagePos = imagePosSku;
			UnderLayImageID = newImageID;
			UnderlayImgProviderID = providerID;
			UnderLayImageSkuPerPixelX = skuPerPixelX;
			UnderLayImageSkuPerPixelY = skuPerPixelY;
			}
		/// <summary>
		/// Corners go top-left, bottom-left, bottom-right, top-right, with Y decreasing downward.
		/// For example, position (0,10) with width 4 and height 3 gives (0,10), (0,7), (4,7),
		/// (4,10). If either size is not positive, only the first point is added.
		/// </summary>
		void SetSizeFromUnderlayImage( PointD imagePosSku, double imageWidth, double imageHeight){
			ClearControlPoints();
			AddControlPoint( imagePosSku );
			if( imageWidth > 0 && imageHeight > 0){
				PointD pt = new PointD(imagePosSku.X, imagePosSku.Y - imageHeight, imagePosSku.Z);
				AddControlPoint( pt );
				pt = new PointD( imagePosSku.X + imageWidth, imagePosSku.Y - imageHeight, imagePosSku.Z);
				AddControlPoint( pt );
				pt = new PointD(imagePosSku.X + imageWidth, imagePosSku.Y,imagePosSku.Z );
				AddControlPoint( pt );
				}
			}
		/// <summary>
		/// Compares the first side of the rectangle before and after the base transform to get the
		/// rotation that was applied. That rotation is added to the underlay rotation, and the
		/// underlay position is then moved by the same matrix.
		/// </summary>
		public override void Transform( Transform transform, Base pSource ){
			
			PointD prevFirstSideVec = GetControlPoints().GetSideNonNormalizedVector( 0 );

			base.Transform( transform, pSource );
			
			// A mirror in either axis flips the image's X scale.
			if(transform.DoesReflectX() || transform.DoesReflectY()) {
				FlipUnderlay();
			}

			PointD newFirstSideVec = GetControlPoints().GetSideNonNormalizedVector( 0 );

			// Signed angle in degrees from the old first-side vector to the new one.
			double transformRotationAngle = PointD.AngularDistanceXYVec(prevFirstSideVec, newFirstSideVec, true); 
			/*	FALLOUT case
				previous: 8
				new: -8
				distance returned: -16
				need: 360-16 = 344
			*/
			if(Math.Abs(transformRotationAngle) > 180) {
				// Traced: -350 becomes -350 + 360 = 10, which is then negated to -10; 200 becomes
				// 160 and then -160.
				transformRotationAngle = transformRotationAngle > 0 ? 360 - transformRotationAngle : transformRotationAngle + 360;
				transformRotationAngle = -transformRotationAngle;
			}
			UnderLayImageRotation += transformRotationAngle;
			// C# % keeps the sign, so 370 becomes 10 and -370 becomes -10. Exactly 360 is left
			// unchanged.
			if(Math.Abs(UnderLayImageRotation) > 360) {
				UnderLayImageRotation %= 360;
			}
			// With a source, the position restarts from the source's untransformed value, so the
			// matrix is applied once relative to the source. The source must be an AnnoRectNew for
			// this cast.
			if(pSource != null) {
				_underlayImgPos = ((AnnoRectNew)pSource)._underlayImgPos;
			}
			_underlayImgPos = transform.Matrix.Transform(_underlayImgPos);
			// The position and rotation have changed, so the 3D bounding cube is rebuilt.
			UpdateGeometry3DBoundingCube();
			}
		void FlipUnderlay() {
			_underlayImgSkuPerPixelX *= -1; // flip x axis of image
		}
		/// <summary>
		/// Draws only the outline, and only in views where this object is selectable.
		/// </summary>
		public override void PlanDisplay( DisplayParams dp ){
			if( CanSelect( dp )){
				DrawRect( dp );
				}
			}
		protected void DrawRect( DisplayParams dp ){
			// Skipped while the object is being created and when printing.
			if( !SktMath.IsFlagOn( dp.dispFlags,(uint) DisplayFlags.CREATING) &&
				!dp.view.IsDisplayFlagOn( (uint) ViewDisplayFlags.PRINTING )){
				dp.engine.SetZOrder( 7 );		//AnnoRectPlan
				Draw( dp, 0, int.MaxValue );
				}
			}
		public override void SkyNetDisplay( DisplayParams dp ){
			// Only an aerial underlay with an image draws here, at the bottom z order, and only
			// while the SKYNET extended flag is off.
			if( HasUnderLayImage && IsAerial && !dp.view.IsExtDisplayFlagOn( (uint) DisplayFlags.SKYNET)){
				dp.engine.SetZOrder( 0 );
				Draw( dp, 0, int.MaxValue);
				}
			}
		/// <summary>
		/// The larger of the X and Y extents of the bounding cube.
		/// </summary>
		public double GetLongestBoundingLength() {
			BoundingCube bc = GetBoundingCube( null );
			return Math.Max( bc.DeltaX, bc.DeltaY);
		}

		/// <summary>
		/// A hit means the point lies inside the rectangle polygon. The result is 1 or 0.
		/// </summary>
		public override int PlanSelect( DisplayParams dp, PointD pt, SelectionRecord record = null ){
			if( !CanSelect( dp )){
				return 0;
				}
			Polygon poly = GetRectPoly();
			if( !poly.IsPtInside( pt )){
                return 0;
                }
			return 1;
			}
		public override int PlanSelect( DisplayParams dp, Rect rect ){
			if( !CanSelect( dp )){
				return 0;
				}
			Polygon thisPoly = GetRectPoly();
			Polygon rectPoly = rect.GetPolygon();
			PolygonIntersect.PolyIntFlag flag = default;
			// Counts as a hit when the outlines cross or when either polygon lies fully inside the
			// other.
			if( !thisPoly.IntersectXY( rectPoly, out flag)){
				if( flag != PolygonIntersect.PolyIntFlag.PIF_B_INSIDE_A && flag != PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B){
					return 0;
					}
				}
			return 1;
			}
		public override bool CanSelect( DisplayParams dp ){
			// Never selectable in sky-net or 3D-2D views.
			if( dp.view.IsExtDisplayFlagOn( (uint)DisplayFlags.SKYNET ) || dp.view.IsView3D2D){
				return false;
				}
			else if( dp.view.IsExtDisplayFlagOn( (uint) ViewDisplayFlags.IMAGE_PICK ) 
				|| dp.view.IsExtDisplayFlagOn( (uint) ViewDisplayFlags.USERICON_PICK )
				!= IsAerial || dp.view.IsExtDisplayFlagOn( (uint)ViewDisplayFlags.PICTURES )){
				return false;
				}
			// An aerial rectangle is selectable only with an image. Without an image, and with an
			// image, the backdrop flags decide.
			if( IsAerial ){
				return HasUnderLayImage;
				}
			else if( !HasUnderLayImage ){
				return !dp.view.IsDisplayFlagOn( (uint)ViewDisplayFlags.NO_SELECT_NON_BACKDROPS ); // if display flag not on, select backdrops
				}
			return dp.view.IsDisplayFlagOn( (uint) ViewDisplayFlags.NO_SELECT_BACKDROPS); // if display flag is on select backdrops
			}
		//---------------------------------------------------------------------------------
		public override bool GetEditHandlePt( DisplayParams dp,SKT_EH_TYPE_ID ehType, int ehID, out PointD pt ){
			// The move handle sits on the corner itself when there is an underlay; otherwise it
			// sits at the midpoint between the corner and the corner two places later, which is
			// the rectangle's centre. Edge handles sit at side midpoints and are offered only
			// without an image or for icons.
			pt = PointD.Origin;
			if( ehType == SKT_EH_TYPE_ID.SKT_EHT_MOVE ){
				PointD ptA = GetControlPoint( ehID );
				if( HasUnderLayImage ){
					pt = ptA;
					}
				else{
					PointD ptB = CircGetControlPoint( ehID + 2 ); //opposite corner
					pt = PointD.GetMidPoint( ptA, ptB );
					}
				return true;
				}
			else if( !HasUnderLayImage || _underlayIsIcon){
				if( ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE ) {
					Polygon poly = GetRectPoly();
					pt = poly.GetSideMidPoint( ehID );
					return true;
					}
				}
			return false;
			}
		/// <summary>
		/// Adds one move handle with ID 0, and four edge handles when there is no image or the
		/// underlay is an icon. In sky-net views no handles are added.
		/// </summary>
		public override bool GetEditHandleInfos( DisplayParams dp,EHInfos ehInfos ){
			if( dp.view.IsExtDisplayFlagOn( (uint)DisplayFlags.SKYNET )){
				return false;
				}
			PointD pt;
			GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt );
			ehInfos.Add( new EditHandleInfo( this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt ));
			if( !HasUnderLayImage|| _underlayIsIcon) {
				//add edge edit handles
				for( int i = 0; i < 4; i++ ) {
					GetEditHandlePt( dp, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, i, out pt );
					ehInfos.Add( new EditHandleInfo( this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, i, pt ));
					}
				}
			return true;
			}
		
		/// <summary>
		/// Filled when the fill colour is non-zero, otherwise outlined. An empty polygon is
		/// skipped.
		/// </summary>
		protected override void Draw( DisplayParams dp,int from, int to){
			SetDrawProps( dp );
			Polygon poly = GetRectPoly();
			RenderFillType fillType = RenderFillType.RFT_OUTLINE;
			if( ShouldFill()){
				fillType = RenderFillType.RFT_FILL;
				}
			if( poly.Count > 0 ){
				dp.engine.Polygon( poly, fillType );
				}
			}
		/// <summary>
		/// The image source is tried in order: the interface's darkened image (not for reports),
		/// then the lazily loaded cached image. Report-excluded images are replaced by text with
		/// their coordinates, and any exception while drawing is replaced by error text.
		/// </summary>
		void DrawUnderlayImage( RenderEngine engine, bool forReport ){
			if( HasUnderLayImage ){
				// Fewer than four points means the rectangle has not yet been sized from the
				// image, so the corners are rebuilt once the size is known.
				bool hasImageResizeAvail = GetControlPoints().Count < 4;
				BoxedImage img = null;
				if(!forReport && ASV2Int != null) {
					img = ASV2Int.DarkenedImage;
                    if(img != null) {
						// Drops the cached image and sizes the drawing from the interface's source
						// pixels; for example, 800 pixels at 0.5 gives 400 sketch units.
						_cachedBoxedImage = null;
						_cachedImageWidth = ASV2Int.SourceWidth * _underlayImgSkuPerPixelX;
						_cachedImageHeight = ASV2Int.SourceHeight * _underlayImgSkuPerPixelY;
						}
					}
				if( img == null ) {
					LoadImportedUnderlayImageIfNeeded();
					if(forReport && _cachedImageExcludeFromReports) {
						string[] texts = new string[] { RS.IMPORT_IMAGE_NOT_AVAILABLE,RS.LONGITUDE_PARAM( _cachedImageLongitude ),RS.LATITUDE_PARAM( _cachedImageLatitude ) };
						DrawTextInsteadOfImage( engine, texts );
						return;
						}
					img = _cachedBoxedImage;
					}
				if( img != null ){
					try {
						// Measured once: the engine returns the size in pixels, which is then
						// multiplied by the scales.
						if( _cachedImageHeight <= 0 || _cachedImageWidth <= 0){
							engine.GetImageInfo( img, out _cachedImageWidth, out _cachedImageHeight );
							_cachedImageHeight *= UnderLayImageSkuPerPixelY;
							_cachedImageWidth *= UnderLayImageSkuPerPixelX;
							}
						if( hasImageResizeAvail ){
							SetSizeFromUnderlayImage( UnderLayImagePos, _cachedImageWidth, _cachedImageHeight );
							}
						engine.SetZOrder( 0 );
						// Drawn at the underlay position with its rotation, at the bottom z order.
						engine.Image( img, _underlayImgPos, _cachedImageWidth, _cachedImageHeight, UnderLayImageRotation, true );
						}
					catch{
						DrawTextInsteadOfImage( engine,new string[]{RC.GetStr("IMPORT_IMAGE_ERROR_LOADING_IMAGE_FILE")});
						}
					}
				else{
					DrawTextInsteadOfImage( engine,new string[]{RC.GetStr("IMPORT_IMAGE_NOT_AVAILABLE")});
					}
				}
			}
        /// <summary>
        /// Does nothing once a boxed image is cached. While loading keeps failing, every call tries
        /// again.
        /// </summary>
        private void LoadImportedUnderlayImageIfNeeded() {
			if(_cachedBoxedImage == null) {
				GetImportedUnderlayImage();
			}
		}
		/// <summary>
		/// Zeroing the height makes the next draw measure again. Under the lock, the host is asked
		/// for the image record and may deliver bytes later through the callback. On success, the
		/// metadata is copied and, when file IDs exist, the 3D geometry, its view, its thumbnail
		/// and the picking structures are built.
		/// </summary>
		private void GetImportedUnderlayImage() {
			
			_cachedImageHeight = 0;
			lock(_cachedBoxImageLock) {
				if(Host.GetImportedUnderlayImage((long)UnderLayImageID, GetImportedUnderlayImageCallBack, out ISketchUnderlayImage ISketchUnderlayImage)) {
					if( ISketchUnderlayImage != null && ISketchUnderlayImage.Image != null) {
						_cachedImageExcludeFromReports	    = ISketchUnderlayImage.ExcludeFromReports;
						_cachedImageLongitude				= ISketchUnderlayImage.Longitude;
						_cachedImageLatitude				= ISketchUnderlayImage.Latitude;
						_cachedGeometryUnitPerImgPixel		= ISketchUnderlayImage.GeometryUnitPerImgPixel;
						_cachedGeometryUnitCenter			= new PointD( ISketchUnderlayImage.GeometryUnitCenterX, ISketchUnderlayImage.GeometryUnitCenterY, 0 );
						if( _additionalFileIds != null) {
							Dictionary<string, byte[]> uload = GetAllUnderlayFiles(out ISketchUnderlayImage mainFile);
							if(uload != null && mainFile != null) {
								// The shared cache is keyed by original file name, so annotations
								// that use the same file share one geometry object.
								_cachedGeometry = globalExternalGeometryCache.LoadFromCache(mainFile.OriginalFileName);
								if(_cachedGeometry == null) {
									ExternalGeometryFactory fact = Document.GetExternalGeometryFactory();
									if(fact != null) {
										_cachedGeometry = fact.Import(mainFile.OriginalFileName, mainFile.Image, uload);
										if(_cachedGeometry != null) {
											globalExternalGeometryCache.InsertIntoCache(mainFile.OriginalFileName, _cachedGeometry);
										}
									}
								}
								if(_cachedGeometry != null) {
									if(string.IsNullOrEmpty(_underlayGeometryCurrentRenderingMode)) {
										string[] modes = _cachedGeometry.RenderingModes();
										if(Array.IndexOf(modes, _underlayGeometryCurrentRenderingMode) == -1) {
											_underlayGeometryCurrentRenderingMode = modes[0];
										}
									}
									// The view for the current mode produces the thumbnail that
									// becomes the plan image.
									_cachedView = _cachedGeometry.GetView(_underlayGeometryCurrentRenderingMode);
									ThumbnailData data = _cachedView.Thumbnail(true);
									_cachedBoxedImage = new BoxedImage(data.Image, BoxedImageTypes.ByteArray);
									_cachedBoxedImage.renderingHint = RenderingHint.INTERPOLATE;
								}
							}
							// Flat images stop here, while point clouds and meshes get the
							// bounding cube and a ray-pick partition.
							if(!(_cachedGeometry is ExternalImage)) {
								UpdateGeometry3DBoundingCube();
								if(_cachedGeometry is PointCloud) {
									_cachedSP = new PointCloudSpacePartition(_cachedView.Points.GetPoints_ReadOnly(), 5000);
								}
								if(_cachedGeometry is ObjFile) {
									TrianglesSet faces = null;
									SegmentSet segments = null;
									// By this point _cachedBoxedImage is set, so the load call
									// inside returns at once instead of re-entering this method.
									GetGeometry3DObjFileMesh(out faces, out segments);
									if(faces != null && faces.Polygons.Count > 0) {
										_cachedMeshSP = new MeshSpacePartition(faces.Polygons, 25000);
									}
								}

							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Maps each fetched file's original name to its bytes; a repeated name makes
		/// Dictionary.Add throw. Returns null when there are no file IDs, and leaves mainFile null
		/// when no file qualifies.
		/// </summary>
		Dictionary<string,byte[]> GetAllUnderlayFiles(out ISketchUnderlayImage mainFile) {
			mainFile = null;
			if(_additionalFileIds == null) {
				return null;
			}
			Dictionary<string, byte[]> uploadFiles = new Dictionary<string, byte[]>();
			foreach(long additionalFileId in _additionalFileIds) {
				if(Host.GetImportedUnderlayImage((long)additionalFileId, null, out ISketchUnderlayImage ISketchUnderlayImage)) {
					if(ISketchUnderlayImage != null && ISketchUnderlayImage.Image != null) {
						// all files are needed in the files dictionary
						uploadFiles.Add(ISketchUnderlayImage.OriginalFileName, ISketchUnderlayImage.Image);
						if(ISketchUnderlayImage != null) {
							/*  which file gets set as the "mainFile":
							 *  for single file formats (.png, .jpg, obj-only) it is the only file
							 *  for multi file formats it is the obj or ply 
							 */
							if(_additionalFileIds.Count == 1) {
								// With a single ID, that file is the main file whatever its type.
								// Otherwise the last MeshMainObj or PointCloud file seen wins, and
								// material files never become the main file.
								mainFile = ISketchUnderlayImage;
							}
							else {
								switch(ISketchUnderlayImage.FileType) {
									case UnderlayImageFileType.MeshMainObj:
										mainFile = ISketchUnderlayImage;
										break;
									case UnderlayImageFileType.PointCloud:
										mainFile = ISketchUnderlayImage;
										break;
									case UnderlayImageFileType.MeshMaterial:
										break;
								}
							}
						}
					}
				}
			}
			return uploadFiles;
		}
		/// <summary>
		/// Empty or null bytes are ignored. Otherwise the bytes are wrapped and stored under the
		/// lock, so the next draw uses them.
		/// </summary>
		void GetImportedUnderlayImageCallBack( byte[] imageBytes ){
			if(imageBytes == null || imageBytes.Length < 1) {
				return;
			}
			BoxedImage boxedImage = new BoxedImage(imageBytes,BoxedImageTypes.ByteArray);
			lock (_cachedBoxImageLock) {
				_cachedBoxedImage = boxedImage;
            }
			}
		/// <summary>
		/// The text starts at an extreme point of the rectangle along the direction (1,-1), and
		/// each line moves down by its own measured height. The previous pen colour is restored
		/// afterwards.
		/// </summary>
		void DrawTextInsteadOfImage( RenderEngine engine, string[] textLines ){
			if( textLines == null || textLines.Length == 0 ){
				return;
				}
			Polygon poly = GetRectPoly();
			int  penColor = engine.GetPenColor();
			engine.SetPenColor( SysCore.STDCOLOR_DARKGRAY );
			engine.SetFont( "Arial",15,RenderFontStyle.BOLD,0 );
			int ptIdx;
			int ptIdx2;
			PointD vecTopMost = new PointD( 1,-1,0 );
			poly.GetMinMaxPoints( vecTopMost, out ptIdx, out ptIdx2 );
			PointD firstPt = poly.GetPoint( ptIdx );
			foreach(string text in textLines) {
				engine.Text( text, firstPt, out _, out double textHeight, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
				firstPt = new PointD( firstPt.X, firstPt.Y - textHeight,firstPt.Z);
				}
			engine.SetPenColor( penColor );
		}
		/// <summary>
		/// The fill colour is applied only when it is non-zero; otherwise whatever the base set
		/// stays.
		/// </summary>
		protected override void SetDrawProps( DisplayParams dp ){
			base.SetDrawProps( dp );
			if( _fillColor != 0 ){
				dp.engine.SetFillColor( _fillColor );
				}
			}
		/// <summary>
		/// With fewer than four points and no image, the first two points are treated as opposite
		/// corners of an axis-aligned rectangle; for example, (0,0) and (4,3) give (0,0), (0,3),
		/// (4,3), (4,0). This branch needs at least two points.
		/// </summary>
		protected Polygon GetRectPoly(){ 
			GeomD controlCnt = GetControlPoints();  
			if(GetNumControlPoints() < 4 && !HasUnderLayImage) { 
				PointD ptA = controlCnt.P0;
				PointD ptB = controlCnt.P1;
				PointD ptC = new PointD(ptA.X, ptB.Y, ptA.Z);
				PointD ptD = new PointD(ptB.X, ptA.Y, ptA.Z);
				return new Polygon(ptA, ptC, ptB, ptD); //order needed for resizing underlay
			}
            return new Polygon( controlCnt );
			}
		public void FinishInit(){
			// while in creating mode we are creating it with a number of points determined by
			// the transform used.  So when we finish we get the rect poly (extended to 4 pts)
			// and replace the control points with exactly 4 pts.
			Polygon poly = GetRectPoly();
			// The polygon must be built before the points are cleared, because it is derived from
			// them.
			ClearControlPoints();
			foreach( PointD pt in poly ){
				AddControlPoint( pt );
				}
			}
		/// <summary>
		/// Copies the persisted underlay state and takes its own copy of the file ID list. The
		/// image cache is reset so the copy loads its own, and geometry, view and partitions are
		/// not copied. Returns false when the base copy fails or the source is not this type.
		/// </summary>
		protected override bool CopyFrom( Base srcObj, Fixup<SktID> fixup, SktIDPath pPath ){
			if( !base.CopyFrom( srcObj, fixup, pPath )){
				return false;
				}
			if( !srcObj.IsA( TypeID.AnnoRectNew )){
				return false;
				}
			AnnoRectNew src = (AnnoRectNew)srcObj;
			_fillColor = src._fillColor;

			_underlayImgID = src._underlayImgID;
			_underlayImgProviderID = src._underlayImgProviderID;
			_underlayImgSkuPerPixelX = src._underlayImgSkuPerPixelX;
			_underlayImgSkuPerPixelY = src._underlayImgSkuPerPixelY;
			_underlayImgPos = src._underlayImgPos;
			_underlayImgRotation = src._underlayImgRotation;
			_underlayIsIcon = src._underlayIsIcon;
			_underlayGeometryCurrentRenderingMode = src._underlayGeometryCurrentRenderingMode;
			_isAerial = src._isAerial;
			if(src._additionalFileIds != null) {
				_additionalFileIds = new List<long>(src._additionalFileIds);
			}
			else {
				_additionalFileIds = null;
			}
			_cachedBoxedImage = null;
			_cachedImageHeight = _cachedImageWidth = -1;
			return true;
			}
		//--------------------------------------------------------------------
		public override bool Read( InStream stream ){
			// The fields are read in a fixed order. Where a local is read, it is first seeded with
			// the current value.
			if( !base.Read( stream )){
				return false;
				}
			IsLoop = true;
			stream.ReadField(SketchTag.ATTR_SKT_FN_FILLCOLOR, ref _fillColor);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID, ref _underlayImgID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_PROVIDER_ID, ref _underlayImgProviderID);

			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_SCALE_X, ref _underlayImgSkuPerPixelX);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_SCALE_Y, ref _underlayImgSkuPerPixelY);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ROTATION, ref _underlayImgRotation);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_RENDER_MODE, ref _underlayGeometryCurrentRenderingMode);
			// The view is refreshed for the mode just read when a geometry is already loaded;
			// otherwise it is cleared.
			if(_cachedGeometry != null) {
				_cachedView = _cachedGeometry.GetView(_underlayGeometryCurrentRenderingMode);
				}
			else {
				_cachedView = null;
				}

			double imageRotationAtGrabCut = ImageRotationAtGrabCut;
			stream.ReadField(SketchTag.ATTR_SKT_FN_IMG_ROTATION_AT_GRABCUT, ref imageRotationAtGrabCut);
			ImageRotationAtGrabCut = imageRotationAtGrabCut;

			// For example, an underlay rotation of 30 with 10 at grab cut gives 20.
			GrabCutRotationAngle = _underlayImgRotation - ImageRotationAtGrabCut;

			PointD topLeftPoint = PointD.Origin, bottomRightPoint = PointD.Origin;
			stream.ReadField(SketchTag.ATTR_SKT_FN_GRABCUT_RECT_TOPLEFT, ref topLeftPoint);
			stream.ReadField(SketchTag.ATTR_SKT_FN_GRABCUT_RECT_BOTTOMRIGHT, ref bottomRightPoint);
			// Width and height come from the difference and are truncated; for example, (10.7,5)
			// to (50,25) gives x 10, y 5, width 39, height 20.
			GrabCutRect = new IntRectangle((int)topLeftPoint.X, (int)topLeftPoint.Y, (int)(bottomRightPoint.X - topLeftPoint.X), (int)(bottomRightPoint.Y - topLeftPoint.Y));

			double scale = 0.0d;
			//For old sketches
			if (_underlayImgSkuPerPixelX.LE0() && stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_SCALE, ref scale))
			{
				// A non-positive X scale plus a single legacy scale field sets both axes; for
				// example, a stored scale of 0.25 gives 0.25 on X and Y.
				_underlayImgSkuPerPixelX = _underlayImgSkuPerPixelY = scale;
			}


			double underlayImgPosX = _underlayImgPos.X;
			double underlayImgPosY = _underlayImgPos.Y;
			double underlayImgPosZ = _underlayImgPos.Z;
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSX, ref underlayImgPosX);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSY, ref underlayImgPosY);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSZ, ref underlayImgPosZ);
			// Rebuilt from three separate fields.
			_underlayImgPos = new PointD(underlayImgPosX, underlayImgPosY, underlayImgPosZ);
			stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_AERIAL,ref _isAerial);

			InitialPerimeter = new GeomD();
			stream.ReadField(SketchTag.ATTR_SKT_FN_INIT_PERIM, InitialPerimeter);
			// Left null when the field is absent, which stops GetImportedUnderlayImage from
			// loading a 3D geometry.
			_additionalFileIds = new List<long>();
			if(!stream.ReadField(SketchTag.ATTR_SKT_FN_ADDITIONAL_FILE_IDS, _additionalFileIds)) {
				_additionalFileIds = null;
			}
			// The image and geometry are loaded as soon as the object has been read.
			LoadImportedUnderlayImageIfNeeded();
			return true;
		}
		/// <summary>
		/// The provider ID is written only when non-null, the grab-cut fields only when an
		/// interface is attached, and the perimeter and file IDs only when non-empty.
		/// </summary>
		public override void Write( OutStream stream ){
			base.Write( stream );
			stream.WriteField(SketchTag.ATTR_SKT_FN_FILLCOLOR, _fillColor, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID,_underlayImgID, false);
			if( _underlayImgProviderID != null ){
				stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_PROVIDER_ID, _underlayImgProviderID, false);
				}
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_SCALE_X, _underlayImgSkuPerPixelX, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_SCALE_Y, _underlayImgSkuPerPixelY, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ROTATION, _underlayImgRotation, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_RENDER_MODE, _underlayGeometryCurrentRenderingMode, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSX, _underlayImgPos.X, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSY,_underlayImgPos.Y, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSZ,_underlayImgPos.Z, false);
			if( ASV2Int != null ){
				IntRectangle grabCutRect = ASV2Int.GrabCutRect;
				// Storing the right and bottom edges lets Read recover width and height by
				// subtraction.
				PointD topLeftPoint = new PointD(grabCutRect.Left, grabCutRect.Top, 0);
				PointD bottomRightPoint = new PointD(grabCutRect.Right, grabCutRect.Bottom, 0);
				stream.WriteField(SketchTag.ATTR_SKT_FN_GRABCUT_RECT_TOPLEFT, topLeftPoint, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_GRABCUT_RECT_BOTTOMRIGHT, bottomRightPoint, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_IMG_ROTATION_AT_GRABCUT,ImageRotationAtGrabCut, false);
				}

			stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_AERIAL, _isAerial, false);
			if(!Polygon.NullOrEmpty(InitialPerimeter)) {
				stream.WriteField(SketchTag.ATTR_SKT_FN_INIT_PERIM, InitialPerimeter, false);
			}
			if(_additionalFileIds != null && _additionalFileIds.Count > 0) {
				stream.WriteField( SketchTag.ATTR_SKT_FN_ADDITIONAL_FILE_IDS, _additionalFileIds, false);
			}
			}
		public bool ShouldFill(){
			return _fillColor != 0;
			}
		public void SetFillColor( int fillColor ){
			_fillColor = fillColor;
			}
		/// <summary>
		/// Turns new control points into a crop rectangle in image pixels. The points are unrotated
		/// by the underlay rotation, intersected with the image bounds and shifted to the image
		/// origin. Returns false when there is no single intersection (true with an empty rectangle
		/// for icons) or when the intersection equals the whole image within 0.001.
		/// </summary>
		public bool GetImageResizeRect( Polygon newCntrlPts, out Rect returnRect, Base srcObj ){ 
			LoadImportedUnderlayImageIfNeeded();
			returnRect = new Rect(0, 0, 0, 0);

			Polygon unrotatedNewCntrlPts = new Polygon(newCntrlPts);
			Transform unrotate = new Transform();
			unrotate.RotateXY(Angle.ToTurnDegrees(-_underlayImgRotation));
			unrotatedNewCntrlPts.Transform(unrotate); //unrotate controlpts

			AnnoRectNew annoRectNew = null;
			if(srcObj.IsA(TypeID.AnnoRectNew)) {
				annoRectNew = ((AnnoRectNew)srcObj);
				}
			if( annoRectNew != null ){
				double width = unrotatedNewCntrlPts.GetSideLength( 0 );
				double height = unrotatedNewCntrlPts.GetSideLength( 1 );
				if( height != _cachedImageWidth ){
					annoRectNew.UnderLayImageSkuPerPixelX = height / (_cachedImageWidth / _underlayImgSkuPerPixelX);
					_cachedImageWidth = height;
					}
				if( width != _cachedImageHeight ){
					annoRectNew.UnderLayImageSkuPerPixelY = width / (_cachedImageHeight / _underlayImgSkuPerPixelY);
					_cachedImageHeight = width;
					}
				}
			// The image bounds run from the underlay position downward, hence the negated height.
			Polygon imageBounds = Polygon.CreateRect( _underlayImgPos, _cachedImageWidth, -_cachedImageHeight );
			Polygons intersection = new Polygons();
			if( !(unrotatedNewCntrlPts.IntersectXY( imageBounds, intersection ) && intersection.Count == 1 )){  
				if(annoRectNew != null && annoRectNew.UnderLayIsIcon) {
					return true;
				}
				return false;
			}
			Polygon areaPoly = intersection[0]; 

			//if underlay and new area same, nothing will change
			if( areaPoly.EqualsXY( imageBounds, 0.001))
				return false;

			areaPoly.Translate( -_underlayImgPos); //Area that image now occupies
			returnRect = new Rect( areaPoly, true );
			// Converts sketch units to pixels; for example, 6 units at a scale of 0.5 gives 12
			// pixels.
			returnRect = returnRect.ScaleXY( 1 / _underlayImgSkuPerPixelX, 1 / _underlayImgSkuPerPixelY ); // in pixels
			return true;
			}
		/// <summary>
		/// Pixel Y grows downward and world Y upward, so Y is negated. The result is scaled,
		/// rotated by the negated underlay rotation and added to the top-left point. For example,
		/// scale 0.5, no rotation, top-left (10,20) and pixel (4,6) give (12,17).
		/// </summary>
		public PointD ImagePtToWorldPt( int x, int y ){
			PointD tlPt = GetControlPoint( 0 );
			return ImagePtToWorldPt( x, y, tlPt );
			}
		public PointD ImagePtToWorldPt( int x, int y, PointD tlPt ){
			return ImagePtToWorldPt( x, y, tlPt,true );
			}
		public PointD ImagePtToWorldPt( int x, int y, PointD tlPt ,bool doRotation){
			Transform rotateTransform = new Transform();
			if( doRotation && !(_underlayImgRotation.EQ0() )){
				rotateTransform.RotateXY( Angle.ToTurnDegrees(-_underlayImgRotation));
				}
			PointD unRotatedPt = new PointD( _underlayImgSkuPerPixelX * x, _underlayImgSkuPerPixelY * -y, 0 );
			PointD upperLeftPt = tlPt + rotateTransform.Matrix.Transform( unRotatedPt );
			return upperLeftPt;
			}
		/// <summary>
		/// Both endpoints are converted with control point 0 as the top-left corner.
		/// </summary>
		public LineSeg ImagePtToWorldPt( IASV2LineSegment asv2Line ) {
			PointD start = ImagePtToWorldPt(asv2Line.Start);
			PointD end = ImagePtToWorldPt(asv2Line.End);
			return new LineSeg(start, end);
		}
		public LineSeg ImagePtToWorldPt( IASV2LineSegment asv2Line, PointD tlPt ) {
			PointD start = ImagePtToWorldPt(asv2Line.Start.X, asv2Line.Start.Y, tlPt);
			PointD end = ImagePtToWorldPt(asv2Line.End.X, asv2Line.End.Y, tlPt );
			return new LineSeg(start, end);
		}
		public PointD ImagePtToWorldPt( IntPoint intPt ){
			return ImagePtToWorldPt( intPt.X, intPt.Y );
			}
		public void WorldPtToImagePt( PointD worldPt, out int x, out int y ){
			PointD tlPt = GetControlPoint( 0 );
			WorldPtToImagePt( worldPt, out x, out y, tlPt );
			}
		public void WorldPtToImagePt( PointD worldPt, out int x, out int y, PointD tlPt ){
			WorldPtToImagePt( worldPt, out x, out y, tlPt, true );
		}
		/// <summary>
		/// The inverse of ImagePtToWorldPt: subtract the top-left point, rotate by the positive
		/// underlay rotation, divide by the scales and negate Y, with truncation toward zero. For
		/// example, (12,17) with top-left (10,20) and scale 0.5 gives (4,6).
		/// </summary>
		public void WorldPtToImagePt(PointD worldPt, out int x, out int y, PointD tlPt, bool doRotation) {
			PointD unRotatedPt;
			if(doRotation && !(_underlayImgRotation.EQ0())) {
				Transform rotateTransform = new Transform();
				rotateTransform.RotateXY(Angle.ToTurnDegrees(_underlayImgRotation));
				unRotatedPt = rotateTransform.Matrix.Transform(worldPt - tlPt);
			}
			else {
				unRotatedPt = worldPt - tlPt;
			}
			// Zero scales give pixel 0,0 instead of a division result.
			if(_underlayImgSkuPerPixelX != 0 && _underlayImgSkuPerPixelY != 0) {
				x = (int)(unRotatedPt.X / _underlayImgSkuPerPixelX);
				y = -(int)(unRotatedPt.Y / _underlayImgSkuPerPixelY);
			}
			else {
				x = 0; y = 0;
			}
		}

		/// <summary>
		/// Rotates about the centre of the control points by translating, rotating and translating
		/// back. Passing through Transform also updates the underlay rotation. A zero angle is
		/// skipped.
		/// </summary>
		public void Rotate( Angle.Turn annoRectAdjRotateAngle ){
			if( !annoRectAdjRotateAngle.Degrees.EQ0() ){
				Transform temp = new Transform();
				PointD centerPoint = CenterPointWorld;
				temp.Translate( -( centerPoint ));
				temp.RotateXY( annoRectAdjRotateAngle );
				temp.Translate( centerPoint );
				Transform( temp );
				}
			}
		/// <summary>
		/// True only for a pixel inside the interface's source image; for example, with a width of
		/// 800, x = 799 passes and x = 800 fails.
		/// </summary>
		public bool WithinBounds( int x, int y ){
			if( ASV2Int == null ){
				return false;
				}
			else if( ASV2Int.SourceWidth <= 0 ){
				return false;
				}
			return x >= 0 && x < ASV2Int.SourceWidth && 
				y >= 0 && y < ASV2Int.SourceHeight;
			}
		/// <summary>
		/// Detaches the interface and resets the grab-cut state that Write would otherwise take
		/// from it.
		/// </summary>
		public void WipeOutInterface(){
			ASV2Int = null;
			GrabCutRotationAngle = 0;
			ImageRotationAtGrabCut = 0;
			GrabCutRect = new IntRectangle();
			}
		/// <summary>
		/// Only each segment's start point is kept.
		/// </summary>
		public void SetInitialPerimeterFromLineSegs(List<LineSeg> perimeter) {
			GeomD perim = new GeomD(perimeter.Count);
			foreach(LineSeg seg in perimeter) {
				PointD p0 = seg.P0;
				perim.AddPoint(p0);
			}
			InitialPerimeter = perim;
		}
		/// <summary>
		/// Null when no perimeter is stored.
		/// </summary>
		public List<LineSeg> GetInitialPerimeterAsLineSegs() {
			if(Polygon.NullOrEmpty(InitialPerimeter)) {
				return null;
			}
			return InitialPerimeter.GetSides();
		}

		/// <summary>
		/// Loads on demand. Render set 0 is outlined in red and sets 1 and 2 are filled in green
		/// and blue, before the base display runs.
		/// </summary>
		public override void CameraDisplay(DisplayParams dp) {
			LoadImportedUnderlayImageIfNeeded();

			if(Geometry3D != null && !_renderList.IsEmpty()) {
				dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
				_renderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, RenderFillType.RFT_OUTLINE);
				dp.engine.SetFillColor(SysCore.STDCOLOR_GREEN);
				_renderList.Render(1, dp.engine, dp.view.DisplayFlagsValue, RenderFillType.RFT_FILL);
				dp.engine.SetFillColor(SysCore.STDCOLOR_BLUE);
				_renderList.Render(2, dp.engine, dp.view.DisplayFlagsValue, RenderFillType.RFT_FILL);
			}

			base.CameraDisplay(dp);
		}
		/// <summary>
		/// Without a 3D geometry the base handles picking. A hit stores the picked point in
		/// SelectionPoint, and a miss leaves it at a new default point.
		/// </summary>
		public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t) {
			LoadImportedUnderlayImageIfNeeded();
			if(Geometry3D == null) {
				return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
			}
			intersectPt = PointD.Origin;
			t = 0;
			if(dp != null) { // NULL dp should always force a select
				if(!CanSelect(dp)) {
					return 0;
				}
			}
			_selectionPoint = new PointD();
			if(GetClosestPointGeometry3DCloudPointForRay(dp, nearPt, farPt, out intersectPt)) {
				_selectionPoint = intersectPt;
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// The mesh partition is tried first, then the point-cloud partition. A result equal to
		/// PointD.Origin is treated as no hit.
		/// </summary>
		private bool GetClosestPointGeometry3DCloudPointForRay(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt) {
			intersectPt = PointD.Origin;
			if(_cachedMeshSP != null) {
				intersectPt = _cachedMeshSP.GetClosestPointForRay(dp.engine, nearPt, farPt, GetGeometry3DAffineTransformation(), true, 5);
				collisionInfo = _cachedMeshSP.collisionInfo;
				return intersectPt != PointD.Origin;
			}
			if(Geometry3D == null || _cachedSP == null || _cachedGeometry == null) {
				return false;
			}
			if(_cachedGeometry != null) {
				intersectPt = _cachedSP.GetClosestPointForRay( dp.engine, _cachedView.Points.GetPoints_ReadOnly(), nearPt, farPt, GetGeometry3DAffineTransformation(), 5, 5000);
			}
			return intersectPt != PointD.Origin;
		}
		/// <summary>
		/// Returns data only for a loaded point cloud with a view; otherwise both outputs are null
		/// and the result is false.
		/// </summary>
		public bool GetPointCloudData(out IList<PointD> points, out List<int> colors) {
			if(Geometry3D is PointCloud && _cachedView != null) {
				points = _cachedView.Points.GetPoints_ReadOnly();
				colors = _cachedView.PointColors;
				return true;
			}
			points = null;
			colors = null;
			return false;
		}
		/// <summary>
		/// A static cache shared by every instance, so geometry loaded by one annotation is reused
		/// by the others.
		/// </summary>
		static AnnoRectNewExternalGeometyCache globalExternalGeometryCache = new AnnoRectNewExternalGeometyCache();
		/// <summary>
		/// Removes the geometry from the shared cache, then asks the level's host to remove the
		/// image by its ID.
		/// </summary>
		public void RemoveImportedUnderlayImage() {
			if(_cachedGeometry != null) {
				globalExternalGeometryCache.RemoveFromCache(_cachedGeometry);
				}
			GetLevel().Host.RemoveImportedUnderlayImage((long)UnderLayImageID);
			}
		}
	}
