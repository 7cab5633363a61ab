/*
 * Holds per-image data for inspection: drawn annotations with their style defaults, and per-face
 * or per-elevation inspection records that track which images were viewed. ImagesViewed creates
 * its dictionary on first read, and both ImageIdAddOrUpdate and TextureIds work through it.
 */
using System;
using System.Collections.Generic; 
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public sealed class ImageAnnotationData
    {
        public enum AnnotationDrawType
        {
            Line,
            Arrow,
            Rectangle,
            Ellipse,
            Text,
        }
         
        /// <summary>
        /// One drawn shape or text item with start and end points; every style property starts with
        /// a default, so a new instance is a line from (0, 0) to (0, 0).
        /// </summary>
        public sealed class Annotation
        {
            public AnnotationDrawType DrawType { get; set; } = AnnotationDrawType.Line;
            public double EndX { get; set; } = 0.0;
            public double EndY { get; set; } = 0.0;
            public uint FillColor { get; set; } = 0xffffffff;
            /// <summary>
            /// Unlike the other colors, FontColor is nullable and may be set to null.
            /// </summary>
            public uint? FontColor { get; set; } = 0xffffffff;
            public string FontName { get; set; } = "Arial";
            public int FontSize { get; set; } = 25;
            public double Opacity { get; set; } = 0.75;
            public uint StrokeColor { get; set; } = 0xffffffff;
            public double StrokeThickness { get; set; } = 5.0;
            public string Text { get; set; } = "";
            public double StartX { get; set; } = 0.0;
            public double StartY { get; set; } = 0.0;
            public bool Normalized { get; set; } = false;
        }

        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check unless it has
        /// been replaced with null.
        /// </summary>
        public List<Annotation> List { get; set; } = new List<Annotation>();
    }


    public class ImageInspectionData
    {
        public SktID Id { get; set; } //Face SKID, or Elevation "Code"
        public SktFaceID FaceId { get; set; }
        public string DisplayableFaceName { get; set; } = null;
        public string MaterialType { get; set; } = null;
        public string Notes { get; set; } = null;
        public string GroupName { get; set; } = null;
        public bool UserMarkedReplace { get; set; } = false;

        private Dictionary<string, bool> _imagesViewed = null;

        public bool Viewed { get; set; } = false; 

        /// <summary>
        /// Builds a new list from the dictionary keys on each read, so changes to that list do not
        /// reach ImagesViewed.
        /// </summary>
        public List<string> TextureIds
        {
            get { return new List<string>(ImagesViewed.Keys); }
        }

        public Dictionary<string, bool> ImagesViewed
        {
            get
            {
                if (_imagesViewed == null)
                    _imagesViewed = new Dictionary<string, bool>();

                return _imagesViewed;
            }
            set
            {
                _imagesViewed = value;
            }
        }

        /// <summary>
        /// Null or empty IDs are ignored, and an ID that is already present has its flag
        /// overwritten rather than being added again.
        /// </summary>
        public void ImageIdAddOrUpdate(string imageId, bool viewed)
        {
            if(String.IsNullOrEmpty(imageId))
                return;

            ImagesViewed[imageId] = viewed;
        }

        public string ThresholdToolTip { get; set; } = null;

    }

    public class ImageInspectionFaceData : ImageInspectionData
    {
        public RoofFaceValbenixItemsAction ValbenixItemsAction { get; set; } = RoofFaceValbenixItemsAction.None;
        public string ValbenixItemsActionToolTip { get; set; }
    }

    public class ImageInspectionElevationData : ImageInspectionData
    {
        public string CustomGroup { get; set; }
    }
}
