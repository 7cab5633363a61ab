/*
 * Pairs an XactSpinner with an XactEditText that appears only when the selected option is in a
 * caller-supplied list. The control registers itself as its spinner's listener. Each selection
 * updates the text field's visibility and title, then reports the spinner value, public position
 * and current typed text through OnSpinnerItemSelected. Options are always set in the spinner's
 * always-has-selection mode.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
    public class XactSpinnerWithEditText : XactControl, VelroFenSpinnerListener
    {
        private XactSpinner _spinner;
        private XactEditText _editText;
        private List<string> _optionsThatShowEditText;

        public string Title
        {
            get { return _spinner.Title; }
            set { _spinner.Title = value; }
        }

        public string SelectedOption
        {
            // Empty string while the spinner's hint row is selected.
            get { return _spinner.GetSelectedItem(); }
        }

        public OnItemSelectedDelegate OnSpinnerItemSelected { get; set; }

        public string OtherOptionText
        {
            get { return _editText.Text; }
            set { _editText.Text = value; }
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Compound; }
        }

        public delegate void OnItemSelectedDelegate(XactSpinnerWithEditText view, string spinnerValue, int spinnerPosition, string editTextValue);

        public XactSpinnerWithEditText(Context context) : base(context)
        {
            Initialize(context);
        }

        public XactSpinnerWithEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public XactSpinnerWithEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        protected void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            ((LayoutInflater) context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.XactSpinnerWithEditTextView, this, true);
            // Child order comes from the inflated layout, and the text field starts hidden until a
            // listed option is selected.
            _spinner = (XactSpinner) GetChildAt(0);
            _spinner.SetListener(this);
            _editText = (XactEditText) GetChildAt(1);
            _editText.Visibility = ViewStates.Gone;
        }

        public void SetOptions(List<string> options, List<string> optionsThatShowEditText)
        {
            // Stored before the options go in, so a selection callback raised by SetOptions
            // already sees the list.
            _optionsThatShowEditText = optionsThatShowEditText;
            // Uses the always-has-selection overload, and the spinner keeps its own copy of the
            // options.
            _spinner.SetOptions(options);
        }

        public void SetSelection(int selectedPosition)
        {
            // The position is public, as XactSpinner.SetSelection expects, and the text field is
            // refreshed here directly for the new selection.
            _spinner.SetSelection(selectedPosition);
            UpdateEditTextVisibility(_spinner.GetSelectedItem());
        }

        private void UpdateEditTextVisibility(string selectedValue)
        {
            // Does nothing until SetOptions supplies a list; matching is exact string equality,
            // and the selected value becomes the text field's title.
            if (_optionsThatShowEditText != null)
            {
                if (_optionsThatShowEditText.Contains(selectedValue))
                {
                    _editText.Visibility = ViewStates.Visible;
                    _editText.Title = selectedValue;
                }
                else
                {
                    _editText.Visibility = ViewStates.Gone;
                }
            }
        }

        public void OnItemSelected(XactSpinner view, string value, int position)
        {
            UpdateEditTextVisibility(value);
            if (OnSpinnerItemSelected != null)
            {
                // The field is hidden but not cleared, so text typed earlier is still passed after
                // a non-listed option is chosen.
                OnSpinnerItemSelected(this, value, position, OtherOptionText);
            }
        }

        public void OnDeselected(XactSpinner view)
        {
            // spinner always has a selection
        }
    }
}
