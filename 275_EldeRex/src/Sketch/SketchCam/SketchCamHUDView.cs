/*
 * Builds the SketchCam on-screen controls from the SketchcamHud layout and turns user input into
 * the host's callbacks. The corner, undo, complete and guide buttons call the matching Action
 * fields, while clear calls its Action only after a confirm dialog. Vertical drags on either half
 * of the screen tilt the renderer's left or right angle. Init inflates the layout and disables
 * undo, clear and complete; the reticle, preview size and click handlers wait for the first global
 * layout pass. Calibration runs from a measurement dialog through RoomBuilder back to
 * EndCalibrationMode, and coaching advances a chain of State objects on each corner tap.
 */
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Opengl;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
namespace EldeRex.Sketch.SketchCam
{
	using Shared.Res;
	using System;
	using System.Collections.Generic;
	using Jalterel.SketchCam.Shared;
	using EldeRex.AndroidShared.Dialogs;
	using EldeRex.AndroidShared.Utilities;

	
    public class SketchCamHUDView :  RelativeLayout, IMeasurementPickerDialogListener , ViewTreeObserver.IOnGlobalLayoutListener
    {
		#region Fields
		/// <summary>
		/// The confirm-clear dialog is shown under this tag, and ConfirmClearDlg finds it again by
		/// the same tag.
		/// </summary>
		const string CONFIRM_CLEAR_DIALOG_TAG = "EldeRex.sketchcam.SketchCamHUDView.ConfirmClearDialog";

		/// <summary>
		/// Maps each help TextView id to its text; SetupHelp fills it and ToggleHelp walks it.
		/// </summary>
		public Dictionary<int, string> HELP_TEXTVIEWS;

		private GuideLines _gl;
		private ImageView _previewView;
		private ImageButton _setCornerButton;
		/// <summary>
		/// Found in IsOkToWalk, which Init calls, so the calibration methods can set its visibility
		/// later.
		/// </summary>
		private ImageView _walkSignal;

		private ImageButton _completeButton;
		private ImageButton _undoButton;
		private ImageButton _guideButton;
		private ImageButton _clearButton;
		private SensorManager _sensorManager;
		/// <summary>
		/// Drives the guide button's on/off toggle; entering or leaving calibration resets it to
		/// false to match the Guides(false) call made there.
		/// </summary>
		private bool _guidesOn = false;
		private bool _savedUndoBtnState;
		private bool _savedCompleteBtnState;
		private Android.Graphics.Point _previewSize;
		public bool IsInCalibrationMode = false;
		public bool IsInCoachingMode = false;

		/// <summary>
		/// Host callbacks; the click handlers check each for null before invoking it.
		/// </summary>
		public Action AddCorner;
		public Action Cancel;
		public Action Clear;
		public Action Complete;
		public Action EndCalibration;
		public GetQuaternionDelegate GetQuaternion;
		public Action Undo;
		public Action<bool> Guides;
		public SketchCamRenderer GLRenderer { get; set; }

		/// <summary>
		/// Last pointer position of the drag in progress; PanTouchBegan leaves at most one
		/// non-null, chosen by the half of the view the touch began in.
		/// </summary>
		PointF _leftTouch, _rightTouch;
		private TextView tv_gyroscopevalues;
		#endregion

		#region Constructors
		public SketchCamHUDView(Context context)
			: base(context)
		{
			Init(context, null);
		}

		public SketchCamHUDView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Init(context, attrs);
		}

		public SketchCamHUDView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}
		#endregion

		private void Init(Context context, IAttributeSet attrs)
		{
			// Inflating with this as root attaches the layout's views to this layout, so
			// FindViewById on this finds them later.
			View view = Inflate(context, Resource.Layout.SketchcamHud, this);

			_previewView = view.FindViewById<ImageView>(Resource.Id.sketchcamHud_PreviewView);
			_setCornerButton = view.FindViewById<ImageButton>(Resource.Id.sketchcamHud_Corner);
			_completeButton = view.FindViewById<ImageButton>(Resource.Id.sketchcamHud_Complete);
			_undoButton = view.FindViewById<ImageButton>(Resource.Id.sketchcamHud_Undo);
			_guideButton = view.FindViewById<ImageButton>(Resource.Id.sketchcamHud_Guide);
			_clearButton = view.FindViewById<ImageButton>(Resource.Id.sketchcamHud_Clear);
			tv_gyroscopevalues = FindViewById<TextView>(Resource.Id.gyroscopeValues);

			RelativeLayout helpView = view.FindViewById<RelativeLayout>(Resource.Id.sketchcamHud_Help_RootView);
			helpView.Visibility = ViewStates.Gone;

			// OnGlobalLayout removes this listener on its first call, so the size-dependent setup
			// there runs once.
			ViewTreeObserver.AddOnGlobalLayoutListener(this);

			// Looks up _walkSignal and starts it hidden.
			IsOkToWalk(true);

			// Undo, clear and complete start disabled and dimmed until the host enables them.
			SetUndoEnabled(false);
			SetCompleteEnabled(false);

			SetupHelp();
		}

        public void SetupHelp()
		{
			HELP_TEXTVIEWS = new Dictionary<int, string>
			{
				{ Resource.Id.sketchcamHud_Help_ClearAll, RS.CLEAR_ALL },
				{ Resource.Id.sketchcamHud_Help_PreviewSketch, RS.SKETCH_PREVIEW },
				{ Resource.Id.sketchcamHud_Help_Corner, RS.MARK_CORNER },
				{ Resource.Id.sketchcamHud_Help_CompletbrimeRel, RS.MOBILE_COMPLETE },
				{ Resource.Id.sketchcamHud_Help_Guide, RS.GUIDES },
				{ Resource.Id.sketchcamHud_Help_Undo, RS.UNDO },
				{ Resource.Id.sketchcamHud_Help_Instructions, RS.PLAY_INSTRUCTION_VIDEO }
			};

			foreach (var item in HELP_TEXTVIEWS)
			{
				TextView textView = FindViewById<TextView>(item.Key);
				if (textView != null)
				{
					var tf = Typeface.CreateFromAsset(Context.Assets, "fonts/danielbd.ttf");

					textView.SetTypeface(tf, TypefaceStyle.Bold);
					// Help texts start invisible; ToggleHelp reveals them.
					textView.Visibility = ViewStates.Invisible;
					textView.Text = item.Value;
				}
			}
		}

		bool _helpIsShown = false;
        /// <summary>
        /// One shared flag is flipped and applied to every help view, so they show or hide
        /// together; ids with no view in the layout are skipped.
        /// </summary>
        public void ToggleHelp()
        {
            _helpIsShown = !_helpIsShown;

			foreach (var item in HELP_TEXTVIEWS)
			{
				TextView textView = FindViewById<TextView>(item.Key);
				if (textView != null)
				{
					textView.Visibility = _helpIsShown ? ViewStates.Visible : ViewStates.Invisible;
				}
			}
        }

        /// <summary>
        /// Down must be consumed for Android to deliver the following Move and Up events; other
        /// actions, such as Cancel, return false.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
		{
			PointF position = new PointF(e.GetX(), e.GetY());
			if (e.Action == MotionEventActions.Down)
			{
				PanTouchBegan(position);
				return true;
			}
			if (e.Action == MotionEventActions.Move)
			{
				PanTouchChanged(position);
				return true;
			}
			if (e.Action == MotionEventActions.Up)
			{
				PanTouchEnded(position);
				return true;
			}
			return false;
		}

		void PanTouchEnded(PointF touch)
		{
			// Only logs which half the finger lifted on; the angles were already changed during
			// Move.
			if (touch.X < Width / 2)
			{
				System.Console.WriteLine("Adjusted Left Guide Line"); ;
			}
			else
			{
				System.Console.WriteLine("Adjusted Right Guide Line"); ;
			}
		}

		void PanTouchBegan(PointF touch)
		{
			// The half of the view where the touch starts decides which angle the drag adjusts;
			// the other side's stored point is cleared.
			if (touch.X < Width / 2)
			{
				_leftTouch = touch;
				_rightTouch = null;
			}
			else
			{
				_rightTouch = touch;
				_leftTouch = null;
			}
		}

		void PanTouchChanged(PointF touch)
		{
			// If the finger crosses the midline, the side it is now on has no stored point, so
			// neither branch runs and the angle stops changing.
			if (touch.X < Width / 2 && _leftTouch != null)
			{
				int change = (int)(_leftTouch.Y - touch.Y);
				// Dragging down adds to LeftAngle: from Y 100 to Y 110, change is -10, so 10/4
				// adds 2. Integer division truncates, so a change of 3 adds 0 while the stored
				// point still moves on.
				GLRenderer.LeftAngle += ((0 - change) / 4);
				_leftTouch = touch;
			}
			else if (touch.X >= Width / 2 && _rightTouch != null)
			{
				int change = (int)(_rightTouch.Y - touch.Y);
				// The right side has the opposite sign: dragging up from Y 110 to Y 100 gives
				// change 10 and adds 2 to RightAngle.
				GLRenderer.RightAngle += (change / 4);
				_rightTouch = touch;
			}
		}

        private void AddReticle()
        {
            // Needs this view's laid-out size, which is why OnGlobalLayout calls this rather than
            // Init.
            int centerX = Width / 2;
            int centerY = Height / 2;

            _gl = new GuideLines(Context);
			_gl.CenterX = centerX;
			_gl.CenterY = centerY;
			AddView(_gl);
        }

        /// <summary>
        /// _gl exists only after AddReticle has run in OnGlobalLayout.
        /// </summary>
        public void MoveReticle(int verticleChange, int horizontalChange)
        {
			_gl.CenterY += verticleChange;
			_gl.CenterX += horizontalChange;
        }

        private void SizeButtonsToScreen()
		{
			var layout = _previewView.LayoutParameters;
			_previewView.LayoutParameters = layout;
			_previewSize = new Android.Graphics.Point(layout.Width, layout.Height);
		}

		/// <summary>
		/// Scales both sides by the same factor only when taller than maxHeight: 1920x1080 with max
		/// 540 gives factor 0.5 and 960x540. Otherwise the size is returned unchanged.
		/// </summary>
		static Android.Graphics.Point GetSizeForMaxHeight(int origWidth, int origHeight, int maxHeight)
		{
			if (origHeight > maxHeight)
			{
				float scaleFactor = (float)maxHeight / (float)origHeight;
				int newWidth = Convert.ToInt32(origWidth * scaleFactor);
				int newHeight = Convert.ToInt32(origHeight * scaleFactor);
				return new Android.Graphics.Point(newWidth, newHeight);
			}
			return new Android.Graphics.Point(origWidth, origHeight);
		}

		/// <summary>
		/// Called from OnGlobalLayout, whose listener removes itself, so each handler is attached
		/// once.
		/// </summary>
		private void AttachButtonEvents()
		{
			_setCornerButton.Click += HandleSetCorner;
			_undoButton.Click += HandleUndoButtonClick;
			_clearButton.Click += HandleClearButtonClick;
			SetUndoEnabled(false);
			_guideButton.Click += HandleGuideButtonClick;
			_completeButton.Click += HandleCompleteButtonClick;
		}

        public void OnGlobalLayout()
        {          
			// Removed before the other steps so a layout pass they trigger does not run this
			// again.
			ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

			AddReticle();

			SizeButtonsToScreen();

			AttachButtonEvents();
        }
      

        private void HandleCalibrationButtonClick(object sender, EventArgs e)
		{
			StartCalibration();
		}

		private void HandleCompleteButtonClick(object sender, EventArgs e)
		{
			if( Complete != null)
				Complete();		
		}


		private void HandleUndoButtonClick(object sender, EventArgs e)
		{
			if (Undo != null)
				Undo();
		}

		private void HandleClearButtonClick(object sender, EventArgs e)
		{
			// While a confirm dialog with this tag is still in the fragment manager, further taps
			// do nothing.
			if (ConfirmClearDlg == null)
			{
				XactMessageDialogFragment dlg = XactMessageDialogFragment.CreateDismissing(null, RS.PROCEED_TO_CLEAR_WALLS, RS.OK, RS.CANCEL);
				dlg.OnPositiveButton = (bundle) => OnClearConfirm();
				dlg.Show(((AppCompatActivity)Context).SupportFragmentManager, CONFIRM_CLEAR_DIALOG_TAG);
			}
		}

		private void OnClearConfirm()
		{
			if (Clear != null)
			{
				Clear();
				// Complete is disabled only when a Clear handler exists and has run.
				SetCompleteEnabled(false);
			}
		}

		private void HandleGuideButtonClick(object sender, EventArgs e)
		{
			if (_guidesOn)
				_guidesOn = false;
			else
				_guidesOn = true;

			if(Guides != null)
				Guides(_guidesOn);
		}

        public void HandleSetCorner(object sender, EventArgs e)
        {
            // The corner is added before the coaching state advances, so the next step sees the
            // new corner.
            if(AddCorner != null)
				AddCorner();

            // StartCoaching sets State; EndCoaching and EndCalibrationMode clear it. While it is
            // set, each corner tap moves to the next step and lets that step update this view and
            // RoomBuilder.
            if (State != null)
            {
                State = State.Next;
                State.Handle(this, RoomBuilder);
            }
        }

		public void IsOkToWalk(bool isOK)
		{		
			// Looked up again on each call; with no such view in the layout the method does
			// nothing.
			_walkSignal = FindViewById<ImageView>(Resource.Id.sketchcamHud_WalkSignal);
			if (_walkSignal == null)
			{
				return;
			}
		
			// OK hides the signal; not OK shows it with the warning icon.
			if (isOK)
			{
				_walkSignal.Visibility = ViewStates.Invisible;
			}
			else
			{
				_walkSignal.Visibility = ViewStates.Visible;
				_walkSignal.SetImageResource(Resource.Drawable.ic_warning);
			}
		}

		public void ShowOverlay(string filename, bool fullScreen = false)
        {
		}

        public void ShowButtonOverlay(bool coaching, int stateNum)
        {
        }

        public void HideOverlay()
        {
		}

        public void HideButtonOverlay()
        {
		}

        /// <summary>
        /// Pairs with RestoreButtonEnabledState, which EndCoaching calls to put undo and complete
        /// back as they were.
        /// </summary>
        public void SaveButtonEnabledState()
        {
			_savedUndoBtnState = _undoButton.Enabled;
			_savedCompleteBtnState = _completeButton.Enabled;
        }

        public void RestoreButtonEnabledState()
        {
			_undoButton.Enabled = _savedUndoBtnState;
			_completeButton.Enabled = _savedCompleteBtnState;
        }


		MeasurementPickerDialog PickerDlg { get; set; }

		/// <summary>
		/// The picker's result comes back through OnDone or OnCancel below, with this view as
		/// listener.
		/// </summary>
		public void StartCalibration()
		{
			RoomBuilder.SetOldInformation();
			MeasurementPickerDialogData data = new MeasurementPickerDialogData();
			int callerId = 0;
            data.Max = 18000.0;
            data.Min = 2.0;
            data.Title = RS.CALIBRATE;
			data.IsInteger = false;
			data.Explanation = RS.USE_TAPE_MEASURE + "\n" + RS.ENTER_DIMENSION_BELOW;
			data.IsMetric = AndroidShared.ModelManager.CurrentProjectModel.EstimateData.EstimateDoc.Info.IsMetric;
            // The stored height is multiplied by 1524 here and OnDone divides by 1524, so the
            // value round-trips: height 1.0 shows 1524, and entering 3048 passes "2".
            data.Value = AndroidShared.Preferences.Instance.SketchCamHeight * 1524.0;

			PickerDlg = MeasurementPickerDialog.Create(callerId, data);
			PickerDlg.SetListener(this);
			PickerDlg.Show(((AppCompatActivity)Context).SupportFragmentManager, "SKETCHCAM_CALIBRATION_TAG");
		}

        void IMeasurementPickerDialogListener.OnDone(int callerId, MeasurementPickerDialogData data)
        {
            RoomBuilder.SetEnteredWalMagnitude((data.Value / 1524.0).ToString());
            PickerDlg.Dismiss();
            // Calibration mode starts only after a value is confirmed, and EndCalibrationMode is
            // then handed to RoomBuilder as its CalibrationHandle.
            EnterCalibrationMode();
            RoomBuilder.CalibrationHandle = EndCalibrationMode;
		}

        void IMeasurementPickerDialogListener.OnCancel(int callerId)
        {
			PickerDlg.Dismiss();
		}

		/// <summary>
		/// Hides the editing buttons and the walk signal, turns the guides off and keeps _guidesOn
		/// in step with that.
		/// </summary>
		public void EnterCalibrationMode()
        {
            Guides(false);
			RoomBuilder.CalibrationMode = true;
			_guidesOn = false;
			_completeButton.Visibility = ViewStates.Invisible;
			_undoButton.Visibility = ViewStates.Invisible;
			_clearButton.Visibility = ViewStates.Invisible;
			_guideButton.Visibility = ViewStates.Invisible;
			IsInCalibrationMode = true;
			_walkSignal.Visibility = ViewStates.Invisible;

			SetDisplayMessage(RS.AIM_AT_TARGET, ToastLength.Long, true);
		}

		public void ExitCalibrationMode()
		{
			IsInCalibrationMode = false;
			HideOverlay();
			HideButtonOverlay();

			_completeButton.Visibility = ViewStates.Visible;
			_undoButton.Visibility = ViewStates.Visible;
			_clearButton.Visibility = ViewStates.Visible;
			_guideButton.Visibility = ViewStates.Visible;

			Guides(false);
			_guidesOn = false;
			_walkSignal.Visibility = ViewStates.Invisible;

			// The host is told before RoomBuilder leaves calibration mode.
			if (EndCalibration != null)
			{
				EndCalibration();
			}
			RoomBuilder.CalibrationMode = false;
		}

		/// <summary>
		/// Calibrates the camera height first, then drops any coaching state, disables undo and
		/// complete, clears the room and restores the normal controls.
		/// </summary>
		public void EndCalibrationMode()
		{
            RoomBuilder.CalibrateCameraHeight();
            RoomBuilder.CalibrationMode = false;
			State = null;

			SetUndoEnabled(false);
			SetCompleteEnabled(false);

			if (Clear != null)
			{
				Clear();
			}

			// Force is passed, so this toast skips the calibration check in SetDisplayMessage.
			SetDisplayMessage(RS.CALIBRATION_SUCCESSFUL, ToastLength.Short, true);
			ExitCalibrationMode();
		}
		public void SetDisplayMessage(string message)
		{
			SetDisplayMessage(message, ToastLength.Short, false);
		}

        /// <summary>
        /// While RoomBuilder is calibrating, messages are only logged unless force is true.
        /// </summary>
        public void SetDisplayMessage(string message, ToastLength toast, bool force)
        {
			if ((force || !RoomBuilder.CalibrationMode))
            {
				UiDisplayUtil.MakeBottomToast(Context, message, toast).Show();
			}
			else
            {
                System.Console.WriteLine ( "Skipping message: " + message);
            }
        }

        /// <summary>
        /// The first coaching step runs at once; later steps follow corner taps.
        /// </summary>
        public void StartCoaching()
        {
            IsInCoachingMode = true;

            State = new CoachingState1();
            State.Handle(this, RoomBuilder);
        }

        public void EndCoaching()
        {
            State = null;
            IsInCoachingMode = false;
            RestoreButtonEnabledState();
        }

        public void DisplayAngles(double cornerAngle, double userOrientationAngle)
        {
        }

        public void DisplayLastAngle(double lastAngle)
        {
        }

        public void DisplayCameraHeight(double height)
        {
       	}

        public void DisplayDeviceDistanceFromUser(double distance)
        {
        }

		public void DisplayDistances(RoomBuilder roombuilder)
		{
		}

		/// <summary>
		/// Splits decimal feet into whole feet and inches: 5.5 becomes "label 5' 6.000\"".
		/// </summary>
		private static string FormatFeetInch(string label, double len)
		{
			int feetWhole = (int)len;
			double inches = (len - (double)feetWhole) * 12;
			return string.Format("{0} {1}' {2:N3}\"", label, feetWhole, inches);
		}

		public void ClearMeasurements()
		{
		}

		public void DisplayRollPitchYaw(double roll, double pitch, double yaw)
		{
		}

		public void SetCompleteEnabled(bool enabled)
		{
			_completeButton.Enabled = enabled;
			// An alpha of 70 out of 255 dims the disabled icon.
			_completeButton.ImageAlpha = enabled ? 255 : 70;
		}

		/// <summary>
		/// Undo and clear are enabled and dimmed together.
		/// </summary>
		public void SetUndoEnabled(bool enabled)
		{
			_clearButton.Enabled = enabled;
			_undoButton.Enabled = enabled;
			_undoButton.ImageAlpha = enabled? 255 : 70;
			_clearButton.ImageAlpha = enabled ? 255 : 70;

		}

		XactMessageDialogFragment ConfirmClearDlg
		{
			// Looks the dialog up by its tag in the activity's fragment manager, returning null
			// when none is showing.
			get { return ((AppCompatActivity)Context).SupportFragmentManager.FindFragmentByTag(CONFIRM_CLEAR_DIALOG_TAG) as XactMessageDialogFragment; }
		}

		public State State { get; set; }

		public RoomBuilder RoomBuilder { get; set; }

		public global::Sketch.Sys.Rect DefaultPreviewLocation { get; set; }

		public SensorManager SensorMgr
		{
			get { return _sensorManager; }
			set { _sensorManager = value; }
		}
		public Android.Graphics.Point PreviewSize
		{
			get { return _previewSize; }
			set { _previewSize = value; }
		}
		public delegate Jalterel.SketchCam.Shared.Quaternion GetQuaternionDelegate();
	}
}
