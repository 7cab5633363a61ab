// Written for this project: the SketchCam measuring screen as its callers name it: SketchEditView
// starts it (extra StartCalibration, "True"/"False"), Sketch2DFlyout offers the tool only when
// GetBackFacingCameraID finds a back camera. The camera-and-sensor measuring itself needs a device this host lacks.
using Android.App;
using Android.Hardware;
using Android.OS;
using Android.Support.V7.App;

namespace EldeRex.Sketch.SketchCam
{
    [Activity(Label = "SketchCamActivity")]
    public class SketchCamActivity : AppCompatActivity
    {
        public const string StartCalibrationExtra = "StartCalibration";

        /// <summary>The id of the first back-facing camera, or -1 when there is none.</summary>
        public static int GetBackFacingCameraID()
        {
            var cameraInfo = new Camera.CameraInfo();
            for (var i = 0; i < Camera.NumberOfCameras; ++i)
            {
                Camera.GetCameraInfo(i, cameraInfo);
                if (cameraInfo.Facing == CameraFacing.Back)
                    return i;
            }
            return -1;
        }

        /// <summary>Without a back camera there is nothing to measure with: the screen closes unanswered.</summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GetBackFacingCameraID() == -1)
            {
                SetResult(Result.Canceled);
                Finish();
            }
        }
    }
}
