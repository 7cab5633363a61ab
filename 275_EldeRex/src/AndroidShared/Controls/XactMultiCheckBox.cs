/*
 * Shows a title above a grid of checkboxes built from option data and reports each toggle to one
 * listener. SetOptions defers its work to the UI queue. It then picks a column count from the
 * view's width and the option count, splits the options across the columns with earlier columns
 * taking any remainder, and creates one checkbox per option. Each checkbox carries its option in
 * its tag so the shared change handler can hand it back. Errors are signalled by switching the
 * title between its captured color and an error color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;
using Ixdalor.Helpers;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Interfaces;
using Math = System.Math;

namespace EldeRex.AndroidShared.Controls
{
    public class XactMultiCheckBox : XactControl, CompoundButton.IOnCheckedChangeListener, IErrorView
    {
        public interface VelroFenMultiCheckBoxListener
        {
            void OnCheckedChanged(XactMultiCheckBox multiChoiceView, MultiCheckboxOptionData answer, bool isChecked);
        }

        #region Private fields

        private ViewGroup _checkBoxColumnsContainer;
        private TextView _titleView;
        private VelroFenMultiCheckBoxListener _listener;
        private Color _titleColor;
        private Color _violationColor;

        #endregion

        #region Public Properties

        public string Title
        {
            set { _titleView.Text = value; }
        }

        public override DataEntryType DataEntryType => DataEntryType.Touch;

        #endregion

        #region Constructors

        public XactMultiCheckBox(Context context) : base(context)
        {
            Initialize(null);
        }

        public XactMultiCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public XactMultiCheckBox(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        #endregion Constructors

        #region Private methods

        /// <summary>
        /// Relies on the inflated layout's child order: the title at index 0 and the column
        /// container at index 1. The title's starting color is captured before any error so
        /// HideError can restore it.
        /// </summary>
        private void Initialize(IAttributeSet attrs)
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater?.Inflate(Resource.Layout.xact_multi_checkbox, this);

            _violationColor = new Color(ContextCompat.GetColor(Context, Resource.Color.errorTextColor));
            _titleView = (TextView)GetChildAt(0);
            _titleColor = new Color(_titleView.CurrentTextColor);
            _checkBoxColumnsContainer = (ViewGroup)GetChildAt(1);
            Orientation = Android.Widget.Orientation.Vertical;

            Title = GetXactTitle(attrs);
        }

        /// <summary>
        /// Sets the options for the multichoicecontainer to fill
        /// </summary>
        /// <param name="options">Options for the user</param>
        /// <param name="selectedOptionIdentifiers">Identifiers for all items currently selected</param>
        public void SetOptions(List<MultiCheckboxOptionData> options, List<string> selectedOptionIdentifiers)
        {
            // The work is posted to run later on the UI thread, where Width can reflect layout. If
            // Width is still 0, GetNumColumns falls back to one column and columnWidth is 0.
            Post(() =>
            {
                // The list is copied because the loop consumes it from the front with RemoveAt(0),
                // which leaves the caller's list intact.
                options = options.ToList();

                _checkBoxColumnsContainer.RemoveAllViews();

                int columnCount = GetNumColumns(options);
                int totalOptions = options.Count;
                // For example, 7 options over 3 columns give a base of 2 and 1 extra, so the
                // columns hold 3, 2 and 2 boxes. They are filled one column at a time in list
                // order.
                int baseOptionsPerColumn = totalOptions / columnCount;
                int extraOptionColumns = totalOptions % columnCount;
                int columnWidth = Width / columnCount;

                LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);

                for (int col = 0; col < columnCount; col++)
                {
                    ViewGroup column = GetColumn(inflater, columnWidth);
                    int numOptionInCol = baseOptionsPerColumn + (col < extraOptionColumns ? 1 : 0);
                    for (int i = 0; i < numOptionInCol; i++)
                    {
                        // Each box is built from the head of the remaining list, which RemoveAt(0)
                        // then drops. An option starts checked when its Identifier equals any
                        // selected identifier. Only the last box in a column gets no bottom
                        // margin.
                        var checkBox = GetCheckBox(options[0], columnWidth,
                                                   selectedOptionIdentifiers.Any(optionId =>
                                                                                     optionId ==
                                                                                     options[0].Identifier), i != numOptionInCol - 1);
                        column.AddView(checkBox);
                        options.RemoveAt(0);
                    }
                    _checkBoxColumnsContainer.AddView(column);
                }
            });
        }

        public void SetListener(VelroFenMultiCheckBoxListener listener)
        {
            _listener = listener;
        }

        private ViewGroup GetColumn(LayoutInflater inflater, int columnWidth)
        {
            var container = (ViewGroup)inflater.Inflate(Resource.Layout.measurements_list_container, null);
            container.LayoutParameters = new ViewGroup.LayoutParams(columnWidth, ViewGroup.LayoutParams.WrapContent);
            return container;
        }

        /// <summary>
        /// Checked is set before the change listener is attached, so the initial state never
        /// reaches the listener. Read-only options are shown disabled.
        /// </summary>
        private CheckBox GetCheckBox(MultiCheckboxOptionData option, int columnWidth, bool isChecked, bool hasBottomPadding)
        {
            var checkBox = new CheckBox(Context)
            {
                Text = option.Text,
                Enabled = !option.ReadOnly,
                Tag = new JavaObject<MultiCheckboxOptionData>(option)
            };
            var layoutParams = new LinearLayout.LayoutParams(columnWidth, LayoutParams.WrapContent);
            if (hasBottomPadding)
                layoutParams.BottomMargin = (int)Resources.GetDimension(Resource.Dimension.componentMinMargin);
            checkBox.LayoutParameters = layoutParams;
            checkBox.Checked = isChecked;
            checkBox.SetOnCheckedChangeListener(this);
            return checkBox;
        }

        /// <summary>
        /// Columns are capped at both the option count and what the width fits, with a floor of
        /// one. For example, a width of 1000 px with a 300 px minimum fits 3, so 2 options give 2
        /// columns.
        /// </summary>
        private int GetNumColumns(List<MultiCheckboxOptionData> options)
        {
            int maxColumns = GetMaxColumns(Width);
            int numOptions = Math.Min(options.Count, maxColumns);
            numOptions = numOptions == 0 ? 1 : numOptions; // prevent division by 0
            return numOptions;
        }

        private int GetMaxColumns(int width)
        {
            int minimumCheckboxWidth = (int)Resources.GetDimension(Resource.Dimension.minCheckboxWidth);
            return width / minimumCheckboxWidth;
        }

        #endregion

        #region Implemented interface methods

        /// <summary>
        /// Buttons whose tag is not the wrapped option data are ignored.
        /// </summary>
        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            var answer = buttonView.Tag as JavaObject<MultiCheckboxOptionData>;
            if (answer != null)
            {
                _listener?.OnCheckedChanged(this, answer.Value, isChecked);
            }

        }

        /// <summary>
        /// Only the title color changes; the message text is not displayed.
        /// </summary>
        public void ShowError(string msg)
        {
            _titleView.SetTextColor(_violationColor);
        }

        public void HideError()
        {
            _titleView.SetTextColor(_titleColor);
        }

        #endregion
    }
}
