/*
 * Steps of the SketchCam on-screen guidance, one class per step. Each Handle call updates the
 * SketchCamHUDView's overlay image, button overlay and instruction text, and some steps set
 * TouchToNext. Next returns the step that follows, and null ends a chain. The calibration steps
 * run CalibrationState1, CalibrationState2, then InputMeasurementsState. CalibrationState5 leads
 * to EndCalibrationState. The coaching steps run CoachingState1 through CoachingState5, then
 * CoachingEndState. Next builds a new object on every read, so values one step sets in Handle do
 * not carry over to the next.
 */
using OpenTK;
using Jalterel.SketchCam.Shared;

namespace EldeRex.Sketch.SketchCam
{
    #region Create Room Sequence
    public abstract class State
    {
        /// <summary>
        /// Set by some steps in Handle. CalibrationState2 uses it as the base of its instruction
        /// text.
        /// </summary>
        public string HelpMessage { get; set; }

        /// <summary>
        /// Set to true in Handle by steps that advance on a screen tap. Steps that never set it
        /// keep the default of false.
        /// </summary>
        public bool TouchToNext { get; set; }

        public abstract void Handle(SketchCamHUDView view, RoomBuilder builder);

        /// <summary>
        /// Each read builds a new state object. Null means the sequence ends after this step.
        /// </summary>
        public abstract State Next { get; }

        /// <summary>
        /// Passes the image path to the view with false as the second argument. With no path, null
        /// is passed through.
        /// </summary>
        public void ShowOverlay(SketchCamHUDView view, string filename = null)
        {
            view.ShowOverlay(filename, false);
        }

        public void ShowInstructionBox(SketchCamHUDView view, string inst)
        {
            view.SetDisplayMessage(inst);
        }
        public void ShowButtonOverlay(SketchCamHUDView view, bool coaching, int stateNum)
        {
            view.ShowButtonOverlay(coaching, stateNum);
        }

        /// <summary>
        /// Besides hiding the overlay, this restores the view's button-enabled state.
        /// </summary>
        public void HideOverlay(SketchCamHUDView view)
        {
            view.HideOverlay();
            view.RestoreButtonEnabledState();
        }

        public void HideButtonOverlay(SketchCamHUDView view)
        {
            view.HideButtonOverlay();
        }
    }

    #endregion Create Room Sequence

    #region Calibration Sequence

    public class CalibrationState1 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            TouchToNext = true;

            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/calib_01.png");
            ShowInstructionBox(view, "To calibrate, you will need to tell your iPad the distance from a point on the floor to a corner of a wall, where it meets the floor.\n(Tap screen to continue)");
        }

        public override State Next
        {
            get { return new CalibrationState2(); }
        }
    }

    public class CalibrationState2 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            // Set before the instruction box line because that line appends the tap hint to this
            // text.
            HelpMessage = "Aim the target at a corner, and press the “Mark Corner” button.";

            ShowButtonOverlay(view, false, 4);
            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/calib_04.png");
            ShowInstructionBox(view, HelpMessage+ "\n(Tap screen to continue)");
        }

        public override State Next
        {
            get { return new InputMeasurementsState(); }
        }
    }
    /// <summary>
    /// Handle does nothing and Next is null, so the chain that starts at CalibrationState1 stops at
    /// this step.
    /// </summary>
    public class InputMeasurementsState : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
        }

        public override State Next
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Following Next from CalibrationState1 never reaches this step.
    /// </summary>
    public class CalibrationState5 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            HideButtonOverlay(view);

            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/calib_07.png");
            ShowInstructionBox(view, "Calibration Successful!\nFor most accurate measurements, consistently hold the iPad at the same height it was held during calibration.");
            TouchToNext = true;
        }

        public override State Next
        {
            get { return new EndCalibrationState(); }
        }
    }

    public class EndCalibrationState : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            // The view's State is cleared before EndCalibrationMode is called on it.
            view.State = null;
            view.EndCalibrationMode();
        }

        public override State Next
        {
            get { return null; }
        }
    }

    #endregion Calibration Sequence

    #region Coaching Sequence

    public class CoachingState1 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/coach_01.png");
            ShowInstructionBox(view, "Stand where you can mark both corners of the first wall while standing in place.");
            TouchToNext = true;
        }

        public override State Next
        {
            get { return new CoachingState2(); }
        }
    }

    public class CoachingState2 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/coach_02.png");
            ShowButtonOverlay(view, true, 2);
            ShowInstructionBox(view, "Aim the target where the walls meet the floor and press the “Mark Corner” button.");
            TouchToNext = true;
        }

        public override State Next
        {
            get { return new CoachingState3(); }
        }
    }

    public class CoachingState3 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/coach_04.png");
            ShowButtonOverlay(view,true, 4);
            ShowInstructionBox(view, "Pivot in place to mark the second corner.");
            TouchToNext = true;
        }

        public override State Next
        {
            get { return new CoachingState4(); }
        }
    }

    public class CoachingState4 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/coach_03.png");
            ShowInstructionBox(view, "Repeat process, moving clockwise, until all walls have been captured. Reposition as needed to get the best shot of each wall.");
            TouchToNext = true;
        }

        public override State Next
        {
            get { return new CoachingState5(); }
        }
    }

    public class CoachingState5 : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            ShowOverlay(view, "Images/Project/Sketch/InteriorSensing/coach_05.png");
            ShowButtonOverlay(view, true, 5);
            ShowInstructionBox(view, "Press the “Complete” button after marking the final corner to view your sketch.");
            TouchToNext = true;
        }

        public override State Next
        {
            get { return new CoachingEndState(); }
        }
    }

    /// <summary>
    /// Both overlays are hidden before EndCoaching is called, and HideOverlay also restores the
    /// buttons' enabled state.
    /// </summary>
    public class CoachingEndState : State
    {
        public override void Handle(SketchCamHUDView view, RoomBuilder builder)
        {
            HideOverlay(view);
            HideButtonOverlay(view);
            view.EndCoaching();

        }

        public override State Next
        {
            get { return null; }
        }
    }

    #endregion Coaching Sequence
}
