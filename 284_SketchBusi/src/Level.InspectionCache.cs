/*
 * Builds and uses geo-referenced photo data for a level, along with some unrelated child and JSON
 * helpers. PopulateGeoSketchMap drives the setup: it makes one camera transform per host image,
 * drops transforms whose image the host cannot find, projects roof faces and exterior surfaces
 * into every image, and then picks images to texture roof faces. The projected map lives only
 * during that setup and is nulled at the end. Inspection drawing works through the underlay
 * annotation rectangle, whose 2D transform links annotation coordinates with normalized pixel
 * coordinates. Per-object line caches are stored under the current image texture id and then the
 * object id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System.Text;
using System.IO;
using Sketch.Data.Res;

namespace Sketch.Busi {
    public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon {

        /// <summary>
        /// Sets RenderContourLines to false on each RoofWireFrame that ChildrenOfType finds under
        /// each RoofWireFrameGroup that ChildrenOfType finds on this level.
        /// </summary>
        public void TurnOffRenderFlagForRoofWireFrameContourLines() {
            var groups = ChildrenOfType<RoofWireFrameGroup>();
            foreach (var group in groups) {
                var wfs = group.ChildrenOfType<RoofWireFrame>();
                foreach (var wf in wfs) {
                    wf.RenderContourLines = false;
                }
            }
        }
        /// <summary>
        /// Returns early as soon as any WaterMitigationZone child is predefined. Otherwise it adds
        /// a single zone flagged predefined and IsNone, named with RS.NONE. A second call finds
        /// that zone, so the zone is never added twice.
        /// </summary>
        public void CreatePredefinedWaterMitigationZonesIfNeeded() {
            foreach (var wmz in ChildrenOfType<WaterMitigationZone>()) {
                if (wmz.IsPredefined) {
                    return;
                }
            }
            var none = AddChildObject<WaterMitigationZone>();
            none.IsPredefined = true;
            none.IsNone = true;
            none.ZoneName = RS.NONE;
        }
        /// <summary>
        /// Writes the JSON by hand: the level attributes, a comma, then a "SKETCHROOM" array
        /// holding the JSON of each room that is not a sub-group. The output is well formed only if
        /// GetJSONAttributes ends on a complete property.
        /// </summary>
        public string GetAllVarsJSON() {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            sb.Append(GetJSONAttributes() + ",");
            sb.AppendLine("\"SKETCHROOM\": [" );
            var rooms = GetRooms(true).ToList();
            int nActualRooms = 0;
            foreach (var room in rooms) {
                if (room.IsSubGroup() == false) {
                    // The separator is written before every counted room except the first, so
                    // skipped sub-groups leave no stray commas. For example, rooms [A, sub, B]
                    // give "A", a comma and a newline, then "B".
                    if (nActualRooms > 0) {
                        sb.AppendLine(",");
                    }
                    sb.Append(room.GetAllVarsJSON());
                    ++nActualRooms;
                }
            }
            sb.AppendLine("]"); //end rooms
            sb.AppendLine("}"); //end sketch
            return sb.ToString();
        }

        /// <summary>
        /// Null until PopulateGeoSketchMap runs on an exterior level.
        /// </summary>
        public GeoSketchMap GeoSketchMapData => _geoSketchMap;

        /// <summary>
        /// Returns null in three cases: no geo map has been built, no current image texture id
        /// exists, or the map has no transform for that id. Callers treat null as "cannot project".
        /// </summary>
        public GeoSketchTransform GetImageTransformByCurrentGlobalImageId() {
            if (_geoSketchMap is null) {
                return null;
            }
            string imgTexId = ImgInspGetCurrImgTextureId();
            if (string.IsNullOrEmpty(imgTexId)){
                return null;
            }
            if (_geoSketchMap.TryGetTransform(imgTexId, out GeoSketchTransform transform)){
                return transform;
            }
            return null;
        }
        public IEnumerable<Base> GetImageInspectionMarkerIds()
        {
            // Only these five type ids are scanned, and IsImageInspectionType picks the markers
            // among them. The iterator is lazy, so HasImageInspectionMarks stops at the first
            // marker it finds.
            var typeIDs = new TypeIDs(new[]{TypeID.RefPoint, TypeID.Sector,TypeID.DamagedAreaShape,TypeID.Shape,TypeID.MaterialShape});
            foreach (var primex in AllRecursiveOfTypes<Base>(typeIDs, true) ){
                if (primex.IsImageInspectionType()){
                    yield return primex;
                }
            }
        }
        /// <summary>
        /// The anno-rect transform maps normalized pixel coordinates to annotation coordinates, so
        /// its inverse sends the inspection point back to pixel space. The camera transform then
        /// meets that pixel's ray with planeEq, which gives the model point and the ray parameter
        /// t. The method returns false if the camera transform is missing, the anno-rect transform
        /// is missing, or the anno-rect transform cannot be inverted.
        /// </summary>
        public bool TryTransformInspectionToModelPoint(PointD inspection, PlaneEq planeEq, out PointD model, out double t)
        {
            // The outs are set first, so every early false return leaves model at the origin and t
            // at 0.
            model = Sketch.Sys.PointD.Origin;
            t = 0;
            var transform = GetImageTransformByCurrentGlobalImageId();
            if (transform is null)
                return false;
            var annoRectTransform = GetInspectionAnnoRectTransform();
            if (annoRectTransform is null)
                return false;
            if (!annoRectTransform.Inverse(out var inverseAnnoRectToPixelNormTransform))
                return false;
            var pixelNorm = inverseAnnoRectToPixelNormTransform.Transform(inspection);
            return transform.TransformPixelNormToSketchGivenPlane(pixelNorm, planeEq, out model, out t);
        }

        public bool HasImageInspectionMarks()
        {
            return GetImageInspectionMarkerIds().Any();
        }
        /// <summary>
        /// An underlay rectangle with no image counts as no rectangle. That also makes
        /// GetInspectionAnnoRectTransform return null.
        /// </summary>
        public AnnoRectNew GetImageInspectionAnnotRect(){
            var imgInspectionUnderlayImage = GetImgInspectionUnderlayImage();
            if (imgInspectionUnderlayImage != null && imgInspectionUnderlayImage.HasUnderLayImage)
                return imgInspectionUnderlayImage;
            return null;
        }
        /// <summary>
        /// Gets underlay images for Image Inspection, and caches the first one
        /// </summary>
        /// <returns></returns>
        public List<AnnoRectImageInspection> GetImgInspectionUnderlayImages(){
            // Copies the children into a new list, so callers such as
            // RemoveAllImgInspectionUnderlayImages can delete children while they loop. Each call
            // also resets the cached AnnoRect to the first underlay, or to null when there is
            // none.
            var children = new List<AnnoRectImageInspection>(ChildrenOfType<AnnoRectImageInspection>());
            if (children.Count == 0){
                _imgInspCurrData.AnnoRect = null;
            } else {
                _imgInspCurrData.AnnoRect = children[0];
            }
            return children;
        }
        public void RemoveAllImgInspectionUnderlayImages(){
            var children = GetImgInspectionUnderlayImages();
            foreach (var child in children){
                this.DeleteChild(child);
            }
            // The call above cached the first child before the deletions, so without this line
            // AnnoRect would still point at a deleted child.
            _imgInspCurrData.AnnoRect = null;
        }
        /// <summary>
        /// The cache has two levels: current image texture id, then object id, then a render list.
        /// Null can mean no current image, nothing cached for that image, or nothing cached for
        /// this id.
        /// </summary>
        public List<IRenderImageInspectionCache> GetInspectionDrawCache(SktID id){
            string imgTextureId = this.ImgInspGetCurrImgTextureId();
            if (imgTextureId == null){
                return null;
            }
            if (!this.InspectionDrawingCache.RenderCache.TryGetValue(imgTextureId, out var dictSktIdToList)){
                return null;
            }
            if (!dictSktIdToList.TryGetValue(id, out var theCache)){
                return null;
            }
            return theCache;
        }
        /// <summary>
        /// Does nothing when there is no current image texture id. Otherwise it makes the inner
        /// dictionary on demand and replaces any earlier list for id. The list is stored as given,
        /// so a caller can register an empty list and fill it afterwards.
        /// </summary>
        public void SetInspectionDrawCache(SktID id, List<IRenderImageInspectionCache> inputCache){
            string imgTextureId = this.ImgInspGetCurrImgTextureId();
            if (imgTextureId == null){
                return;
            }
            if (!this.InspectionDrawingCache.RenderCache.TryGetValue(imgTextureId, out var dictSktIdToList)){
                dictSktIdToList = new Dictionary<SktID, List<IRenderImageInspectionCache>>();
                this.InspectionDrawingCache.RenderCache[imgTextureId] = dictSktIdToList;
            }
            dictSktIdToList[id] = inputCache;
        }
        public void ClearInspectionDrawCache(){
            // Drops the cached lists of every image at once, not just the current one.
            this.InspectionDrawingCache.RenderCache.Clear();
        }
        /// <summary>
        /// Collects occluders: the polygon of every roof wire face and a merged copy of every
        /// exterior surface. Anything whose ID equals ignoreId is skipped, so an object's own
        /// outline does not block its lines.
        /// </summary>
        public Polygons GetAllOtherInspectionDrawCachePolys(SktID ignoreId){
            var polys = new Polygons();
            foreach (var face in GetAllRoofWireFaces()){
                if (face.ID != ignoreId){
                    var poly = face.GetPolygon();
                    polys.Add(poly);
                }
            }
            foreach (var face in GetExteriorSurfaces()){
                if (face.ID != ignoreId){
                    var poly = face.GetMergedPolyCopy();
                    polys.Add(poly);
                }
            }
            return polys;
        }
        /// <summary>
        /// Highlighted objects get light blue over blue; otherwise objects marked for replacement
        /// get yellow over orange; all others get white over black. Highlight wins over replace
        /// marking. Widths are always 2 for color1 and 1 for color2.
        /// </summary>
        public static void SetImageInspectionCacheDrawSettings(DisplayParams dp, ICanMarkReplace obj, out int color1, out double color1Width,out int color2, out double color2Width ){
            bool isHighlight;
            if (!obj.MarkedReplace)
            {
                isHighlight = dp.view.IsObjHighlighted(obj.ID);
            } else
                isHighlight = true;
            color1Width = 2;
            color2Width = 1;
            if (dp.view.IsObjHighlighted(obj.ID)){
                color1 = SysCore.STDCOLOR_LIGHTBLUE;
                color2 = SysCore.STDCOLOR_BLUE;
                return;
            }
            if (obj.MarkedReplace)
            {
                color1 = SysCore.STDCOLOR_YELLOW;
                color2 = SysCore.STDCOLOR_ORANGE;
                return;
            }
            color1 = SysCore.STDCOLOR_WHITE;
            color2 = SysCore.STDCOLOR_BLACK;
        }


        /// <summary>
        /// The fresh list is registered before any check, so when projection is impossible the
        /// object keeps an empty cache rather than an old one. Each segment whose ends pass the
        /// checked projection is split against the other faces and surfaces, projected the same
        /// way. Each resulting piece is added as a line.
        /// </summary>
        public static List<IRenderImageInspectionCache> BuildImageInspectionCacheAsLines(SktID objId, SktID skipId, Level level, LineSegs myGeometry, int color1, double color1Width, int color2, double color2Width, bool useSingleLine = false){
            var drawCache = new List<IRenderImageInspectionCache>();
            level.SetInspectionDrawCache(objId, drawCache);
            var transform = level.GetImageTransformByCurrentGlobalImageId();
            if (transform is null){
                return drawCache;
            }
            var annoRectTransform = level.GetInspectionAnnoRectTransform();
            if (annoRectTransform is null){
                return drawCache;
            }
            // skipId is usually the object's own id, which keeps its surface out of the occluders.
            var polys = level.GetAllOtherInspectionDrawCachePolys(skipId);
            var cameraRay = transform.GetCameraForwardRay();
            foreach (var lineseg in myGeometry){
                var p0 = lineseg.P0;
                var p1 = lineseg.P1;
                // A segment whose ends fail the checked projection is dropped whole, not clipped.
                if (!RoofWireFrame2.GetTransformedPointsWithVerify(p0, p1, transform, annoRectTransform, cameraRay, out var tp0, out var tp1))
                    continue;
                //Transform Polys
                var transformedPolysAcrAnnoRectTransform = new Polygons();
                // The occluders are projected again for every segment. A polygon that fails the
                // checked projection is left out, so it hides nothing.
                foreach (var poly in polys){
                    var transformed = RoofWireFrame2.GetTransformedPolygonWithVerify(poly, transform, annoRectTransform, cameraRay);
                    if (transformed is null)
                        continue;
                    transformedPolysAcrAnnoRectTransform.Add(transformed);
                }
                //Do Intersection
                var tlines = LineSeg.IntersectAndSubsXYWithZcheck(tp1-tp0, tp0, transformedPolysAcrAnnoRectTransform);
                foreach (var ls in tlines){
                    // A single line uses only color1 and its width. Otherwise color1 is paired
                    // with color2 for a two-tone stroke.
                    if (useSingleLine){
                        drawCache.Add(RenderCacheFactory.Line(ls.P0, ls.P1, color1, color1Width));
                    } else{
                        drawCache.Add(RenderCacheFactory.Line(ls.P0, ls.P1, color1, color1Width, color2, color2Width));
                    }
                }
            }
            return drawCache;
        }


        /// <summary>
        /// Non-null only while PopulateGeoSketchMap runs, because that method sets the field back
        /// to null at its end.
        /// </summary>
        public ImageGeometryProjection ImageInspectionBigMap => _projectedImageBigMap;
        /// <summary>
        /// For each image transform, maps each roof face and exterior surface ID to its polygons in
        /// normalized pixel coordinates. IDs whose polygons all fail projection are left out of an
        /// image. Images with no projected IDs are left out altogether. Dictionary.Add throws if a
        /// face and a surface share an ID.
        /// </summary>
        void PopulateProjectionBigMap() {

            var faces = GetAllRoofWireFaces();
            var exteriors = GetAllExteriorSurfaces();


            //Gather Polys
            var dictIDToRectangle = new Dictionary<SktID, List<Polygon>>();
            foreach (var face in faces) {
                var wp = face.Polygon3D();
                var id = face.ID;
                dictIDToRectangle.Add(id, new List<Polygon>() { wp }) ;
            }
            foreach (var face in exteriors) {
                var wp = face.GetMergedPolyCopy();
                var id = face.ID;
                dictIDToRectangle.Add(id, new List<Polygon>() { wp });
            }
            var mm = new ImageGeometryProjection();
            foreach (var item in this._geoSketchMap.EnumerateAllTransforms()){
                var dictResult = new Dictionary<SktID, List<Polygon>>();
                foreach (var kvp in dictIDToRectangle){
                    var resultRectList = Transform(item.Value, kvp.Value);
                    if (resultRectList != null)
                        dictResult.Add(kvp.Key, resultRectList);
                }
                if (dictResult.Count > 0)
                    mm.Map.Add(item.Key, dictResult);
            }

            _projectedImageBigMap = mm;
        }
        /// <summary>
        /// All or nothing for each polygon: if any vertex fails the behind check, the whole polygon
        /// is dropped. The method returns null instead of an empty list, which lets the caller skip
        /// the ID. For example, a single triangle with one vertex behind the camera gives null.
        /// </summary>
        static List<Polygon> Transform(GeoSketchTransform transform, List<Polygon> polys)
        {
            var list = new List<Polygon>();
            foreach (var item in polys){
                var result = new Polygon();
                foreach (var item2 in item){
                    if (!transform.TransformSketchToPixelNormWithBehindCheck(item2, out PointD resultPt)){
                        result = null;
                        break;
                    }
                    result.AddPoint(resultPt);
                }
                if (result != null)
                    list.Add(result);
            }
            return list.Count > 0 ? list : null;
        }

        /// <summary>
        /// Only exterior levels get geo data. The steps run in order: build transforms from the
        /// host metadata using the document's geo location, compass rotation, UTM zone and the
        /// floor elevation; remove transforms with no loaded image; build the projection map;
        /// texture the roof faces; then drop the projection map.
        /// </summary>
        public void PopulateGeoSketchMap() {
            if (!_isExteriorLevel)
                return;

            var doc = this.Document;
            var geoLocation = doc.GeoLocation;
            var compassRotation = doc.CompassRotation;
            var floorElev = FloorElev;
            var utmZone = doc.UTMzone;

            // The map is replaced whole on each call; old transforms are not merged in.
            _geoSketchMap = new GeoSketchMap();
            var imageMetasMap = GetImageMetasMap();
            foreach (var item in imageMetasMap) {
                var imageName = item.Key;
                var imageMetaData = item.Value;
                _geoSketchMap.Add(imageName, imageMetaData, geoLocation, compassRotation, floorElev, utmZone );
            }
            // HasImage is the filter, so only transforms whose image the host can resolve reach
            // projection and texturing.
            _geoSketchMap.FilterOutIfNoImage(this.HasImage);
            PopulateProjectionBigMap();
            PopulateCustomTextures();
            // After this line ImageInspectionBigMap is null again, so the occlusion test in ground
            // texturing only runs during the steps above.
            _projectedImageBigMap = null;
        }

        Dictionary<string, string> GetImageMetasMap() {
            return Host.GetImageMetaDataMap();
        }

        public bool HasImageMetaData() {
            return Host.HasImageMetaData();
        }

        /// <summary>
        /// Returns the lines of a fixed local file, or an empty array when reading throws for any
        /// reason.
        /// </summary>
        string[] GetImageMetas() {
            var path = @"c:\imagemeta.txt";
            try {
                return System.IO.File.ReadAllLines(path);
            } catch {
            }
            return new string[0];
        }

        /// <summary>
        /// Adds one Camera RefPoint at the start of each transform's forward ray. The label uses
        /// the last six characters of the image key, so "IMG_000123" gives "Camera 000123".
        /// Substring throws for keys shorter than six characters.
        /// </summary>
        void PopulateCameraPoints() {
            if (_geoSketchMap is null)
                return;
            int count = 0;
            foreach (var item in _geoSketchMap.EnumerateAllTransforms()){
                ++count;
                var nPoint = item.Value.GetCameraForwardRay().P0;
                var refPt = this.AddChildObject<RefPoint>();
                refPt.ImageType = RefPoint.RefPtImageType.Camera;
                refPt.Position = nPoint; //must do before label
                refPt.GetLabel().Position = nPoint;
                var name = "Camera " + item.Key.Substring(item.Key.Length - 6);
                refPt.Rename(name);
            }
        }
        void PopulateTexturedFloatingCameraRects(){
            // Runs only when DrawTexturedFloatingCameraRects is set and a geo map exists. It
            // rebuilds the list from scratch and keeps only images that produce a quad.
            if (!DrawTexturedFloatingCameraRects)
                return;
            var transformMap = _geoSketchMap;
            if (transformMap is null)
                return;
            _texturedFloatingCameraRects = new List<Tuple<TessInfo, GeomD, string>>();
            foreach (var item in transformMap.EnumerateAllTransforms()){
                var resultTri = this.GetRenderInfoForTexturedFloatingCameraRect(item);
                if (resultTri != null)
                    _texturedFloatingCameraRects.Add(resultTri);
            }
        }
        Tuple<TessInfo, GeomD, string> GetRenderInfoForTexturedFloatingCameraRect(KeyValuePair<string, GeoSketchTransform> pair){
            // Builds a photo quad floating in front of the camera. A plane is placed 3048 units
            // along the forward vector and faces back toward the camera. The image corners (0,0),
            // (1,0), (1,1) and (0,1) are cast onto that plane. Images are skipped if their camera
            // status is not good or the host has no image for them.
            if (!pair.Value.IsCameraStatusGood())
                return null;
            if (!HasImage(pair.Key))
                return null;
            var cameraForwardRay = pair.Value.GetCameraForwardRay();
            var cameraForwardVector = cameraForwardRay.GetVector();
            var  reverseCameraForwardVector = -cameraForwardVector;
            var farPlanePointModel = cameraForwardRay.P0 + cameraForwardVector * 3048;
            var farPlaneModel = new PlaneEq(farPlanePointModel, reverseCameraForwardVector);
            var pixel0 = PointD.Origin;
            var pixel1 = new PointD(1, 0, 0);
            var pixel2 = new PointD(1, 1, 0);
            var pixel3 = new PointD(0, 1, 0);
            PointD m0 = default;
            pair.Value.TransformPixelNormToSketchGivenPlaneWithBehindCheck(pixel0, farPlaneModel, out m0);
            PointD m1 = default;
            pair.Value.TransformPixelNormToSketchGivenPlaneWithBehindCheck(pixel1, farPlaneModel, out m1);
            PointD m2 = default;
            pair.Value.TransformPixelNormToSketchGivenPlaneWithBehindCheck(pixel2, farPlaneModel, out m2);
            PointD m3 = default;
            pair.Value.TransformPixelNormToSketchGivenPlaneWithBehindCheck(pixel3, farPlaneModel, out m3);
            var gm = new GeomD();
            var ti = new TessInfo();
            // Two triangles, corners 0-1-2 and 0-2-3, carry model positions in the TessInfo. The
            // GeomD carries the same corners in image coordinates, so vertex i of one matches
            // texture coordinate i of the other.
            ti.AddPoint(m0);
            ti.AddPoint(m1);
            ti.AddPoint(m2);
            ti.AddPoint(m0);
            ti.AddPoint(m2);
            ti.AddPoint(m3);
            gm.AddPoint(pixel0); gm.AddPoint(pixel1); gm.AddPoint(pixel2);
            gm.AddPoint(pixel0); gm.AddPoint(pixel2); gm.AddPoint(pixel3);
            // Six normals and six edge flags, one per triangle vertex. The normals face back
            // toward the camera, and the edge flags are all false.
            ti.AddNormal(reverseCameraForwardVector);ti.AddNormal(reverseCameraForwardVector);ti.AddNormal(reverseCameraForwardVector);
            ti.AddNormal(reverseCameraForwardVector);ti.AddNormal(reverseCameraForwardVector);ti.AddNormal(reverseCameraForwardVector);
            ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);
            var tup = new Tuple<TessInfo, GeomD, string>(ti, gm, pair.Key);
            return tup;
        }

        void PopulateCustomTexturesForWalls() {
            var walls = GetAllExteriorSurfaces();
            foreach (var wall in walls) {
                wall.PopulateCustomTexturesForWalls(_geoSketchMap);
            }
        }

        /// <summary>
        /// Tiles a square ground area centred on the bounding cube, at its low Z. The radius is
        /// GroundSizeRadiusMultiplierForTextureing times the XY diagonal. Example: a diagonal of
        /// 10, a multiplier of 2 and a block size of 8 give a radius of 20, a diameter of 40 and
        /// ceil(40/8)=5 blocks per side, which makes 25 squares.
        /// </summary>
        Polygons GetPolygonsForImageInspectionTexturedGround(in BoundingCube bc)
        {
            var centerPoint = bc.CenterPoint;
            var diagonalLengthXY = bc.DiagonalLengthXY;
            var radiusXY = GroundSizeRadiusMultiplierForTextureing * diagonalLengthXY;
            var floorElev = bc.Lo.Z;
            var diameter = radiusXY * 2;
            var xMin = centerPoint.X - radiusXY;
            var yMin = centerPoint.Y - radiusXY;
            // Rounding up lets the grid run past the high edge. For example, a diameter of 44
            // gives 6 blocks, which cover 48.
            var blockNumEachside = (int) Math.Ceiling(diameter / BlocksizeForGroundTextures);
            var polys = new Polygons();
            for (int i = 0; i < blockNumEachside; i++)            {
                for (int j = 0; j < blockNumEachside; j++)                {
                    var p0 = new PointD(xMin + i * BlocksizeForGroundTextures, yMin + j * BlocksizeForGroundTextures, floorElev);
                    var p1 = new PointD(xMin + (i+1) * BlocksizeForGroundTextures, yMin + j * BlocksizeForGroundTextures, floorElev);
                    var p2 = new PointD(xMin + (i+1) * BlocksizeForGroundTextures, yMin + (j+1) * BlocksizeForGroundTextures, floorElev);
                    var p3 = new PointD(xMin + i * BlocksizeForGroundTextures, yMin + (j+1) * BlocksizeForGroundTextures, floorElev);
                    var square = new Polygon(p0, p1, p2, p3);
                    polys.Add(square);
                }
            }
            return polys;
        }

        private Tuple<TessInfo, GeomD, string> GetRenderInfoForGroundRect(Polygon rect)
        {
            // The candidates are tried in the order the ranking returns. The first image that
            // yields a quad wins, and null means no candidate projected inside its image.
            var imagesForGroundTexture = GetCustomImageNameForTexturingGround(rect);
            for (var imagesForGroundTextureIndex = 0; imagesForGroundTextureIndex < imagesForGroundTexture.Count; imagesForGroundTextureIndex++)
            {
                var imageName = imagesForGroundTexture[imagesForGroundTextureIndex];
                var tup = PopulateCustomTextureGround(imageName, _geoSketchMap, rect);
                if (tup != null)
                {
                    return tup;
                }
            }
            return null;

        }

        ///<summary>
        /// Gets a list of image names for texturing a ground rectangle
        /// </summary>
        public List<string> GetCustomImageNameForTexturingGround(Polygon rect)
        {
            // Ranks images for one ground rectangle. An image is used only if its camera status is
            // good, the host has its image, it faces the ground closely enough, every vertex is in
            // front of the camera, enough of the area is unoccluded and the projection stays near
            // the image centre.
            var result = new List<string>();
            var geoSketchMapData = GetLevel().GeoSketchMapData;
            if (geoSketchMapData is null)
                return result;
            var surfaceNormal = rect.GetSurfaceNormal();
            // The normal is flipped to point downward, so a camera looking down gives a positive
            // dot product with it.
            if (surfaceNormal.Z > 0)
                surfaceNormal = - surfaceNormal;
            var cp = new Polygons();
            cp.Add(rect);
            var polys = cp;
            var tupList = new List<Tuple<double,string>>();
            foreach (var item in geoSketchMapData.EnumerateAllTransforms()){
                if (!item.Value.IsCameraStatusGood() || !this.HasImage(item.Key))
                    continue;
                var cameraForwardRay = item.Value.GetCameraForwardRay();
                var resultCameraForwardVector = cameraForwardRay.GetVector();
                var dot = resultCameraForwardVector.DotProduct(surfaceNormal);
                // Cameras whose forward vector makes too small a dot product with the downward
                // normal are skipped. This includes cameras looking away from the ground.
                if (dot < DotThreshholdForImageRectangleGroundTextureing)
                    continue;
                var transformedPolys = new Polygons();
                foreach (var poly in polys){
                    var success = true;
                    var polyResult = new Polygon();
                    foreach (var pt in poly){
                        var transformedVector = pt - cameraForwardRay.P0;
                        var vdot = resultCameraForwardVector.DotProduct(transformedVector);
                        // A vertex at or behind the camera plane (non-positive projection on the
                        // forward vector) rejects the whole polygon.
                        if (vdot <= 0)
                        {
                            success = false;
                            break;
                        }
                        var transformed = item.Value.TransformSketchToPixelNorm(pt);
                        polyResult.AddPoint(transformed);
                    }
                    if (success)
                        transformedPolys.Add(polyResult);
                }
                if (transformedPolys.Count<1)
                    continue;
                // Defaults to 1 when the occlusion test is off or no projection map exists.
                // Otherwise it is the non-occluded fraction of the projected area. For example,
                // 0.6 visible out of a total of 1.0 gives 0.6, which is skipped if it is below
                // OcclusionRatioThreshhold.
                double occlusionScore = 1;
                if (DoOcclusionTest && _projectedImageBigMap != null){
                    double sumOfAll = 0;
                    foreach (var poly in transformedPolys){
                        sumOfAll += poly.AreaXY();
                    }
                    occlusionScore =   this._projectedImageBigMap.NonOccludedArea(transformedPolys, item.Key ) / sumOfAll;
                    if (occlusionScore < OcclusionRatioThreshhold)
                        continue;
                }
                // Measures the largest Chebyshev distance of any projected vertex from the image
                // centre (0.5, 0.5). A value above 1 rejects the image, so vertices may lie
                // anywhere in [-0.5, 1.5] on each axis.
                double maxAllDist = 0;
                foreach (var tpoly in transformedPolys){
                    foreach (var s in tpoly){
                        var xdist = Math.Abs(s.X-0.5);
                        var ydist = Math.Abs(s.Y-0.5);
                        var max = Math.Max(xdist,ydist);
                        maxAllDist = Math.Max(maxAllDist, max);
                    }
                }
                if (maxAllDist >1)
                    continue;
                // The score favours visible, facing and central projections. For example,
                // occlusion 1, dot 0.9 and maxAllDist 0.4 give 0.9 + 2.5 = 3.4.
                var t =  occlusionScore * occlusionScore * dot +  (1/maxAllDist);
                tupList.Add(new Tuple<double, string>(t, item.Key));
            }
            // The order comes from RoofWireFace.CompareTuples, and only the image names are
            // returned.
            tupList.Sort(RoofWireFace.CompareTuples);
            foreach (var item in tupList){
                result.Add(item.Item2);
            }
            return result;
        }
        Tuple<TessInfo, GeomD, string> PopulateCustomTextureGround(string imageName, GeoSketchMap map, Polygon rect) {
            // Rejects a null map or a rect that Polygon.NullOrEmpty flags with a count of 4. Only
            // vertices 0 to 3 are used below.
            if (map == null || Polygon.NullOrEmpty(rect, 4))
                return null;
            if (!map.TryGetTransform(imageName, out var transform))
                return null;
            // Null when any corner is behind the camera or falls outside the unit image square.
            var transformedRect = GetCustomTexturesForGroundBehindAndBounds(rect, transform);
            if (transformedRect is null)
                return null;
            var normal = new PointD(0, 0, 1);
            var gm = new GeomD();
            var ti = new TessInfo();
            var rectp0 = rect[0];
            var rectp1 = rect[1];
            var rectp2 = rect[2];
            var rectp3 = rect[3];

            var transRect = transformedRect;
            var rectt0 = transRect.P0;
            var rectt1 = transRect.P1;
            var rectt2 = transRect.P2;
            var rectt3 = transRect.P3;
            // Positions come from the model rect and texture coordinates from its projection, laid
            // out as triangles 0-1-2 and 0-2-3. Every vertex gets the +Z normal and a false edge
            // flag.
            ti.AddPoint(rectp0);
            ti.AddPoint(rectp1);
            ti.AddPoint(rectp2);
            ti.AddPoint(rectp0);
            ti.AddPoint(rectp2);
            ti.AddPoint(rectp3);
            gm.AddPoint(rectt0);
            gm.AddPoint(rectt1);
            gm.AddPoint(rectt2);
            gm.AddPoint(rectt0);
            gm.AddPoint(rectt2);
            gm.AddPoint(rectt3);
            ti.AddNormal(normal);ti.AddNormal(normal);ti.AddNormal(normal);
            ti.AddNormal(normal);ti.AddNormal(normal);ti.AddNormal(normal);
            ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);
            ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);ti.AddEdgeFlag(false);
            var tup = new Tuple<TessInfo, GeomD, string>(ti, gm, imageName);
            return tup;
        }
        /// <summary>
        /// All or nothing: one vertex behind the camera or outside [0,1] on either axis rejects the
        /// polygon. For example, a projected point (1.02, 0.5) gives null.
        /// </summary>
        Polygon GetCustomTexturesForGroundBehindAndBounds(Polygon poly, GeoSketchTransform transform) {
            if (poly is null || transform is null)
                return null;
            var result = new Polygon();
            foreach (var pt in poly){
                if (!transform.TransformSketchToPixelNormWithBehindCheck(pt, out var transformed)){
                    return null;
                }
                if (transformed.X < 0 || transformed.X > 1 || transformed.Y < 0 || transformed.Y > 1)
                    return null;
                result.AddPoint(transformed);
            }
            return result;
        }

        /// <summary>
        /// Each roof face tries its own candidate images in order and stops at the first that fits
        /// inside the image.
        /// </summary>
        void PopulateCustomTextures() {
            var faces = GetAllRoofWireFaces();
            foreach (var face in faces) {
                PopulateCustomTextures(face);
            }
        }
        void PopulateCustomTextures(RoofWireFace face) {
            var textureImages = face.GetCustomImageNamesForTexturing();
            foreach (var textureImage in textureImages) {
                var didPopulate = PopulateCustomTexture(face, textureImage);
                if (didPopulate)
                    break;
            }
            return;
        }

        /// <summary>
        /// Fails if the image has no transform, the polygon gives fewer than three texture
        /// coordinates, or any coordinate falls outside the unit square. On success the face takes
        /// the texture and its render list is cleared, so it is rebuilt with the texture.
        /// </summary>
        bool PopulateCustomTexture(RoofWireFace face, string imageName) {
            if (!_geoSketchMap.TryGetTransform(imageName, out GeoSketchTransform transform)) {
                return false;
            }

            var poly = face.Polygon3D();
            var texCoords = GetCustomTextures(poly, transform);
            if (texCoords is null)
                return false;
            for (int i = 0; i < texCoords.TexCoords.Count; i++) {
                var texCoord = texCoords.TexCoords[i];
                if (texCoord.X < 0 || texCoord.X > 1 || texCoord.Y < 0 || texCoord.Y > 1)
                    return false;
            }
            face.CustomTexStuff = texCoords;
            face.ClearRenderList();
            return true;
        }

        /// <summary>
        /// Unlike the ground path, projection here has no behind check. The unit-square range check
        /// is left to PopulateCustomTexture.
        /// </summary>
        RenderBase3d.CustomTexStuff GetCustomTextures(Polygon poly, GeoSketchTransform transform) {
            var customTexStuff = new RenderBase3d.CustomTexStuff();
            customTexStuff.ImageID = transform.ImageName;

            var verts = new List<PointD>();
            var texCoords = new List<PointD>();
            foreach (var vert in poly) {
                verts.Add(vert);
                var texCoord = transform.TransformSketchToPixelNorm(vert);
                texCoords.Add(texCoord);
            }
            customTexStuff.Verts = verts;
            customTexStuff.TexCoords = texCoords;
            if (texCoords.Count < 3)
                return null;
            return customTexStuff;
        }

        /// <summary>
        /// The host returns 0 for a texture id it cannot resolve, and that counts as no image.
        /// </summary>
        bool HasImage(string name) {
            if (0 == Host.GetImageIDByTextureID(name))
                return false;
            return true;
        }


        /// <summary>
        /// Passes origin, (1,0) and (0,1) in normalized pixel space along with topLeft, bottomLeft
        /// and topRight of the annotation rectangle. Given how those corners are built, pixel x
        /// runs from topLeft.X to bottomRight.X and pixel y from topLeft.Y to bottomRight.Y. For
        /// example, TL (10,20) and BR (110,70) send pixel (0.5,0.5) to (60,45).
        /// </summary>
        public Mat4.Mat2x3 GetInspectionAnnoRectTransform()
        {
            var anno = GetImageInspectionAnnotRect();
            if(anno is null)
                return null;
            var bottomRight = anno.BottomRightPoint;
            var topLeft = anno.TopLeftPoint;
            var origin = Sketch.Sys.PointD.Origin; 
            var uVector = new Sketch.Sys.PointD(0,1,0);
            var vVector = new Sketch.Sys.PointD(1,0,0);
            var topRight = new PointD(topLeft.X, bottomRight.Y, 0);
            var bottomLeft = new PointD(bottomRight.X, topLeft.Y, 0);

            return Mat4.Mat2x3.ChangeOfBasisTransformXY(origin, vVector , uVector,   topLeft, bottomLeft, topRight);
        }
    }
}
