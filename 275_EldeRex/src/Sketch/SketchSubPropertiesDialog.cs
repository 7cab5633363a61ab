/*
 * Shows every visible property that shares a sub-group with one chosen property, except that
 * property itself, and writes the user's edits back to them. Create puts the chosen PropID in the
 * arguments bundle, Initialize reads it back (preferring the copy OnPause kept), and
 * LoadProperties builds one row per property from a fresh SketchPropertiesLoader. Each row calls
 * back into this dialog through one of its listener interfaces. Check boxes, spinners and the
 * room-label field change the property directly, while clickable measure rows open a
 * MeasurementPickerDialog whose OnDone writes the value. After a change PropertyChangeDelegate is
 * invoked, and spinner and picker changes also rebuild every row.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.Res;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.Utilities;
using View = Android.Views.View;

namespace EldeRex.Sketch
{
    public class SketchSubPropertiesDialog : XactDialogFragment, VelroFenSpinnerListener, VelroFenCheckBoxListener, VelroFenTextViewListener, IMeasurementPickerDialogListener, VelroFenEditTextFocusListener
    {
        private SketchPropertiesLoader _loader;
        private PropID _propId;

        private const string TagId = "SketchSubPropertiesDialog";
        public ISketchSubPropertiesDialogListener Listener { get; set; }
        public HandlePropertyChangeDelegate PropertyChangeDelegate { get; set; }

        /// <summary>
        /// PropID copied in OnPause; it lives only in this field, not in a saved-instance bundle,
        /// so it is only used if this same fragment instance runs Initialize again.
        /// </summary>
        private Bundle _savedData;
        private LinearLayout _container;

        /// <summary>
        /// Tag of the picker shown by the text-view click, kept so OnDone and OnCancel can dismiss
        /// that same dialog.
        /// </summary>
        private string _measurementPickerDialogTag;

        /// <summary>
        /// Raised once for each spinner the last LoadProperties built; OnItemSelected swallows that
        /// many selection callbacks before it treats one as a user change.
        /// </summary>
        ReferenceCounter _refCounter = new ReferenceCounter();

        private SketchSubPropertiesDialog() { }
			
        private SketchSubPropertiesDialog(string title)
          : base(Resource.Layout.FullScreenPopupWindow, title, RS.BTN_DONE, null, null)
        {
        }

        /// <summary>
        /// The PropID travels under the "PropID" key, the same key UpdateData reads and OnPause
        /// writes; the constructors are private, so this is the way to get an instance.
        /// </summary>
        public static SketchSubPropertiesDialog Create(PropID propId, string title)
        {
            var newDialog = new SketchSubPropertiesDialog(title);
            var args = new Bundle();
            args.PutInt("PropID", (int)propId);
            newDialog.Arguments = args;
            return newDialog;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            UniqueStringId = TagId;

            // The PropID kept by OnPause wins over the original arguments.
            if (_savedData != null)
            {
                UpdateData(_savedData);
            }
            else
            {
                UpdateData(Arguments);
            }

            _container = view.FindViewById<LinearLayout>(Resource.Id.container);
            // Needs _propId and _container set first, since it looks up the chosen property and
            // fills that container.
            LoadProperties();
        }


        public override void OnPositiveButton()
        {
            // Clearing focus makes a focused edit field lose focus, which is when OnFocusChange
            // writes its typed text back to the property.
            GetContentView().ClearFocus();
        }

        public override void Dismiss()
        {
            base.Dismiss();

            // The listener is told only after the base dismissal has run; with no listener set,
            // closing is silent.
            if (Listener != null)
            {
                Listener.OnDone();
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            var data = new Bundle();
            data.PutInt("PropID", (int)_propId);
            _savedData = data;
        }
			
        private void UpdateData(Bundle bundle)
        {
            _propId = (PropID)bundle.GetInt("PropID");
        }
			
        void VelroFenTextViewListener.OnClick(XactTextView view)
        {
            var propId = (PropID)view.GetTag("PropID");
            var prop = _loader.GetProperty(propId);

            // Only measure and decimal rows open a picker; clicks on rows of any other type do
            // nothing.
            if (prop.PropType == PROP_TYPE.MEASURE_W_OPT ||
                prop.PropType == PROP_TYPE.MEASURE ||
                prop.PropType == PROP_TYPE.DECIMAL)
            {
                var pickerData = new MeasurementPickerDialogData(prop, null, null);
                // Metric slope values are stored in degrees but edited as a slope; OnDone converts
                // the result back with SlopeToDegree.
                if (pickerData.IsMetric && pickerData.IsSlope)
                {
                    pickerData.Value = SysCore.DegreesToSlope(pickerData.Value);
                }

                // The PropID is passed as the caller id so OnDone can find which property the
                // picked value belongs to.
                var dialog = MeasurementPickerDialog.Create((int)view.GetTag("PropID"), pickerData);
                dialog.SetListener(this);
                _measurementPickerDialogTag = dialog.UniqueStringId;

                DialogFragmentPresenter.Show(this.FragmentManager, _measurementPickerDialogTag, dialog);
            }
        }

        private void LoadProperties()
        {
            // A new loader is built on every rebuild, so later GetProperty calls return this
            // loader's property objects.
            _loader = new SketchPropertiesLoader(this.Activity, false);

            // The count restarts at zero before new spinners are added, since all old views are
            // removed below.
            _refCounter.Reset();

            _container.RemoveAllViews();

            var selProp = _loader.GetProperty(_propId);

            // Invisible properties are skipped as well as the chosen one.
            foreach (Property prop in _loader.GetPropertiesFromSubGroup(selProp.SubGroup))
            {
                // skip current prop
                if (prop.ID == selProp.ID || prop.Visible == false)
                    continue;

                switch (prop.PropType)
                {
                    case PROP_TYPE.YESNO:
                        {
                            var view = _loader.CreateCheckBox(prop, this);
                            _container.AddView(view);
                            break;
                        }

                    case PROP_TYPE.MEASURE_W_OPT:
                    case PROP_TYPE.MEASURE:
                        {
                            // MeasureWithOpt values get a spinner for the option plus a text view
                            // for the measurement; plain measures get only the text view.
                            if (prop.ValueType == typeof(MeasureWithOpt))
                            {
                                _refCounter.Add();

                                var valueView = _loader.CreateSpinnerMeasureWithOpt(prop, this);
                                _container.AddView(valueView);
                                var measureView = _loader.CreateTextView(prop, true, this);
                                _container.AddView(measureView);
                            }
                            else
                            {
                                var measureView = _loader.CreateTextView(prop, true, this);
                                _container.AddView(measureView);
                            }


                            break;
                        }

                    default:
                        {
                            // The room label is edited in place as a decimal number, limited to
                            // the property's decimal places, and committed on focus loss.
                            if ((PropID)prop.ID == PropID.ID_ROOM_LABEL)
                            {
                                var inputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                                var filters = new[] { new DecimalPlacesInputFilter(prop.DecimalPlaces) };
                                var miscView = _loader.CreateEditText(prop, filters, this, inputType);
                                _container.AddView(miscView);
                            }
                            else
                            {
                                // Every other type is shown read-only: no listener is passed, so
                                // clicks reach no handler here.
                                var miscView = _loader.CreateTextView(prop, false);
                                miscView.Clickable = true;
                                _container.AddView(miscView);
                            }

                            break;
                        }
                }
            }
        }

        void IMeasurementPickerDialogListener.OnDone(int callerId, MeasurementPickerDialogData data)
        {
            var prop = _loader.GetProperty((PropID)callerId);
            // A MeasureWithOpt keeps its option and only takes the new number; other values are
            // replaced outright, converted from slope back to degrees for metric slopes.
            if (prop.Value is MeasureWithOpt measure)
                prop.Value = measure.ModifyValue(data.Value);
            else
                prop.Value = (data.IsMetric && data.IsSlope) ? SysCore.SlopeToDegree(data.Value) : data.Value;

            DialogFragmentPresenter.Dismiss(this.FragmentManager, _measurementPickerDialogTag);

            this.PropertyChangeDelegate?.Invoke(prop);

            // Rebuilding refreshes every row, since one change may alter the values shown for
            // other properties.
            LoadProperties();
        }

        void IMeasurementPickerDialogListener.OnCancel(int callerId)
        {
            DialogFragmentPresenter.Dismiss(this.FragmentManager, _measurementPickerDialogTag);
        }
			
        void VelroFenSpinnerListener.OnItemSelected(XactSpinner view, string value, int position)
        {
            // Example: after a rebuild with two MeasureWithOpt spinners the count is 2, so the
            // next two selection callbacks only decrease it and change nothing.
            if (_refCounter.GetCount() > 0 )
            {
                _refCounter.Remove();
                return;
            }

            var propId = (PropID)view.GetTag("PropID");
            Property prop = _loader.GetProperty(propId);

            // The tag maps each displayed item text to the value it stands for; a selected text
            // missing from the map throws KeyNotFoundException.
            var dict = (Dictionary<string, object>)view.GetTag("PropValues", new Dictionary<string, object>());

            object oldValue;
            // For MeasureWithOpt only the option part changes and OptChanged is set, even when the
            // same option is picked again.
            if (prop.ValueType == typeof(MeasureWithOpt))
            {
                var mWithOpt = (MeasureWithOpt)prop.Value;
                oldValue = mWithOpt.OptValue;
                mWithOpt.OptValue = dict[value];
                mWithOpt.OptChanged = true;
                prop.Value = mWithOpt;
            }
            else
            {
                oldValue = prop.Value;
                prop.Value = dict[value];
            }

            // The delegate and rebuild run only when the selected value differs from the old one,
            // compared with the old value's Equals.
            if (!oldValue.Equals(dict[value]))
            {
                this.PropertyChangeDelegate?.Invoke(prop);
                LoadProperties();
            }
        }

        void VelroFenSpinnerListener.OnDeselected(XactSpinner view)
        {
        }

        public void OnClick(XactCheckBox view)
        {
            var propId = (PropID)view.GetTag("PropID");
            var prop = _loader.GetProperty(propId);

            // The property is written and announced only when the box state differs from its
            // current boolean value; no rebuild follows.
            if (view.Checked != Convert.ToBoolean(prop.Value))
            {
                prop.Value = view.Checked;
                this.PropertyChangeDelegate?.Invoke(prop);
            }

        }

        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            // Text is only committed on focus loss; text that does not parse as a double in the
            // current culture leaves the property unchanged, while "2.5" becomes
            // MeasureWithOpt(2.5, true).
            if (!hasFocus)
            {
                var propId = (PropID)sender.GetTag("PropID");
                var prop = _loader.GetProperty(propId);
                if (!string.Equals(sender.Text, prop.Value) && 
                    double.TryParse(sender.Text, out double newValue))
                {
                    prop.Value = new MeasureWithOpt(newValue, true);
                    this.PropertyChangeDelegate?.Invoke(prop);
                }
            }
        }
    }
}
