/*
 * Base for aerial sketch work: holds an underlay image loaded from the host as RGB planes, a
 * GrabCut rectangle with an optional crop rectangle, and segmentation and roof-mask state derived
 * from them. SetSource loads the image and records its size. SetBlurredImage then
 * InitializeSegmenter build the segmenter and its segment and color-slice images. Segment ids
 * marked as roof are stamped into a source-sized mask, shifted by CropRect, and then dilated and
 * eroded. The darkened image, rotated GrabCut and filtered roof lines are built lazily and cached,
 * and derived classes supply image conversion and visualization.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public abstract class AerialSketchInterface : IAerialSketchInterface
    {
        #region Fields

        /// <summary>
        /// Excluded from serialization; when it is null, SetSource returns false without touching
        /// the current image.
        /// </summary>
        [NonSerialized]
        protected readonly IHost Host;
        /// <summary>
        /// Explicit crop; while its width or height is zero, CropRect falls back to GrabCutRect.
        /// </summary>
        IntRectangle _cropRect;
        /// <summary>
        /// Guards the lazy build in FilteredRoofLines so concurrent getters run
        /// ApplyLineFinderFilter once.
        /// </summary>
        private readonly object _lockObj = new object();

        public const double MinKinkInFeet = 1d;
        public const double MaxKinkInFeet = 20d;
        public const double DefaultKinkInFeet = 3d;
        public const double SmallKinkIncrementInFeet = 0.25;
        public const double BigKinkIncrementInFeet = 1d;
        public const int MaxDilate = 3;

        /// <summary>
        /// Null until InitializeSegmenter runs with a blurred image, and again after
        /// CleanUpSegmenterImages; GetNextUniqueSegment and GetBestColorSliceId dereference it
        /// directly, so they need it built.
        /// </summary>
        private ImageSegmenter _segmenter;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Starts with empty point lists; images, rectangles and AnnoRect stay unset until callers
        /// assign them.
        /// </summary>
        protected AerialSketchInterface(IHost host)
        {
            Host = host;
            BackgroundPoints = new List<IntPoint>();
            ForegroundPoints = new List<IntPoint>();
            
        }
        #endregion

        #region Abstract Methods

        public abstract void Visualize(RgbPlanes image, string fileName);
        public abstract void Visualize(int[][] image, int width, int height, string filename);
        protected abstract RgbPlanes ToRgbPlanes(BoxedImage image);
        protected abstract BoxedImage FromRgbPlanes(RgbPlanes image);
        protected abstract BoxedImage BytesFromRgbPlanes(RgbPlanes image);
        protected abstract BoxedImage FromIntArray(int[][] image);
        protected abstract BoxedImage ConvertByteArrayToBoxedImage(byte[] array);

        #endregion

        #region Events
        public event EventHandler GrabCutCompleteEvent;
        #endregion

        #region Public Methods

        /// <summary>
        /// Besides GrabCut, this rectangle drives the darkening in DarkenedImage and is the
        /// CropRect fallback.
        /// </summary>
        public void SetInitialRect(IntRectangle initRect)
        {
            GrabCutRect = initRect;
        }

        protected virtual void GrabCutComplete()
        {
            // The null-conditional call means raising with no subscribers does nothing instead of
            // throwing.
            GrabCutCompleteEvent?.Invoke(this, new EventArgs());
        }

        #endregion
        
        public float NewFlowRotateAngle
        {
            get => _newFlowRotateAngle;
            // Folds the angle into [-45, 45] in steps of 90: 100 becomes 10, -100 becomes -10, and
            // 135 stops at 45 because only values above 45 are reduced.
            set
            {
                float potential = value;
                while (potential > 45)
                {
                    potential -= 90;
                }
                while (potential < -45)
                {
                    potential += 90;
                }
                _newFlowRotateAngle = potential;
            }
        }
        

        #region GrabCut
        /// <summary>
        /// Must run before InitializeSegmenter, which returns silently while this image is null.
        /// </summary>
        public void SetBlurredImage(float[][] blurredLabImage)
        {
            BilaterallyBlurredLabImage = blurredLabImage;
        }

        public int GetNextUniqueSegment()
        {
            // Pre-increment, so the returned id is the new value and the segmenter's counter is
            // left pointing at it.
            return ++_segmenter.NextUniqueId;
        }
        public float[][] BilaterallyBlurredLabImage { get; private set; }

        public Dictionary<int, ImageSegment> GetSegments()
        {
            return _segmenter == null ? null : _segmenter.GetSegments(); 
        }

        /// <summary>
        /// The blurred image is read as outer index = width and inner length = 3 × height (three
        /// Lab values per position); an outer length 200 with inner length 450 gives width 200,
        /// height 150. An empty outer array throws at index 0.
        /// </summary>
        public void InitializeSegmenter()
        {
            if (BilaterallyBlurredLabImage == null)
            {
                return;
            }

            int width = BilaterallyBlurredLabImage.Length;
            int height = BilaterallyBlurredLabImage[0].Length / 3;
            _segmenter = new ImageSegmenter(BilaterallyBlurredLabImage, height, width, 3);
            _segmentImage = _segmenter.GetSegmentImage();
            _colorSlicesImage = _segmenter.GetColorSlicesImage();
            // The segment image is indexed [row][column], so width comes from the inner length and
            // height from the outer length; GetSegmentContainingPointIndex bounds-checks with
            // these.
            _segmentImageWidth = _segmentImage[0].Length;
            _segmentImageHeight = _segmentImage.Length;
        }

        public IntRectangle GrabCutRect { get; set; }

        #endregion

        #region ASV Properties

        public List<IntPoint> ForegroundPoints { get; set; }
        public List<IntPoint> BackgroundPoints { get; set; }
        public AnnoRectNew AnnoRect { get; set; }

        public double PerimeterKink { get; set; }

        #endregion

        #region Images, Sizes
        /// <summary>
        /// Set by SetSource from the loaded image; the darkened image, the roof mask and
        /// RestoreBlackBorder use this size.
        /// </summary>
        public int SourceWidth { get; protected set; }

        public int SourceHeight { get; protected set; }

        public RgbPlanes OrigImage { get; set; }

        public IntRectangle CropRect
        {
            get
            {
                return _cropRect.Width == 0 || _cropRect.Height == 0 ? GrabCutRect : _cropRect;
            }
            set => _cropRect = value;
        }
        /// <summary>
        /// Integer midpoint of CropRect, truncated: Left 10 and Right 21 give X = 15.
        /// </summary>
        public IntPoint CroppedOrigin
        {
            get
            {
                int centerX = (CropRect.Left + CropRect.Right) / 2;
                int centerY = (CropRect.Bottom + CropRect.Top) / 2;
                return new IntPoint(centerX, centerY);
            }
        }
        /// <summary>
        /// Returns false when there is no host, the lookup fails, the bytes are null or conversion
        /// yields no image; on success it replaces OrigImage and its size and clears the cached
        /// darkened image so it is rebuilt from the new source.
        /// </summary>
        public bool SetSource(SktID imageId)
        {
            ISketchUnderlayImage image;
            if (Host == null || !Host.GetImportedUnderlayImage((long) imageId, out image))
            {
                return false;
            }

            if (image.Image == null)
            {
                return false;
            }
            
            byte[] pictureBytes = image.Image;
            
            BoxedImage box = ConvertByteArrayToBoxedImage(pictureBytes);
            if (box.Image == null)
            {
                return false;
            }
            OrigImage = this.ToRgbPlanes(box);
            SourceWidth = OrigImage.Width;
            SourceHeight = OrigImage.Height;
            DarkenedImageField = null;
            return true;
        }
        
        /// <summary>
        /// Crops GrabCutRect from the original, resizes when AnnoRect.ResizedImageScale is not 1,
        /// converts to Lab planes and blurs them in place. Width and height are re-read after
        /// resizing so the blur dimensions match the resized planes.
        /// </summary>
        public void BlurCropped(BilateralBlur bilateralBlur)
        {
            int width = GrabCutRect.Width;
            int height = GrabCutRect.Height;

            RgbPlanes origCrop = OrigImage.Crop(GrabCutRect);

            double resizeScale = AnnoRect.ResizedImageScale;
            if (!resizeScale.EQ1())
            {
                origCrop = RgbPlanes.ResizeNearestNeighbor(origCrop, resizeScale);
                width = origCrop.Width;
                height = origCrop.Height;
            }

            float[][] croppedLab = LabColor.RgbPlanesToLabColorPlanes(origCrop);
            // Drops the reference to the RGB crop so it can be collected while the blur runs.
            origCrop = null;
            bilateralBlur.ApplyNTimesDefault(croppedLab, width, height);
        }

        #endregion

        #region Images

        /// <summary>
        /// Cache for DarkenedImage; SetSource resets it.
        /// </summary>
        protected BoxedImage DarkenedImageField;

        /// <summary>
        /// Built on first access; when GetDarkenedCrop_Segmenter returns null (no image or an empty
        /// GrabCutRect), nothing is cached and the next access tries again.
        /// </summary>
        public BoxedImage DarkenedImage
        {
            get
            {
                if (DarkenedImageField == null)
                {
                    RgbPlanes Crop = GetDarkenedCrop_Segmenter();
                    if (Crop == null)
                    {
                        return null;
                    }
                    DarkenedImageField = BytesFromRgbPlanes(Crop);
                }

                return DarkenedImageField;
            }
        }

        #endregion
        #region GrabCut

        /// <summary>
        /// Raw GrabCut result read by RotatedGrabCut.
        /// </summary>
        public RgbPlanes GrabCutField;

        RgbPlanes _rotatedGrabCut;
        /// <summary>
        /// With no GrabCut result, returns a new 0×0 image instead of null. With a nonzero AnnoRect
        /// angle, it rotates by the negated angle and caches the result. With a zero angle, it
        /// returns GrabCutField itself uncached. SetGrabCutRotationAngle and CleanUpSegmenterImages
        /// clear the cache.
        /// </summary>
        public RgbPlanes RotatedGrabCut
        {
            get
            {
                if (_rotatedGrabCut == null)
                {
                    if (GrabCutField == null)
                    {
                        return new RgbPlanes(0, 0);
                    }
                    if (!AnnoRect.GrabCutRotationAngle.EQ0() && GrabCutField != null)
                    {
                        _rotatedGrabCut = GrabCutField.Rotate(-(float) AnnoRect.GrabCutRotationAngle, true);
                        return _rotatedGrabCut;
                    }
                    return GrabCutField;
                }
                return _rotatedGrabCut;
            }
        }

        protected RgbPlanes GetRotatedOrigImageAtGrabCut(float angle)
        {
            return OrigImage.Rotate(angle, true);
        }

        public void RotateAnnoRect(Angle.Turn angle)
        {
            AnnoRect.Rotate(angle);
        }

        /// <summary>
        /// Copies the whole source and halves each channel of pixels outside GrabCutRect. Both
        /// edges count as inside: with Left 10 and Right 20, x = 9 and x = 21 are halved, while 10
        /// through 20 keep full brightness.
        /// </summary>
        protected RgbPlanes GetDarkenedCrop_Segmenter()
        {
            if (OrigImage == null)
            {
                return null;
            }
            if (GrabCutRect.Width == 0 || GrabCutRect.Height == 0)
            {
                return null;
            }
            RgbPlanes darkened = new RgbPlanes(SourceWidth, SourceHeight);

            int left = GrabCutRect.Left;
            int right = GrabCutRect.Right;
            int top = GrabCutRect.Top;
            int bottom = GrabCutRect.Bottom;

            for (int y = 0; y < SourceHeight; ++y)
            {
                for (int x = 0; x < SourceWidth; ++x)
                {
                    FloatColor floatColor = OrigImage.GetFloatColor(x, y);

                    if (x < left || x > right || y < top || y > bottom)
                    {
                        floatColor.Red /= 2;
                        floatColor.Green /= 2;
                        floatColor.Blue /= 2;
                    }
                    darkened.SetFloatColor(x, y,  floatColor);
                }
            }

            return darkened;
        }

        /// <summary>
        /// Clears the rotated cache first so the next RotatedGrabCut read uses the new angle, then
        /// replaces CropRect with the bounding box built from GrabCutRect, the turn, the source
        /// size and AnnoRect's image center.
        /// </summary>
        public void SetGrabCutRotationAngle(Angle.Turn rotateAngle)
        {
            _rotatedGrabCut = null;
            AnnoRect.GrabCutRotationAngle = rotateAngle.Degrees;
            CropRect = IntRectangle.GetRotatedRectBoundingBoxRect(GrabCutRect, rotateAngle, SourceWidth, SourceHeight,
                AnnoRect.CenterPointImage);
        }

        #endregion

        #region Perimeter

        public List<ASV2LineSegment> Perimeter { get; set; }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Reads packed three-byte pixels in row-major order: byte index 15 at width 4 is pixel 5,
        /// so x = 1 and y = 1. Each byte is divided by 255 into [0, 1], with byte 0 passed as red
        /// and byte 2 as blue. A length that is not a multiple of 3 reads past the end and throws.
        /// </summary>
        protected static RgbPlanes FromBytesToRgbPlanes(byte[] grabCutBytes, int originalWidth, int originalHeight)
        {
            int length = grabCutBytes.Length;

            RgbPlanes RgbPlanes = new RgbPlanes(originalWidth, originalHeight);

            for (int index = 0; index < length; index += 3)
            {
                int pixel = index / 3;
                int x = pixel % originalWidth;
                int y = pixel / originalWidth;

                float b = (float)grabCutBytes[index + 2] / 255;
                float g = (float)grabCutBytes[index + 1] / 255;
                float r = (float)grabCutBytes[index + 0] / 255;
                RgbPlanes.SetFloatColor(x, y, new FloatColor(b, g, r, true));
            }
            return RgbPlanes;
        }
        #endregion

        /// <summary>
        /// Finds lines on the original rotated by the negated underlay rotation and cropped to
        /// CropRect, then shifts the crop-relative results into source coordinates: vertical-line
        /// indexes get CropRect.Left and horizontal ones get CropRect.Top. Lists are shifted in
        /// place, and null lists pass through.
        /// </summary>
        public void InitializeLineSegments(RgbPlanes image, out List<int> xs, out List<int> ys, double skuPerPixel, double combineLength)
        {
            ASV2LineFinder.GetNormalHorizontalAndVerticalLineIndexes(OrigImage.Rotate(-(float) AnnoRect.UnderLayImageRotation, true).Crop(CropRect), out var hor, out var ver, skuPerPixel, combineLength);

            xs = ver;
            if (xs != null) for (int i = 0; i < xs.Count; i++) xs[i] += CropRect.Left;

            ys = hor;
            if (ys != null) for (int i = 0; i < ys.Count; i++) ys[i] += CropRect.Top;
        }

        #region Roof Segments and Image
        /// <summary>
        /// Source-sized mask indexed [y][x], created on demand; stamped pixels hold -1.
        /// </summary>
        int[][] _roofSegmentImage;

        public int[][] GetRoofSegmentImage()
        {
            return _roofSegmentImage ?? (_roofSegmentImage = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(SourceWidth, SourceHeight));
        }

        public void SetRoofSegmentImage(int[][] image)
        {
            _roofSegmentImage = image;
        }

        #region Segments
        int[][] _segmentImage;
        int[][] _colorSlicesImage;

        public int[][] GetSegmentImage()
        {
            return _segmentImage;
        }

        public int[][] GetColorSlicesImage()
        {
            return _colorSlicesImage;
        }

        public int GetBestColorSliceId()
        {
            return _segmenter.GetBestColorSliceID();
        }

        /// <summary>
        /// Ids of segments that are "roof"
        /// </summary>
        HashSet<int> _roofSegmentIds;
        int _segmentImageWidth;
        int _segmentImageHeight;

        /// <summary>
        /// Keeps the caller's set itself, so later Add and Remove calls change that set. It must be
        /// set before Contains, Add or Remove are used.
        /// </summary>
        public void SetRoofSegmentIds(HashSet<int> ids)
        {
            _roofSegmentIds = ids;
        }

        public bool RoofSegmentIdsContainsId(int id)
        {
            return _roofSegmentIds.Contains(id);
        }

        public void AddSegmentIdToRoofSegmentIds(int id)
        {
            _roofSegmentIds.Add(id);
        }

        public void RemoveSegmentIdFromRoofSegmentIds(int id)
        {
            _roofSegmentIds.Remove(id);
        }

        /// <summary>
        /// Each segment pixel whose id is in the set is shifted by CropRect's top-left corner into
        /// source coordinates and marked -1. With Left 100 and Top 50, row 3, column 4 lands at
        /// [53][104]. Pixels outside width × height are skipped, and marks are never cleared here,
        /// so calls accumulate.
        /// </summary>
        public void AddSegmentsToBinaryRoofImage(int width, int height, int[][] segmentImage, HashSet<int> SegmentIdsToAdd)
        {
            if (_roofSegmentImage == null)
            {
                _roofSegmentImage = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(SourceWidth, SourceHeight);
            }
            int cols = segmentImage[0].Length;
            int rows = segmentImage.Length;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    int id = segmentImage[r][c];
                    if (SegmentIdsToAdd.Contains(id))
                    {
                        int deltaX = CropRect.Left;
                        int deltaY = CropRect.Top;
                        int x = c + deltaX;
                        int y = r + deltaY;
                        if (x < 0 || x >= width || y < 0 || y >= height)
                        {
                            continue;
                        }
                        _roofSegmentImage[y][x] = -1;
                    }
                }
            }

        }
        
        /// <summary>
        /// Clearing first means ids removed from the roof set disappear before the current ids are
        /// restamped; the dilate and erode pass then runs maxDilate times on the result.
        /// </summary>
        public void SetRoofSegmentImage(int maxDilate)
        {
            RgbPlanes.ClearImage(_roofSegmentImage, SourceWidth, SourceHeight);
            AddSegmentsToBinaryRoofImage(SourceWidth, SourceHeight, _segmentImage, _roofSegmentIds);
            _roofSegmentImage = ImageMorphing.DilateErodeNTimes(_roofSegmentImage, maxDilate,true);       
        }


        /// <summary>
        /// Coordinates are in segment-image (crop-relative) space; anything outside it returns -1.
        /// </summary>
        public int GetSegmentContainingPointIndex(int x, int y)
        {
            int w = _segmentImageWidth;
            int h = _segmentImageHeight;
            int id = -1;
            if (x >= 0 && x < w && y >= 0 && y < h)
            {
                id = _segmentImage[y][x];
            }
            return id;
        }
        #endregion

        
        /// <summary>
        /// Replaces each line in place with both endpoints rescaled about the world position of
        /// CropRect's top-left corner.
        /// </summary>
        public void ScaleLines(List<LineSeg> lines)
        {
            IntRectangle cropRect = CropRect;
            int left = cropRect.Left;
            int top = cropRect.Top;

            // Convert to inch from pixels
            PointD worldRectRepeat = AnnoRect.ImagePtToWorldPt(left, top);
            double worldRectLeft = worldRectRepeat.X;
            double worldRectTop = worldRectRepeat.Y;

            for (var index = 0; index < lines.Count; index++)
            {
                PointD point0 = lines[index].P0;
                PointD point1 = lines[index].P1;

                point0 = GetScaledPoint(worldRectLeft, worldRectTop, point0);
                point1 = GetScaledPoint(worldRectLeft, worldRectTop, point1);

                lines[index] = new LineSeg(point0, point1);
            }
        }

        /// <summary>
        /// Computes x' = left + (x − left) / s and y' = top − (top − y) / s; with left 100, s = 0.5
        /// and x = 110, x' = 120.
        /// </summary>
        private PointD GetScaledPoint(double worldRectLeft, double worldRectTop, PointD point)
        {
            double x = point.X;
            double y = point.Y;
            double deltaX = (worldRectLeft - x) * -1;
            double resizeScale = AnnoRect.ResizedImageScale;  //It doesn't matter whether we use the shorter or longer length for this calculation
            double xDelta = deltaX / resizeScale;
            double yDelta = (worldRectTop - y)/resizeScale;
            point = new PointD(worldRectLeft + xDelta, worldRectTop - yDelta);
            return point;
        }

        /// <summary>
        /// The blurred image is cleared too, so SetBlurredImage must run again before
        /// InitializeSegmenter; the roof ids and GrabCutField are kept.
        /// </summary>
        public void CleanUpSegmenterImages()
        {
            _rotatedGrabCut = null;
            BilaterallyBlurredLabImage = null;
            _segmenter = null;
            _segmentImage = null;
            _colorSlicesImage = null;
            _roofSegmentImage = null;
        }

        #endregion

        #region old algo with normal restore

        private RgbPlanes _filteredRoofLines;

        /// <summary>
        /// While OrigImage is null the filter leaves this null, so every later access retries the
        /// build.
        /// </summary>
        public RgbPlanes FilteredRoofLines
        {
            get
            {
                lock (_lockObj)
                {
                    if (_filteredRoofLines == null)
                    {
                        ApplyLineFinderFilter();
                    }
                }

                return _filteredRoofLines;
            }
            set => _filteredRoofLines = value;
        }

        /// <summary>
        /// Rotates the original by the negated underlay rotation, crops to CropRect and runs the
        /// line finder with fixed arguments. RestoreBlackBorder then places the result back into a
        /// source-sized image at CropRect.
        /// </summary>
        private void ApplyLineFinderFilter()
        {
            if (OrigImage == null)
            {
                return;
            }

            RgbPlanes rotatedCrop = OrigImage.Rotate(-(float)AnnoRect.UnderLayImageRotation, true).Crop(CropRect);

            RgbPlanes asv2LineFilter = ASV2LineFinder.FindLines(rotatedCrop, -89, 90, 3, true, false, 0, true, 12, false);

            _filteredRoofLines = ASV2Threshold.RestoreBlackBorder(asv2LineFilter, SourceWidth, SourceHeight, CropRect);
        }

        #endregion

        #region NewFlow

        /// <summary>
        /// Backing field for NewFlowRotateAngle; it starts at 0 and the setter keeps it within
        /// [-45, 45].
        /// </summary>
        private float _newFlowRotateAngle;

        #endregion
    }
}
