/*
 * Presents a titled dropdown with an underline and an error line, wrapping an Android Spinner
 * whose adapter positions are shifted by one. Index 0 is treated as a hint row, and when the
 * selection state allows deselection, index 1 is a deselect row placed ahead of the options.
 * SetOptions builds the adapter and picks the starting row, and SelectItem keeps _cachedSelection
 * in step with the spinner. The item-selected callback turns raw indexes into public positions
 * (raw minus one) for the listener. Title visibility, error display and the enabled look are
 * refreshed as the selection and state change.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Android.Support.V4.Content;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.AndroidShared.Controls
{
    public class XactSpinner : XactControl, View.IOnClickListener, AdapterView.IOnItemSelectedListener, IErrorView
    {
        /// <summary>
        /// Returned by ItemToPosition for an item it cannot find; both SetSelection overloads
        /// ignore it.
        /// </summary>
        private const int InvalidPosition = -1;
        private const int NormalView = 0;
        private const int ErrorView = 1;
        /// <summary>
        /// Adapter index of the hint row and of the row after it, which is the deselect row when
        /// deselection is allowed and otherwise the first option.
        /// </summary>
        private const int HintItemIndex = 0;
        private const int NoneItemIndex = 1;

        private XactSpinnerAdapter _adapter;

        private Context _context;
        private Android.Widget.TextView _tvTitle;
        private Android.Widget.Spinner _spinner;

        /// <summary>
        /// Tells whether a deselect row exists; HasInitialDeselectedOption drops to
        /// AlwaysHasSelection once a real option is picked.
        /// </summary>
        private SpinnerSelectionState _state;

        private VelroFenSpinnerListener _listener;
        /// <summary>
        /// Adapter index, not public position, last selected through this control; public positions
        /// are this value minus one.
        /// </summary>
        private int _cachedSelection;
        private bool _hasHint;
        private TextView _errorText;
        private List<string> _options;
        private View _line;
        private Color _titleTextColor;
        private Color _selectedTextColor;
        private Color _hintTextColor;
        private Color _lineColor;
        private Color _colorControlNormal;
        private bool _useInvisibleTitle;

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Touch; }
        }

        public Func<string, string> DisplayTranslator { get; set; }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // The change check keeps ModifySpinnerAlpha calls alternating between disable and
                // enable, so its halving and doubling cancel out.
                if (base.Enabled != value)
                {
                    base.Enabled = value;
                    _spinner.Enabled = value;
                    ModifySpinnerAlpha(value);
                }
            }
        }

        public IEnumerable<string> Options { get { return _options; } }

        public Color SelectedTextColor
        {
            // Reads the adapter's colour once SetOptions has built one, otherwise the stored value
            // that SetOptions hands to the next adapter.
            get { return _adapter?.SelectedColor ?? _selectedTextColor; }
            set
            {
                _selectedTextColor = value;
                if (_adapter != null) _adapter.SelectedColor = value;
            }
        }

        public Color HintTextColor
        {
            get { return _adapter?.HintColor ?? _hintTextColor; }
            set
            {
                _hintTextColor = value;
                if (_adapter != null) _adapter.HintColor = value;
            }
        }

        public bool HideErrorOnItemSelected { get; set; }
        public bool HideErrorOnClick { get; set; } = true;

        public static string NoSelectionString
        {
            get { return "<" + RS.NO_SELECTION + ">"; }
        }

        public string Title
        {
            get { return _tvTitle.Text; }
            set
            {
                _tvTitle.Text = value;
                // The adapter shows the title as its hint text, and the title view's own
                // visibility depends on whether that hint row is showing.
                var adapter = (XactSpinnerAdapter) _spinner.Adapter;
                if (adapter != null) adapter.HintText = value;
                SetHintVisibilities();
            }
        }

        public bool HasHint
        {
            get { return _hasHint; }
            set
            {
                _hasHint = value;
                // Switching the hint on moves a control sitting on the deselect row to the hint
                // row, and switching it off moves it back; with AlwaysHasSelection, index 1 is a
                // real option and is left alone.
                if (value && _cachedSelection == NoneItemIndex && _state != SpinnerSelectionState.AlwaysHasSelection)
                {
                    SelectItem(HintItemIndex);
                }
                else if (!value && _cachedSelection == HintItemIndex)
                {
                    SelectItem(NoneItemIndex);
                }
            }
        }

        public override ControlSize Size
        {
            get { return base.Size; }
            set
            {
                base.Size = value;

                // Forces the spinner to repopulate with the view that has the right height (large or small)
                if (_spinner != null)
                {
                    // Copied first because SetOptions overwrites _cachedSelection with its own
                    // starting row.
                    var pos = _cachedSelection;
                    SetOptions(_options);
                    SelectItem(pos);
                }
            }
        }

        public XactSpinner(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public XactSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public XactSpinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        public void SetOptions(IList<string> options)
        {
            // Resets to AlwaysHasSelection with no deselect row, so this overload also drops any
            // earlier deselect state.
            SetOptions(new List<string>(options), SpinnerSelectionState.AlwaysHasSelection, "");
        }

        public void SetOptions(string[] options)
        {
            var optionsList = new List<string>(options);
            SetOptions(optionsList);
        }

        public void SetOptions(string[] options, SpinnerSelectionState state, string deselectText)
        {
            var optionsList = new List<string>(options);
            SetOptions(optionsList, state, deselectText);
        }

        public void SetOptions(List<string> options, SpinnerSelectionState state, string deselectText)
        {
            // Copies the list so the caller's list is not changed when the deselect text is
            // inserted.
            _options = new List<string>(options);
            _state = state;

            if (_state != SpinnerSelectionState.AlwaysHasSelection)
            {
                // The deselect text goes first in the list, so it lands at adapter index 1, after
                // the hint row.
                AddDeselectedItem(_options, deselectText);
            }

            if (_spinner != null)
            {
                // Large controls use the taller row layout; every size shares the platform
                // drop-down row.
                var rowLayout = Size == ControlSize.Large ? Resource.Layout.LargeSpinnerItem : global::Android.Resource.Layout.SimpleSpinnerItem;
                _adapter = new XactSpinnerAdapter(_context, rowLayout, _options, Title, DisplayTranslator, HintTextColor, SelectedTextColor);
                _adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
                _spinner.Adapter = _adapter;
            }

            // && binds tighter than ||, so this starts on index 1 when there is no hint, or when
            // every row is a real option and at least one exists; otherwise it starts on the hint
            // row. Example: with the hint on and options A and B, HasInitialDeselectedOption gives
            // index 0, the hint, while AlwaysHasSelection gives index 1, option A.
            if (!HasHint || _state == SpinnerSelectionState.AlwaysHasSelection && _options.Count != 0)
            {
                _cachedSelection = NoneItemIndex;
            }
            else
            {
                _cachedSelection = HintItemIndex;
            }

            SelectItem(_cachedSelection);
            SetHintVisibilities();
        }

        public void SetListener(VelroFenSpinnerListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Takes a public position, which counts from the row after the hint; -1 is ignored.
        /// Example: position 2 becomes adapter index 3.
        /// </summary>
        public void SetSelection(int position)
        {
            if (position == InvalidPosition)
            {
                return;
            }

            // With a hint, public position 0 maps to the hint row rather than the deselect row.
            if (HasHint && position + 1 == NoneItemIndex && _state != SpinnerSelectionState.AlwaysHasSelection)
            {
                position = HintItemIndex;
            }
            else
            {
                position += 1; // there is a blank item at index 0
            }
            SelectItem(position);
        }

        public void SetSelection(string item)
        {
            // Matches by the item's string form and skips the hint row; an unknown item leaves the
            // selection unchanged.
            var position = ItemToPosition(item);
            if (position == InvalidPosition)
            {
                return;
            }

            SelectItem(position);
        }

        public int GetSelectedItemPosition()
        {
            // Returns -1 while the hint row is selected; when a deselect row exists, 0 means that
            // row.
            return _cachedSelection - 1;
        }

        public string GetSelectedItem()
        {
            var selectedValue = string.Empty;
            // Gives an empty string when the spinner has no rows or the hint row is cached; with
            // the deselect row selected, its text is returned as the value.
            if (_spinner.Count != 0 && GetSelectedItemPosition() >= 0)
            {
                selectedValue = (string) _spinner.GetItemAtPosition(_cachedSelection);
            }
            return selectedValue;
        }

        public bool IsDeselectedOption()
        {
            // Reads the spinner's live position rather than _cachedSelection; index 0 or 1 counts
            // as deselected only when a deselect row exists.
            return _state != SpinnerSelectionState.AlwaysHasSelection && _spinner.SelectedItemPosition <= 1;
        }

        public void SetTitleTextColor(Color color)
        {
            _titleTextColor = color;
            _tvTitle?.SetTextColor(_titleTextColor);
        }

        protected void Initialize(Context context, IAttributeSet attrs)
        {
            // Runs while _spinner is still null; with _cachedSelection at its default of 0,
            // neither branch of the setter calls SelectItem.
            HasHint = true;
            HideErrorOnItemSelected = true;
            _context = context;
            Orientation = Android.Widget.Orientation.Vertical;
            ((LayoutInflater) context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.XactSpinnerView, this, true);

            // Attribute defaults are a grey title, hint and line and black selected text; the
            // array is recycled before the values are applied.
            var typedArray = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactSpinner);
            var spinnerDescription = typedArray.GetString(Resource.Styleable.XactSpinner_android_contentDescription);
            var titleColor = typedArray.GetColor(Resource.Styleable.XactSpinner_titleColor, ContextCompat.GetColor(context, Resource.Color.colorGreyDarkMedium));
            var selectedColor = typedArray.GetColor(Resource.Styleable.XactSpinner_selectedColor, (int)Color.Black);
            var hintColor = typedArray.GetColor(Resource.Styleable.XactSpinner_hintColor, ContextCompat.GetColor(context, Resource.Color.colorGreyDarkMedium));
            _useInvisibleTitle = typedArray.GetBoolean(Resource.Styleable.XactSpinner_useInvisibleTitle, false);
            _lineColor = typedArray.GetColor(Resource.Styleable.XactSpinner_lineColor, ContextCompat.GetColor(context, Resource.Color.colorGrey));
            typedArray.Recycle();
            SetTitleTextColor(new Color((int) titleColor));
            // No adapter exists yet, so these colours are only stored, and SetOptions later passes
            // them into the adapter.
            SelectedTextColor = selectedColor;
            HintTextColor = hintColor;

            // Theme lookup gives the whole control the platform's selectable background, so taps
            // on it show feedback.
            int[] attributes = { Android.Resource.Attribute.SelectableItemBackground, Android.Resource.Attribute.ColorControlNormal };
            var ta = Context.ObtainStyledAttributes(attributes);
            Background = ta.GetDrawable(0);
            _colorControlNormal = ta.GetColor(1, (int) Color.Black);
            ta.Recycle();

            SetOnClickListener(this);
            // Child order comes from the inflated layout: title, spinner, underline, error text.
            _tvTitle = (Android.Widget.TextView) GetChildAt(0);
            _spinner = (Android.Widget.Spinner) GetChildAt(1);
            _spinner.Clickable = true;
            _spinner.ContentDescription = spinnerDescription;
            // Selections made in the dropdown come back through OnItemSelected below.
            _spinner.OnItemSelectedListener = this;
            _line = GetChildAt(2);
            _line.SetBackgroundColor(_lineColor);
            _errorText = (TextView) GetChildAt(3);
            // Title is set only after _spinner exists, because its setter reads the spinner's
            // adapter.
            Title = GetXactTitle(attrs);
            SetHintVisibilities();
        }

        private void ModifySpinnerAlpha(bool enabled)
        {
            // Disabling multiplies each alpha by 0.5 and enabling multiplies it by 2.0, so one
            // disable followed by one enable returns, for example, 1.0 to 0.5 and back to 1.0.
            float alpha = enabled ? 2.0f : 0.5f;
            if (_spinner.SelectedView != null)
            {
                _spinner.SelectedView.Alpha *= alpha;
            }
            _spinner.Alpha *= alpha;
            // Mutate keeps the alpha change from reaching other drawables that share the same
            // state.
            var backgroundDrawable = _spinner.Background.Mutate();
            backgroundDrawable.Alpha = (int)(backgroundDrawable.Alpha * alpha);
            _line.Alpha *= alpha;
        }

        private string PositionToItem(int pos)
        {
            // Takes an adapter index, not a public position.
            return ((ArrayAdapter<string>) _spinner.Adapter).GetItem(pos);
        }

        private int ItemToPosition(string item)
        {
            // Starts at 1 so the hint row never matches; the first matching index wins.
            for (int i = 1; i < _spinner.Count; i++)
            {
                if (_spinner.GetItemAtPosition(i).ToString() == item)
                {
                    return i;
                }
            }
            return InvalidPosition;
        }

        private void SelectItem(int pos)
        {
            // Cache and spinner are set together, and other methods read the cache instead of
            // asking the spinner.
            _cachedSelection = pos;
            _spinner.SetSelection(pos);
        }

        private static void AddDeselectedItem(IList<string> options, string option)
        {
            // Insertion at list index 0 puts the row at adapter index 1, behind the hint row.
            options.Insert(HintItemIndex, option);
        }

        private void RemoveDeselectedItem()
        {
            // Only the initial-deselect state gives up its deselect row; the state then becomes
            // AlwaysHasSelection, so this acts at most once per SetOptions.
            if (_state == SpinnerSelectionState.HasInitialDeselectedOption)
            {
                ((ArrayAdapter) _spinner.Adapter).Remove(PositionToItem(NoneItemIndex));
                _state = SpinnerSelectionState.AlwaysHasSelection;
            }
        }

        private void SetHintVisibilities()
        {
            // The title view is hidden while the hint or deselect row shows, because the hint row
            // already displays the title; Invisible keeps its space and Gone collapses it.
            if (HasHint && IsDeselectedOption())
            {
                _tvTitle.Visibility = _useInvisibleTitle ? ViewStates.Invisible : ViewStates.Gone;
            }
            else
            {
                _tvTitle.Visibility = ViewStates.Visible;
            }
        }

        public void OnClick(View view)
        {
            if (HideErrorOnClick)
            {
                HideError();
            }
            // A click anywhere on the control opens the spinner's dropdown.
            _spinner.PerformClick();
        }

        void AdapterView.IOnItemSelectedListener.OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // A real option was picked while the initial deselect row still exists, and removing
            // that row shifts later rows up by one, so the index drops first. Example: the user
            // picks index 3, the row at index 1 is removed, the option is now index 2, and the
            // listener gets public position 1.
            if (_state == SpinnerSelectionState.HasInitialDeselectedOption && position > NoneItemIndex)
            {
                position -= 1;
                RemoveDeselectedItem();
                SelectItem(position);
                if (_listener != null)
                {
                    _listener.OnItemSelected(this, PositionToItem(position), position - 1);
                }
            }
            else if (_state != SpinnerSelectionState.AlwaysHasSelection && position <= NoneItemIndex)
            {
                // The hint or deselect row was chosen; with a hint, the deselect row snaps back to
                // the hint row before the listener hears of the deselection.
                if (HasHint && position == NoneItemIndex)
                {
                    SelectItem(HintItemIndex);
                }
                if (_listener != null)
                {
                    _listener.OnDeselected(this);
                }
            }
            else
            {
                // Plain selection: only the cache changes, because the spinner already shows this
                // row.
                _cachedSelection = position;
                if (_listener != null)
                {
                    _listener.OnItemSelected(this, PositionToItem(position), position - 1);
                }
            }
            if (HideErrorOnItemSelected)
            {
                HideError();
            }
            // Runs after any row removal or hint snap, so it sees the final position.
            SetHintVisibilities();
        }

        void AdapterView.IOnItemSelectedListener.OnNothingSelected(AdapterView parent)
        {
        }

        public void ShowError(string msg)
        {
            _errorText.Visibility = ViewStates.Visible;
            _errorText.Text = msg;
            // Title and underline turn the error colour; HideError restores the stored colours.
            _tvTitle.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.error)));
            _line.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.error)));
            _line.Invalidate();
        }

        public void HideError()
        {
            // Acts only while an error is showing, so it costs little on every click or selection.
            if (_errorText.Visibility == ViewStates.Visible)
            {
                _errorText.Visibility = ViewStates.Gone;
                _tvTitle.SetTextColor(_titleTextColor);
                _line.SetBackgroundColor(_lineColor);
                _line.Invalidate();
            }
        }
    }
}
