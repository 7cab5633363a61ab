/*
 * A sketch tool that places a door: PerformTool sends the doorway message through SketchFlyout
 * with a two-item payload of the door type chosen at construction and a fixed Right style. It
 * reports that it uses the active state. Selection logging maps each known door type to its
 * analytics entry and records it as a 2D or 3D selection, depending on the perspective; other
 * perspectives, such as home symbols, log nothing.
 */
using System;
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.Preferences;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Logging.AnalyticsStrings;
using Shared.Res;
using MID = Sketch.Interface.MESSAGE_ID;

namespace EldeRex.Sketch.SketchTools
{
    public class DoorTool : SketchToolData
    {
        /// <summary>
        /// Every DoorTool sends this same message; only the door type in the payload differs
        /// between instances.
        /// </summary>
        private const MID DoorMessage = MID.SKE_DOORWAY;
        /// <summary>
        /// Every door placed by this tool gets the Right style; it is not a constructor parameter.
        /// </summary>
        private const global::Sketch.Interface.DoorStyleID DoorStyle = global::Sketch.Interface.DoorStyleID.Right;
        private global::Sketch.Interface.DoorTypeID _doorType;

        public DoorTool(
            string contentDescription,
            int imageId,
            string label,
            bool usesDoneMode,
            global::Sketch.Interface.DoorTypeID doorType)
        : base
        (
            contentDescription: contentDescription,
            imageId: imageId,
            activatedImageId: imageId,
            deactivatedImageId: imageId,
            label: label,
            usesDoneMode: usesDoneMode,
            controlColor: Resource.Color.sketch_buttons_border,
            activatedColor: Resource.Color.highlighted_tool_background_color)
        {
            _doorType = doorType;
        }

        public override bool UsesActiveState => true;

        public override void PerformTool()
        {
            // The message data is built fresh on every call.
            SketchFlyout.SendSketchMessage(DoorMessage, ToSketchMessageData(_doorType));
        }

        private static List<Object> ToSketchMessageData(global::Sketch.Interface.DoorTypeID doorTypeId)
        {
            // The order is door type, then style. For example, SKT_DT_POCKET gives {
            // SKT_DT_POCKET, Right }.
            return new List<Object> { doorTypeId, DoorStyle };
        }

        internal override void LogSelected(Perspective perspective)
        {
            if (perspective != Perspective.Perspective2d && perspective != Perspective.Perspective3d)
            {
                return;
            }
            // A door type missing from the switch below is logged as UnknownTool and not skipped.
            var sketchToolToLog = Sketch2and3DTool.UnknownTool;
            switch (_doorType)
            {
                case global::Sketch.Interface.DoorTypeID.SKT_DT_BIFOLD:
                    sketchToolToLog = Sketch2and3DTool.BifoldDoor;
                    break;
                case global::Sketch.Interface.DoorTypeID.SKT_DT_DUTCH:
                    sketchToolToLog = Sketch2and3DTool.DutchDoor;
                    break;
                case global::Sketch.Interface.DoorTypeID.SKT_DT_GATE:
                    sketchToolToLog = Sketch2and3DTool.GateDoor;
                    break;
                case global::Sketch.Interface.DoorTypeID.SKT_DT_OVERHEAD:
                    sketchToolToLog = Sketch2and3DTool.OverheadDoor;
                    break;
                case global::Sketch.Interface.DoorTypeID.SKT_DT_POCKET:
                    sketchToolToLog = Sketch2and3DTool.PocketDoor;
                    break;
                case global::Sketch.Interface.DoorTypeID.SKT_DT_SLIDING:
                    sketchToolToLog = Sketch2and3DTool.SlidingDoor;
                    break;
                case global::Sketch.Interface.DoorTypeID.SKT_DT_STANDARD:
                    sketchToolToLog = Sketch2and3DTool.StandardDoor;
                    break;
            }

            // The guard above admits only 2D and 3D, so exactly one of these cases runs.
            switch (perspective)
            {
                case Perspective.Perspective2d:
                    SketchLogger.New2DToolSelected(sketchToolToLog);
                    break;
                case Perspective.Perspective3d:
                    SketchLogger.New3DToolSelected(sketchToolToLog);
                    break;
            }
        }
    }
}
