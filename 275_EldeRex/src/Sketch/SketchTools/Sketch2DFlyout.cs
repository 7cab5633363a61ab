/*
 * Sets up the 2D sketch flyout. It fills eight category buttons with tools, and each button's
 * current tool is its last tool added. It also picks a toolbar view between two layout ids and
 * opens dimension dialogs for the dimensioned tools. The SketchCam entry point first checks for
 * the needed sensors and a back camera, then either requests camera permission or shows a one-time
 * warning chain. That chain stores a preference flag and ends in the same permission request. When
 * the view is attached again, the handlers of those warning dialogs are reconnected, found by
 * their fragment tags.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Hardware;
using Android.OS;
using Android.Util;
using Android.Views;
using Shared.Logging.AnalyticsStrings;
using Shared.Res;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.Sketch.DimensionDialogs;
using EldeRex.Sketch.SelectionMenus.Preferences;
using EldeRex.Sketch.SketchCam;
using IRS = Sketch.Data.Res.RS;
using CoreRS = Jalterel.Core.ResourceStrings.Data.RS;

namespace EldeRex.Sketch.SketchTools
{
	/// <summary>
	/// Defines its tool set in code, whereas the symbols flyouts load theirs from symbol category
	/// data.
	/// </summary>
	public class Sketch2DFlyout : SketchFlyout
	{
		public Sketch2DFlyout(Context context) : base(context)
		{
		}

		public Sketch2DFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Sketch2DFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		#region Categories and Tools

		/// <summary>
		/// Each category is filled by its Add...Tools helper, which also sets its current tool. The
		/// helpers run in one order, but the list is filled in a different one.
		/// </summary>
		protected override List<CategoryButton> GetCategoryButtons()
		{
			var categoryButtons = new List<CategoryButton>();

			// Room category
			var roomCategory = new CategoryButton(Context);
			AddRoomCategoryTools(roomCategory);
			roomCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_ROOM;

			// Roof category
			var roofCategory = new CategoryButton(Context);
			AddRoofCategoryTools(roofCategory);
			roofCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_ROOF;

			// Fence category
			var fenceCategory = new CategoryButton(Context);
			AddFenceCategoryTools(fenceCategory);
			fenceCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_FENCE;

			// Stair category
			var stairCategory = new CategoryButton(Context);
			AddStairCategoryTools(stairCategory);
			stairCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_STAIR;

			// Wall category
			var wallCategory = new CategoryButton(Context);
			AddWallCategoryTools(wallCategory);
			wallCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_WALL;

			// Reference Geometry
			var refCategory = new CategoryButton(Context);
			AddReferenceGeometryCategoryTools(refCategory);
			refCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_REF_GEOMETRY;

			// Door category
			var doorCategory = new CategoryButton(Context);
			AddDoorCategoryTools(doorCategory);
			doorCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_DOOR;

			// Window category
			var windowCategory = new CategoryButton(Context);
			AddWindowCategoryTools(windowCategory);
			windowCategory.ContentDescriptionId = Resource.String.SK2DTOOL_ALT_CATEGORY_WINDOW;


			// This Add order, not the order the buttons were built in, sets the returned list's
			// order: room, roof, window, door, wall, stair, fence, reference geometry.
			categoryButtons.Add(roomCategory);
			categoryButtons.Add(roofCategory);
			categoryButtons.Add(windowCategory);
			categoryButtons.Add(doorCategory);
			categoryButtons.Add(wallCategory);
			categoryButtons.Add(stairCategory);
			categoryButtons.Add(fenceCategory);
			categoryButtons.Add(refCategory);

			return categoryButtons;
		}

		/// <summary>
		/// SketchCam and the dimensioned tool take callbacks into this flyout (OnSketchCamClicked,
		/// ShowDimensionDialog), while the room tool sends a sketch message.
		/// </summary>
		private void AddRoomCategoryTools(CategoryButton roomCategory)
		{
			var sketchCamTool = new SketchCamTool(Resources.GetString(Resource.String.SKETCHCAM), Resource.Drawable.SketchCamTool, RS.SKETCHCAM, false, OnSketchCamClicked);
			roomCategory.AddToolToCategory(sketchCamTool);

			var dimensionedTool = new DimensionedTool(Resources.GetString(Resource.String.SKT_DIMENSIONED_ROOM), Resource.Drawable.sk_dimensioned_room, RS.DIMENSIONED, false, DimensionDialogType.Room, ShowDimensionDialog);
			roomCategory.AddToolToCategory(dimensionedTool);

			var roomTool = new Sketch2DTool(Resources.GetString(Resource.String.ROOM), Resource.Drawable.sk_room, RS.ROOM, true, MESSAGE_ID.SKE_ROOM);
			roomCategory.AddToolToCategory(roomTool);
			// The room tool is set as current directly. It is also the last tool added, so this
			// matches what the other helpers do with Count - 1.
			roomCategory.CurrentTool = roomTool;
		}

		private void AddRoofCategoryTools(CategoryButton roofCategory)
		{
			// The dimensioned roof tool opens a dialog through ShowDimensionDialog instead of
			// sending a RoofType.
			var roofDimTool = new DimensionedTool(Resources.GetString(Resource.String.DIMENSIONED_ROOF), Resource.Drawable.dimensioned_roof, RS.DIMENSIONED, false, DimensionDialogType.Roof, ShowDimensionDialog);
			roofCategory.AddToolToCategory(roofDimTool);

			var barrelTool = new RoofTool(Resources.GetString(Resource.String.BARREL), Resource.Drawable.barrel_roof, RS.BARREL, true, RoofType.Barrel);
			roofCategory.AddToolToCategory(barrelTool);

			var flatShedTool = new RoofTool(Resources.GetString(Resource.String.FLAT_SHED), Resource.Drawable.flatshed_roof, RS.FLAT_SHED, true, RoofType.Shed);
			roofCategory.AddToolToCategory(flatShedTool);

			// Turret is the only roof tool built with false for usesDoneMode.
			var turretTool = new RoofTool(Resources.GetString(Resource.String.TURRET), Resource.Drawable.turret_roof_large, RS.TURRET, false, RoofType.Turret);
			roofCategory.AddToolToCategory(turretTool);

			var partialHip = new RoofTool(Resources.GetString(Resource.String.ROOF_PARTIAL_HIP), Resource.Drawable.partial_hip_roof, RS.PARTIAL_HIP, true, RoofType.PartialHip);
			roofCategory.AddToolToCategory(partialHip);

			var dutchHip = new RoofTool(Resources.GetString(Resource.String.DUTCH_HIP), Resource.Drawable.dutch_hip_roof, RS.DUTCH_HIP, true, RoofType.DutchHip);
			roofCategory.AddToolToCategory(dutchHip);

			var halfHip = new RoofTool(Resources.GetString(Resource.String.HALFHIP), Resource.Drawable.halfhip_roof, RS.HALF_HIP, true, RoofType.HalfHip);
			roofCategory.AddToolToCategory(halfHip);

			// The "mobile hip" tool sends RoofType.Hip, so analytics log it as HipRoof.
			var mobileHip = new RoofTool(Resources.GetString(Resource.String.MOBILE_HIP), Resource.Drawable.mobile_hip_roof, RS.MOBILE_HIP, true, RoofType.Hip);
			roofCategory.AddToolToCategory(mobileHip);

			var gambrelTool = new RoofTool(Resources.GetString(Resource.String.GAMBREL), Resource.Drawable.gambrel_roof, RS.GAMBREL, true, RoofType.Gambrel);
			roofCategory.AddToolToCategory(gambrelTool);

			var gableTool = new RoofTool(Resources.GetString(Resource.String.GABLE), Resource.Drawable.gable_roof, RS.GABLE, true, RoofType.Gable);
			roofCategory.AddToolToCategory(gableTool);

			// Gable, the last tool added, becomes the roof category's current tool.
			roofCategory.CurrentTool = roofCategory.CategoryTools[roofCategory.CategoryTools.Count - 1];
		}

		private void AddStairCategoryTools(CategoryButton stairCategory)
		{
			var dimensionedTool = new DimensionedTool(Resources.GetString(Resource.String.DIMENSIONED_STAIR), Resource.Drawable.stair_dimensioned, RS.DIMENSIONED, false, DimensionDialogType.Stair, ShowDimensionDialog);
			stairCategory.AddToolToCategory(dimensionedTool);

			var stairTool = new Sketch2DTool(Resources.GetString(Resource.String.STAIRS), Resource.Drawable.sk_stair_free, RS.STAIRS, false, MESSAGE_ID.SKE_STAIRS);
			stairCategory.AddToolToCategory(stairTool);

			// The free stair tool is current, not the dimensioned one.
			stairCategory.CurrentTool = stairCategory.CategoryTools[stairCategory.CategoryTools.Count - 1];
		}

		// A category for fence segment and decks
		private void AddFenceCategoryTools(CategoryButton fenceCategory)
		{
			var impl = new Sketch2DTool(Resources.GetString(Resource.String.DECK), Resource.Drawable.deck_icon, RS.DECK, true, MESSAGE_ID.SKE_DECK);	//this is the sketch message to start drawing a deck
			fenceCategory.AddToolToCategory(impl);

			impl = new Sketch2DTool(Resources.GetString(Resource.String.FENCE), Resource.Drawable.sk_fence, RS.FENCE, true, MESSAGE_ID.SKE_FENCE);	//this is the sketch message to start drawing a fence segment
			fenceCategory.AddToolToCategory(impl);

			// Fence is added after deck, so fence is the current tool.
			fenceCategory.CurrentTool = fenceCategory.CategoryTools[fenceCategory.CategoryTools.Count - 1];
		}

		private void AddWallCategoryTools(CategoryButton wallCategory)
		{
			// Four wall tools are added, and the standard wall-opening tool, added last, becomes
			// current.
			var option = new Sketch2DTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_WALL_SQ_BREAK), Resource.Drawable.sk_square_break, RS.SKT_SQUARE_BREAK, false, MESSAGE_ID.SKE_BREAK);
			wallCategory.AddToolToCategory(option);

			option = new Sketch2DTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_WALL), Resource.Drawable.sk_wall, RS.SKT_WALL, true, MESSAGE_ID.SKE_WALL);
			wallCategory.AddToolToCategory(option);

			option = new Sketch2DTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_VERTEX), Resource.Drawable.sk_move_vertex, RS.VERTEX, false, MESSAGE_ID.MSG_VERTEX_OP);
			wallCategory.AddToolToCategory(option);

			// This tool takes its resource string from CoreRS rather than RS and sends the
			// add-wall-opening message.
			option = new Sketch2DTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_STANDARD_WALL), Resource.Drawable.wall_bubble_wiz_border, CoreRS.SKT_WOP_STANDARD, true, MESSAGE_ID.MSG_MODE_ADD_WALL_OPENING);
			wallCategory.AddToolToCategory(option);

			wallCategory.CurrentTool = wallCategory.CategoryTools[wallCategory.CategoryTools.Count - 1];
		}

		protected void AddReferenceGeometryCategoryTools(CategoryButton refCategory)
		{
			// The point and the area tool pass true and false for the same fourth argument,
			// matching how the other helpers mix the two.
			var impl = new Sketch2DTool(Resources.GetString(Resource.String.SK2D_REF_GEOMETRY_POINT), Resource.Drawable.point_trans, RS.POINT, true, MESSAGE_ID.SKE_REF_POINT);
			refCategory.AddToolToCategory(impl);

			impl = new Sketch2DTool(Resources.GetString(Resource.String.SK2D_REF_GEOMETRY_LINE), Resource.Drawable.reference_line, RS.LINE, false, MESSAGE_ID.SKE_REF_LINE);
			refCategory.AddToolToCategory(impl);

			impl = new Sketch2DTool(Resources.GetString(Resource.String.SKPROPDEF_SHAPE_LOSS_SKETCH_ALT_AREA), Resource.Drawable.brush_area, RS.AREA, false, MESSAGE_ID.EDIT_BULK_AREA);
			refCategory.AddToolToCategory(impl);

			impl = new Sketch2DTool(Resources.GetString(Resource.String.SK2D_REF_GEOMETRY_VOLUME), Resource.Drawable.bulk_volume, RS.VOLUME, false, MESSAGE_ID.EDIT_BULK_VOLUME);
			refCategory.AddToolToCategory(impl);

			// The feature flag changes the current tool as well as the tool count. With the flag
			// off there are four tools and the volume tool is current. With it on there are five
			// and the shape tool is current.
			if (CoolNewFeatures.IsOn(CoolNewFeature.ShapeLossReferenceGeometry))
			{
				// Uses the same label and icon as the area tool above, but a different RS value
				// and the ADD_SHAPE_TYPE message.
				impl = new Sketch2DTool(Resources.GetString(Resource.String.SKPROPDEF_SHAPE_LOSS_SKETCH_ALT_AREA), Resource.Drawable.brush_area, RS.SKPROPDEF_SHAPE, false, MESSAGE_ID.ADD_SHAPE_TYPE);
				refCategory.AddToolToCategory(impl);
			}

			refCategory.CurrentTool = refCategory.CategoryTools[refCategory.CategoryTools.Count - 1];
		}

		protected void AddDoorCategoryTools(CategoryButton doorCategory)
		{
			// Door tools take their strings from IRS and a DoorTypeID, while window tools use RS
			// and a WindowTypeID.
			var option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_OVERHEAD), Resource.Drawable.sk_door_overhead, IRS.SKT_DT_OVERHEAD, true, DoorTypeID.SKT_DT_OVERHEAD);
			doorCategory.AddToolToCategory(option);

			option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_GATE), Resource.Drawable.sk_door_gate, IRS.SKT_DT_GATE, true, DoorTypeID.SKT_DT_GATE);
			doorCategory.AddToolToCategory(option);

			option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_POCKET), Resource.Drawable.sk_door_pocket, IRS.SKT_DT_POCKET, true, DoorTypeID.SKT_DT_POCKET);
			doorCategory.AddToolToCategory(option);

			option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_SLIDING), Resource.Drawable.sk_door_slide, IRS.SKT_DT_SLIDING, true, DoorTypeID.SKT_DT_SLIDING);
			doorCategory.AddToolToCategory(option);

			option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BIFOLD), Resource.Drawable.sk_door_bi_fold, IRS.SKT_DT_BIFOLD, true, DoorTypeID.SKT_DT_BIFOLD);
			doorCategory.AddToolToCategory(option);

			option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_DUTCH), Resource.Drawable.sk_door_dutch, IRS.SKT_DT_DUTCH, true, DoorTypeID.SKT_DT_DUTCH);
			doorCategory.AddToolToCategory(option);

			option = new DoorTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_STANDARD_DOOR), Resource.Drawable.sk_door_standard, IRS.STANDARD, true, DoorTypeID.SKT_DT_STANDARD);
			doorCategory.AddToolToCategory(option);

			// The standard door, added last, is the door category's current tool.
			doorCategory.CurrentTool = doorCategory.CategoryTools[doorCategory.CategoryTools.Count - 1];
		}

		private void AddWindowCategoryTools(CategoryButton windowCategory)
		{
			// Only the standard window, added last and made current, is built with true for the
			// fourth argument.
			var option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BAY), Resource.Drawable.skt_hb_w_bay, RS.BAY, false, WindowTypeID.SKT_WT_BAY);
			windowCategory.AddToolToCategory(option);

			option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BAY_ROOF), Resource.Drawable.skt_hb_w_bayroof, RS.BAY_ROOF, false, WindowTypeID.SKT_WT_BAYWROOF);
			windowCategory.AddToolToCategory(option);

			option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BOW), Resource.Drawable.skt_hb_w_bow, RS.BOW, false, WindowTypeID.SKT_WT_BOW);
			windowCategory.AddToolToCategory(option);

			option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BOW_ROOF), Resource.Drawable.skt_hb_w_bowroof, RS.BOW_ROOF, false, WindowTypeID.SKT_WT_BOWWROOF);
			windowCategory.AddToolToCategory(option);

			option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BOX), Resource.Drawable.skt_hb_w_box, RS.BOX, false, WindowTypeID.SKT_WT_BOX);
			windowCategory.AddToolToCategory(option);

			option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_BOX_ROOF), Resource.Drawable.skt_hb_w_boxroof, RS.BOX_ROOF, false, WindowTypeID.SKT_WT_BOXWROOF);
			windowCategory.AddToolToCategory(option);

			option = new WindowTool(Resources.GetString(Resource.String.SK2DTOOL_ALT_STANDARD_WINDOW), Resource.Drawable.skt_hb_w_standard_depth, RS.STANDARD, true, WindowTypeID.SKT_WT_STANDARD);
			windowCategory.AddToolToCategory(option);

			windowCategory.CurrentTool = windowCategory.CategoryTools[windowCategory.CategoryTools.Count - 1];
		}

		/// <summary>
		/// Prefers the MainFlyoutToolbar list. If the layout lacks it, the FlyoutToolbar list is
		/// used and the viewer is told not to use the toolbar4 style.
		/// </summary>
		protected override FlyoutMenu.IFlyoutToolsViewer InitFlyoutToolsViewer()
		{
			bool useToolbar4 = true;
			var list = FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.MainFlyoutToolbar);
			if (list == null)
			{
				list = FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.FlyoutToolbar);
				useToolbar4 = false;
			}

			var viewer = new SketchToolbar(list, this, useToolbar4, Resource.Dimension.color_dimming_disabled);

			viewer.SetHasFadedEdges(true);	// This is a nice look, the button in the flyout are faded as you scroll
			return viewer;
		}

		#endregion Categories and Tools

		protected override void LogToolSelected(SketchToolData toolData)
		{
			// Every tool picked from this flyout is logged under the 2D perspective, which is the
			// only one RoofTool.LogSelected reports.
			toolData.LogSelected(Perspective.Perspective2d);
		}

		/// <summary>
		/// There are three outcomes. Without the sensors or a back camera, an error dialog is
		/// shown. On a listed model, or once the warning has been accepted before, camera
		/// permission is requested at once. Otherwise the unsupported-device confirmation opens.
		/// </summary>
		private void OnSketchCamClicked()
		{
			if (SketchCamIsAvailabile())
			{
				// SketchCamUnsupportedMsgShown is set in ClosbrimeRelCamWarning, so after the user
				// accepts the warning once, later taps skip straight to the permission request.
				if (IsSupportedDevice() || Preferences.Instance.SketchCamUnsupportedMsgShown)
				{
					SketchEditView.RequestPermission(Android.Manifest.Permission.Camera);
				}
				else
				{
					ConfirmSketchCam();
				}
			}
			else
			{
				// The error dialog has only an OK button and no handler attached, so it just
				// dismisses.
				XactMessageDialogFragment dialog = XactMessageDialogFragment.CreateDismissing(null, RS.ERROR_SKETCH_CAM_NOT_SUPPORTED, RS.OK);
				dialog.Show((Context as Android.Support.V7.App.AppCompatActivity)?.SupportFragmentManager, "SketchCamErrorDialog");
			}
		}

		/// <summary>
		/// An undo step is added on the sketch host before any dialog opens. That happens even for
		/// a type with no matching case, which leaves dialog null so nothing is shown.
		/// </summary>
		protected void ShowDimensionDialog(DimensionDialogType type)
		{
			ModelManager.CurrentProjectModel.WorkspaceController.IHost.AddUndo();

			SketchDimensionDialogFragment dialog = null;

			switch (type)
			{
				case DimensionDialogType.Roof:
					dialog = DimensionDialogs.CreatbrimeRelDimensionDialogFragment.CreateRoofDialog();
					break;
				case DimensionDialogType.Stair:
					dialog = DimensionDialogs.CreatbrimeRelDimensionDialogFragment.CreateStairDialog();
					break;
				case DimensionDialogType.Room:
					dialog = DimensionDialogs.CreatbrimeRelDimensionDialogFragment.CreateRoomDialog();
					break;
			}

			if (dialog != null)
			{
				// This casts Context directly. An InvalidCastException follows if it is not an
				// AppCompatActivity, where the SketchCam dialogs use a null-conditional cast
				// instead.
				dialog.Show(((Android.Support.V7.App.AppCompatActivity)Context).SupportFragmentManager, "com.fendanex.jalterel.SketchDimensionDialog");
			}

			// Runs whether or not a dialog was shown, so the dimensioned tool is cleared after
			// being tapped.
			ClearActiveTool();
		}

		private void ConfirmSketchCam()
		{
			// The dialog has Yes and No buttons, and only Yes has a handler, which moves on to the
			// measurement warning. No just dismisses, and the flag stays unset.
			XactMessageDialogFragment dialog = XactMessageDialogFragment.CreateDismissing(RC.GetStr("SKETCHCAM"), RC.GetStr("SKETCH_CAM_UNSUPPORTED"), RS.YES, RS.NO);
			dialog.OnPositiveButton = (Bundle bundle) =>
			{
				ClosbrimeRelCamWarning();
			};
			// This tag must equal SketchCamDevicesDialogTag. Otherwise OnAttachedToWindow cannot
			// find the dialog to reconnect its Yes handler.
			dialog.Show((Context as Android.Support.V7.App.AppCompatActivity)?.SupportFragmentManager, "ConfirmSketchCamDevicesDialog");
		}

		private const string SketchCamDevicesDialogTag = "ConfirmSketchCamDevicesDialog";

		private void ClosbrimeRelCamWarning()
		{
			var prop = Preferences.Instance;
			// The flag is saved before the dialog is even shown, so the unsupported-device warning
			// is not offered again even if this dialog is closed without OK.
			prop.SketchCamUnsupportedMsgShown = true;
			XactMessageDialogFragment dialog = XactMessageDialogFragment.CreateDismissing(RC.GetStr("SKETCHCAM"), RC.GetStr("SKETCH_CAM_VERIFY_MEASUREMENTS"), RS.OK);
			dialog.OnPositiveButton = (Bundle bundle) =>
			{
				SketchEditView.RequestPermission(Android.Manifest.Permission.Camera);
			};
			// This tag must equal SketchCamMeasurementsDialogTag for the OK handler to be
			// reconnected after reattachment.
			dialog.Show((Context as Android.Support.V7.App.AppCompatActivity)?.SupportFragmentManager, "ConfirmSketchCamPermissionsDialog");
		}
		private const string SketchCamMeasurementsDialogTag = "ConfirmSketchCamPermissionsDialog";

		private void SketchCamConfirmed(XactDialogFragment sender, int eventId)
		{
			SketchEditView.RequestPermission(Android.Manifest.Permission.Camera);
		}

		private bool SketchCamIsAvailabile()
		{
			// SketchCam needs a gyroscope, an accelerometer, a magnetic-field sensor and a
			// back-facing camera. If any sensor lookup returns null, or the camera lookup returns
			// -1, the result is false.
			var smgr = Context.GetSystemService(Context.SensorService) as SensorManager;

			if (smgr.GetDefaultSensor(SensorType.Gyroscope) == null ||
				smgr.GetDefaultSensor(SensorType.Accelerometer) == null ||
				smgr.GetDefaultSensor(SensorType.MagneticField) == null ||
				SketchCamActivity.GetBackFacingCameraID() == -1)
				return false;

			return true;
		}

		private bool IsSupportedDevice()
		{
			// Returns on the first match. Regex.IsMatch is not anchored, so a pattern can match
			// anywhere in Build.Model: "SM-G900F" matches the ".?SM\\-G900+" pattern because
			// "SM-G900" appears inside it.
			foreach (string model in SUPPORTED_MODELS_REGEX)
			{
				if (Regex.IsMatch(Build.Model, model))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each pattern is a regular expression, which is why the hyphens are escaped. A trailing
		/// "0+" allows one or more zeros at that point.
		/// </summary>
		private readonly string[] SUPPORTED_MODELS_REGEX = new string[]
		{
			".?GT\\-N80+", // samsung Galaxy Note 10.1 (2014) WiFi
			".?SM\\-G900+", // samsung Galaxy S5
			".?SM\\-P600+" // samsung Galaxy Tab S 10.5

		};

		/// <summary>
		/// Both lookups use the tag constants, and the handlers reattached here do the same things
		/// as the ones set in ConfirmSketchCam and ClosbrimeRelCamWarning.
		/// </summary>
		protected override void OnAttachedToWindow()
		{
			// Base attachment runs first, before any dialog lookup.
			base.OnAttachedToWindow();

			// see if we need to re-wire the yes/no buttons for the devices dialog if the user rotated the screen...
			var dialog = (((Context as Android.Support.V7.App.AppCompatActivity)?.SupportFragmentManager.FindFragmentByTag(SketchCamDevicesDialogTag)) as XactMessageDialogFragment);
			// Nothing is reconnected unless the dialog is currently held by the fragment manager
			// under that tag.
			if (dialog != null)
			{
				dialog.OnPositiveButton = (Bundle bundle) =>
				{
					ClosbrimeRelCamWarning();
				};
			}

			// see if we need to re-wire the OK button for the measurements dialog if the user rotated the screen...
			dialog = (((Context as Android.Support.V7.App.AppCompatActivity)?.SupportFragmentManager.FindFragmentByTag(SketchCamMeasurementsDialogTag)) as XactMessageDialogFragment);
			if (dialog != null)
			{
				dialog.OnPositiveButton = (Bundle bundle) =>
				{
					SketchEditView.RequestPermission(Android.Manifest.Permission.Camera);
				};
			}
		}
	}
}
