/*
 * A sketch tool that does not act on the sketch itself; when performed, it passes its fixed
 * DimensionDialogType to a callback supplied by the creator, which opens the matching dimension
 * dialog. It reports no active state, and it logs its selection only in the 2D perspective,
 * mapping Roof, Room and Stair to their own analytics entries.
 */
using System;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.Sketch.DimensionDialogs;
using EldeRex.Sketch.SelectionMenus.Preferences;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Logging.AnalyticsStrings;
using Shared.Res;

namespace EldeRex.Sketch.SketchTools
{
    public class DimensionedTool : SketchToolData
    {
        /// <summary>
        /// Set once at construction and passed unchanged to _showDialogAction on every PerformTool.
        /// </summary>
        private readonly DimensionDialogType _dialogType;
        private readonly Action<DimensionDialogType> _showDialogAction;

        /// <summary>
        /// One image serves the normal, activated and deactivated states, and the control and
        /// activated colors are fixed.
        /// </summary>
        public DimensionedTool(
            string contentDescription,
            int imageId,
            string label,
            bool usesDoneMode,
            DimensionDialogType dialogType,
            Action<DimensionDialogType> showDialogAction)
            : base(
                contentDescription: contentDescription,
                imageId: imageId,
                activatedImageId: imageId,
                deactivatedImageId: imageId,
                label: label,
                usesDoneMode: usesDoneMode,
                controlColor: Resource.Color.sketch_buttons_border,
                activatedColor: Resource.Color.highlighted_tool_background_color)
        {
            _showDialogAction = showDialogAction;
            _dialogType = dialogType;
        }

        /// <summary>
        /// Returns false, unlike DoorTool, which returns true.
        /// </summary>
        public override bool UsesActiveState => false;

        public override void PerformTool()
        {
            _showDialogAction(_dialogType);
        }

        internal override void LogSelected(Perspective perspective)
        {
            // Selections in 3D or from the home symbols flyout log nothing.
            if (perspective != Perspective.Perspective2d)
            {
                return;
            }
            // Any dialog type other than Roof, Room or Stair is logged as UnknownTool.
            var sketchToolToLog = Sketch2and3DTool.UnknownTool;
            switch (_dialogType)
            {
                case DimensionDialogType.Roof:
                    sketchToolToLog = Sketch2and3DTool.DimensionedRoof;
                    break;
                case DimensionDialogType.Room:
                    sketchToolToLog = Sketch2and3DTool.DimensionedRoom;
                    break;
                case DimensionDialogType.Stair:
                    sketchToolToLog = Sketch2and3DTool.DimensionedStairs;
                    break;
            }

            SketchLogger.New2DToolSelected(sketchToolToLog);
        }
    }
}
