/*
 * Saves selected sketch display toggles to Android SharedPreferences so they survive between
 * sessions. Each property reads its key with a fixed default. Setters are private, so values
 * change only through UpdatePreferenceForSketchMessage, which copies the controller's current mode
 * for a handled message into the matching key.
 */
using Android.Content;
using Sketch.Interface;
using Sketch.UI.Logic;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    // "model" for persisting the states of certain preferences
    public class SketchPreferenceModel
    {
        /// <summary>
        /// Keys in the SharedPreferences store. Renaming one leaves the value saved under the old
        /// key unread, and the property falls back to its default.
        /// </summary>
        const string LabelsKey = "PREF_LABELS";
        const string ShowAllMeasurementsKey = "PREF_MEASUREMENTS";
        const string MeasurementLockKey = "PREF_MEASURMENT_LOCKS";
        const string RoofAnnotationsKey = "PREF_ROOF_ANNOTATIONS";
        const string FootingsKey = "PREF_FOOTINGS";
        const string FramingKey = "PREF_FRAMING";
        const string ShowOutlineKey = "PREF_OUTLINE";

        ISharedPreferences _sharedPreferences;

        public bool ShowLabels
        {
            get
            {
                // Defaults when nothing is saved: labels and roof annotations on; measurements,
                // footings, framing and outline off.
                return _sharedPreferences.GetBoolean(LabelsKey, true);
            }
            private set
            {
                // Apply updates the in-memory preferences at once and writes them to disk in the
                // background.
                _sharedPreferences.Edit().PutBoolean(LabelsKey, value).Apply();
            }
        }

        public bool ShowAllMeasurements
        {
            get
            {
                return _sharedPreferences.GetBoolean(ShowAllMeasurementsKey, false);
            }
            private set
            {
                _sharedPreferences.Edit().PutBoolean(ShowAllMeasurementsKey, value).Apply();
            }
        }

        public bool ShowRoofAnnotation
        {
            get
            {
                return _sharedPreferences.GetBoolean(RoofAnnotationsKey, true);
            }
            private set
            {
                _sharedPreferences.Edit().PutBoolean(RoofAnnotationsKey, value).Apply();
            }
        }

        public bool ShowFootings
        {
            get
            {
                return _sharedPreferences.GetBoolean(FootingsKey, false);
            }
            private set
            {
                _sharedPreferences.Edit().PutBoolean(FootingsKey, value).Apply();
            }
        }

        public bool ShowFraming
        {
            get
            {
                return _sharedPreferences.GetBoolean(FramingKey, false);
            }
            private set
            {
                _sharedPreferences.Edit().PutBoolean(FramingKey, value).Apply();
            }
        }

        public ViewDetailOption ViewDetailType
        {
            get
            {
                // Detail type is stored as a single boolean: true means Outline, and false or
                // absent means Normal.
                if (_sharedPreferences.GetBoolean(ShowOutlineKey, false))
                {
                    return ViewDetailOption.Outline;
                }
                else
                {
                    return ViewDetailOption.Normal;
                }
            }
            private set
            {
                _sharedPreferences.Edit().PutBoolean(ShowOutlineKey, value == ViewDetailOption.Outline).Apply();
            }
        }

        public SketchPreferenceModel(ISharedPreferences sharedPreferences)
        {
            _sharedPreferences = sharedPreferences;
        }

        /// <summary>
        /// Must be called after the controller has handled sketchMessage, because each case stores
        /// controller.IsModeOn for it. Messages without a case, such as grid or the selective-view
        /// messages, are not saved.
        /// </summary>
        public void UpdatePreferenceForSketchMessage(IWorkspaceController controller, MESSAGE_ID sketchMessage)
        {
            switch (sketchMessage)
            {
                case MESSAGE_ID.SKE_SHOW_OBJECT_LABELS:
                    ShowLabels = controller.IsModeOn(sketchMessage);
                    break;
                case MESSAGE_ID.SKE_SHOW_MSR:
                    ShowAllMeasurements = controller.IsModeOn(sketchMessage);
                    break;
                case MESSAGE_ID.SKE_SHOW_ROOF_ANNOTATION:
                    ShowRoofAnnotation = controller.IsModeOn(sketchMessage);
                    break;
                case MESSAGE_ID.SKE_SHOW_FOOTINGS:
                    ShowFootings = controller.IsModeOn(sketchMessage);
                    break;
                case MESSAGE_ID.SKE_SHOW_FRAMING:
                    ShowFraming = controller.IsModeOn(sketchMessage);
                    break;
                case MESSAGE_ID.SET_VIEW_DETAIL_TYPE_WIREFRAME:
                    ViewDetailType = controller.IsModeOn(sketchMessage) ? ViewDetailOption.Outline : ViewDetailOption.Normal;
                    break;
                default:
                    break;
            }
        }
    }
}
