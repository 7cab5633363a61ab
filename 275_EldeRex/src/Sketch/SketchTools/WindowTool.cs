/*
 * Defines one window tool of the sketch tool set. PerformTool sends a window message carrying the
 * tool's window type, with a fixed standard style and unknown shape. LogSelected reports the
 * selection to analytics. Each instance holds one WindowTypeID given at construction. The same
 * image id is passed three times to the base along with the open-border drawables.
 */
using EldeRex.Sketch.SelectionMenus.Preferences;
using EldeRex.Sketch.SketchCam;
using EldeRex.Sketch;
using System.Collections.Generic;
using Sketch.Interface;
using Android.Content;
using Shared.Res;
using View = Android.Views.View;
using Shared.Logging;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;

namespace EldeRex.Sketch.SketchTools
{
	internal class WindowTool : SketchToolData
	{

		#region Fields (3) 

		private const MESSAGE_ID WindowMessage = MESSAGE_ID.SKE_WINDOW;
		/// <summary>
		/// Style and shape are the same in every window message; only the type differs between
		/// tools.
		/// </summary>
		const WOPShapeID ShapeID = WOPShapeID.WOPShapeID_Unknown;
		const WindowStyleID WindowStyle = WindowStyleID.Std_Windows;
		private WindowTypeID _windowType;

		#endregion Fields 


        #region Constructors (1) 
        public WindowTool(string contentDescription, int imageId, string label, bool usesDoneMode, WindowTypeID windowType)
            : base(
                contentDescription,
                imageId,
                imageId, imageId,
                label,
                usesDoneMode,
                Resource.Drawable.Tool_Open_Border_32, Resource.Drawable.Tool_Open_Border_16)
		{
			_windowType = windowType;
		}
        #endregion Constructors


        #region Properties (1) 

		public override bool UsesActiveState
		{
			get { return true; }
		}

        #endregion Properties 


        #region Methods (4) 

        public override void PerformTool()
		{
			SketchFlyout.SendSketchMessage(MESSAGE_ID.SKE_WINDOW, ToSketchMessageData(_windowType));
		}

        private static List<object> ToSketchMessageData(WindowTypeID windowType)
		{
			// The payload list holds the type, then the style, then the shape.
			return new List<object> { windowType, WindowStyle, ShapeID };
		}
		#endregion Methods 

        internal override void LogSelected(Perspective perspective)
        {
            // Selections in any other perspective are not logged.
            if (perspective != Perspective.Perspective2d && perspective != Perspective.Perspective3d)
            {
                return;
            }

            // Any WindowTypeID not listed in the switch is reported as UnknownTool.
            AnalyticsStrings.Sketch2and3DTool tool = AnalyticsStrings.Sketch2and3DTool.UnknownTool;
            switch (_windowType)
            {
                case WindowTypeID.SKT_WT_BAY:
                    tool = AnalyticsStrings.Sketch2and3DTool.BayWindow;
                    break;
                case WindowTypeID.SKT_WT_BAYWROOF:
                    tool = AnalyticsStrings.Sketch2and3DTool.BayRoofWindow;
                    break;
                case WindowTypeID.SKT_WT_BOW:
                    tool = AnalyticsStrings.Sketch2and3DTool.BowWindow;
                    break;
                case WindowTypeID.SKT_WT_BOWWROOF:
                    tool = AnalyticsStrings.Sketch2and3DTool.BowRoofWindow;
                    break;
                case WindowTypeID.SKT_WT_BOX:
                    tool = AnalyticsStrings.Sketch2and3DTool.BoxWindow;
                    break;
                case WindowTypeID.SKT_WT_BOXWROOF:
                    tool = AnalyticsStrings.Sketch2and3DTool.BoxRoofWindow;
                    break;
                case WindowTypeID.SKT_WT_STANDARD:
                    tool = AnalyticsStrings.Sketch2and3DTool.StandardWindow;
                    break;
            }

            // The same tool value goes to the 2D or 3D logger depending on the perspective.
            if (perspective == Perspective.Perspective2d)
            {
                Shared.Logging.AnalyticsLogging.FeatureLogging.SketchLogger.New2DToolSelected(tool);
            }
            else if (perspective == Perspective.Perspective3d)
            {
                Shared.Logging.AnalyticsLogging.FeatureLogging.SketchLogger.New3DToolSelected(tool);
            }
        }
	}
}
