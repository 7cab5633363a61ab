/*
 * Represents one roof-drawing tool bound to a single RoofType. Performing it sends the roof
 * message through SketchFlyout with that roof type as the only payload item. When it is logged
 * under the 2D perspective, the roof type is mapped to an analytics tool value. Under any other
 * perspective nothing is logged.
 */
using System.Collections.Generic;
using Shared.Logging;
using AnalyticsLogging = Shared.Logging.AnalyticsLogging;
using Shared.Logging.AnalyticsStrings;
using Shared.Res;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SketchTools
{
    /// <summary>
    /// A sketch tool to draw various types of roofs.
    /// </summary>
    public class RoofTool : SketchToolData
    {
        #region Member Variables

        /// <summary>
        /// Every RoofTool sends this same message id, and only the RoofType payload tells the roofs
        /// apart.
        /// </summary>
        private const MESSAGE_ID RoofMessage = MESSAGE_ID.SKE_ROOF;

        /// <summary>
        /// Fixed at construction and read both by PerformTool and by LogSelected.
        /// </summary>
        private readonly RoofType _roofType;

        #endregion

        /// <summary>
        /// One imageId is passed for all three image arguments of the base constructor, and the two
        /// button colors are fixed for every roof tool.
        /// </summary>
        public RoofTool(string contentDescription, int imageId, string label, bool usesDoneMode, RoofType roofType)
            : base(contentDescription, imageId, imageId, imageId, label, usesDoneMode, Resource.Color.button_color, Resource.Color.button_color_active)
        {
            _roofType = roofType;
        }

        #region Properties

        /// <summary>
        /// Roof tools always report that they use an active state.
        /// </summary>
        public override bool UsesActiveState => true;

        #endregion

        public override void PerformTool()
        {
            // The message carries a one-element list built from _roofType.
            SketchFlyout.SendSketchMessage(RoofMessage, ToSketchMessageData(_roofType));
        }

        #region Private Functions

        // Convert the roof type to sketch messaging data
        private static List<object> ToSketchMessageData(RoofType roofType)
        {
            // Boxes the enum into a one-element list, which is the payload shape PerformTool
            // sends.
            return new List<object> { roofType };
        }

        #endregion

        internal override void LogSelected(Perspective perspective)
        {
            // Only the 2D perspective logs anything, so calls with any other perspective return
            // before logging.
            if (perspective != Perspective.Perspective2d)
                return;

            // Roof types not listed below are logged as UnknownTool rather than skipped. Note that
            // RoofType.Shed is reported as FlatShedRoof.
            Sketch2and3DTool tool = Sketch2and3DTool.UnknownTool;

            switch (_roofType)
            {
                case RoofType.Barrel:
                    tool = Sketch2and3DTool.BarrelRoof;
                    break;
                case RoofType.DutchHip:
                    tool = Sketch2and3DTool.DutchHipRoof;
                    break;
                case RoofType.Gable:
                    tool = Sketch2and3DTool.GableRoof;
                    break;
                case RoofType.Gambrel:
                    tool = Sketch2and3DTool.GambrelRoof;
                    break;
                case RoofType.HalfHip:
                    tool = Sketch2and3DTool.HalfHipRoof;
                    break;
                case RoofType.Hip:
                    tool = Sketch2and3DTool.HipRoof;
                    break;
                case RoofType.PartialHip:
                    tool = Sketch2and3DTool.PartialHipRoof;
                    break;
                case RoofType.Shed:
                    tool = Sketch2and3DTool.FlatShedRoof;
                    break;
                case RoofType.Turret:
                    tool = Sketch2and3DTool.TurretRoof;
                    break;
            }

            // Reached for every roof type, including unmatched ones, which log UnknownTool.
            AnalyticsLogging.FeatureLogging.SketchLogger.New2DToolSelected(tool);
        }
    }
}
