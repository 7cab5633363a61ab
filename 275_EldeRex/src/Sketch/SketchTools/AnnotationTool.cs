/*
 * Represents one annotation tool: the sketch message it triggers, its colour resource id and the
 * callback that performs it. PerformTool hands the message and colour to that callback, which in
 * AnnotationFlyout is DoSketchAction. LogSelected converts the message and colour into analytics
 * enums and reports them, but only for the annotations perspective.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Sketch.Interface;
using EldeRex.AndroidShared.Controls.Flyout;
using Shared.Logging.AnalyticsLogging;
using FeatureLogging = Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Logging.AnalyticsStrings;

namespace EldeRex.Sketch.SketchTools
{
    public class AnnotationTool : SketchToolData
    {
        private const bool AnnotationDoneMode = true;
        private const int DrawableId = Resource.Drawable.sketch_draw_anno_freeform;

        private readonly MESSAGE_ID _sketchMessage;
        private readonly int _annotationColor;
        private readonly Action<MESSAGE_ID, int> _doAnnotation;

        /// <summary>
        /// The category image id and the colour each fill two base parameters. Every instance
        /// shares the same drawable, empty string and done-mode flag.
        /// </summary>
        public AnnotationTool(string contentDescription, MESSAGE_ID sketchMessage, int categoryImageId, int color, Action<MESSAGE_ID, int> doAnnotation)
            : base(contentDescription, DrawableId, categoryImageId, categoryImageId, string.Empty, AnnotationDoneMode, color, color)
        {
            _sketchMessage = sketchMessage;
            _annotationColor = color;
            _doAnnotation = doAnnotation;
        }
        public override bool UsesActiveState => true;

        public override void PerformTool()
        {
            // The callback receives the colour resource id, so converting it to an actual colour
            // is up to the callback.
            _doAnnotation(_sketchMessage, _annotationColor);
        }

        internal override void LogSelected(SelectionMenus.Preferences.Perspective perspective)
        {
            // Selections logged under any other perspective are dropped without a log entry.
            if (perspective != SelectionMenus.Preferences.Perspective.PerspectiveAnnotations)
            {
                return;
            }

            var toolUsed = GetAnnotationTool();
            var annotationColor = GetAnnotationColor();
            FeatureLogging.SketchLogger.NewAnnotationToolSelected(toolUsed, annotationColor);
        }

        /// <summary>
        /// Maps the five annotation messages to analytics tool values; any other message yields
        /// Unknown.
        /// </summary>
        private SketchAnnotationTool GetAnnotationTool()
        {
            var toolUsed = SketchAnnotationTool.Unknown;

            switch (_sketchMessage)
            {
                case MESSAGE_ID.SKE_FREE_FORM:
                    toolUsed = SketchAnnotationTool.FreeForm;
                    break;
                case MESSAGE_ID.SKE_ARROW:
                    toolUsed = SketchAnnotationTool.Arrow;
                    break;
                case MESSAGE_ID.SKE_TEXT:
                    toolUsed = SketchAnnotationTool.Text;
                    break;
                case MESSAGE_ID.SKE_RECT:
                    toolUsed = SketchAnnotationTool.Rectangle;
                    break;
                case MESSAGE_ID.SKE_ELLIPSE:
                    toolUsed = SketchAnnotationTool.Ellipse;
                    break;
            }

            return toolUsed;
        }

        /// <summary>
        /// Compares Android colour resource ids, not ARGB values. For example,
        /// Resource.Color.sketch_green yields Green, and any id outside the five listed yields
        /// Unknown.
        /// </summary>
        private SketchAnnotationColor GetAnnotationColor()
        {
            var annotationColor = SketchAnnotationColor.Unknown;

            switch (_annotationColor)
            {
                case Android.Resource.Color.Black:
                    annotationColor = SketchAnnotationColor.Black;
                    break;
                case Resource.Color.sketch_blue:
                    annotationColor = SketchAnnotationColor.Blue;
                    break;
                case Resource.Color.sketch_green:
                    annotationColor = SketchAnnotationColor.Green;
                    break;
                case Resource.Color.sketch_orange:
                    annotationColor = SketchAnnotationColor.Orange;
                    break;
                case Resource.Color.sketch_red:
                    annotationColor = SketchAnnotationColor.Red;
                    break;
            }

            return annotationColor;
        }
    }
}
