/*
 * A bindable chip for a filter bar. It carries display text, a payload value, a chip type and a
 * project status, and raises change notifications for selection, visibility and text so a view can
 * track them. The chip type drives both ExistingFilter and SearchType, which sort chips into
 * filter, search, action or other groups. SelectionAction is a slot for callers to fill; this
 * class does not invoke it.
 */
using System;
using System.Linq.Expressions;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.MP.ControlCenter.Data;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class FilterChipItem : PresenterBase
    {
        public Action<string> SelectionAction { get; set; }
        public Int32 FilterID { get; set; }
        public bool ExistingFilter => ChipType == FilterChipType.Status || ChipType == FilterChipType.Status;
        public string IconText { get; set; }
        public bool ShowIcon => !string.IsNullOrEmpty(IconText);
        public FilterChipType ChipType { get; set; }
        public int NumericChip => (int)ChipType;

        public FilterSearchType SearchType
        {
            get
            {
                // The ExistingFilter check runs before the switch, so a Status chip reports
                // Filter. Of the other types, None, SearchChip and ActionChip map to their
                // like-named search types, and any other chip type falls to Other.
                if (ExistingFilter) return FilterSearchType.Filter;
                switch (ChipType)
                {
                    case FilterChipType.None:
                        return FilterSearchType.None;

                    case FilterChipType.SearchChip:
                        return FilterSearchType.Search;

                    case FilterChipType.ActionChip:
                        return FilterSearchType.Action;

                    default:
                        return FilterSearchType.Other;
                }
            }
        }

        public ProjectStatus Status { get; set; }
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Unlike IsVisible, this raises a change on every set, even when the value is the
                // same as before.
                _isSelected = value;
                OnChange(() => IsSelected);
            }
        }

        private bool _isVisible;

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Setting the same value again does nothing. So the constructor's default of true
                // raises one change (the field starts false), while passing false raises none.
                if (value == _isVisible) return;
                _isVisible = value;
                OnChange("IsVisible");
            }
        }

        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnChange(() => Text);
            }
        }

        public object Value { get; set; }

        public object Data { get; private set; }

        /// <summary>
        /// Only Text raises a change here. Data and Value are assigned silently, and Data can be
        /// set only through this method.
        /// </summary>
        public void SetData(object data, object value, string text)
        {
            Data = data;
            Value = value;
            Text = text;
        }

        public string AutomationID { get; set; }

        /// <summary>
        /// Uses the text as the value too, so new FilterChipItem("Open", id, type) has Value "Open"
        /// and Text "Open".
        /// </summary>
        public FilterChipItem(string text, string automationId, FilterChipType type, ProjectStatus status = ProjectStatus.All, bool isVisible = true)
            : this(text, text, automationId, type, status, isVisible)
        {
        }

        public FilterChipItem(object value, string text, string automationId,
            FilterChipType type, ProjectStatus status = ProjectStatus.All, bool isVisible = true)
        {
            Value = value;
            Text = text;
            AutomationID = automationId;
            ChipType = type;
            Status = status;
            IsVisible = isVisible;
        }

        /// <summary>
        /// Returning Text lets list controls that have no item template show the chip's label.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
