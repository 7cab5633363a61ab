/*
 * Base model for a paged setup shell: it keeps the ordered Pages, the current page position, the
 * shell buttons' visibility and layout, and click delegates. Moving to a different valid page, by
 * index or by header, calls the abstract OnPageChange with that page's header, which subclasses
 * implement; ForcePageRefresh calls it again for the current page. PagesReadOnly and TreeChanged
 * changes are reported through internal events.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Core.MP.ViewModel;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>
    /// SetupShellModel
    /// </summary>
    public abstract class SetupShellModel : IModel
    {
        #region Constants and Fields

        public const string PATH_SEPARATOR = "\\";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupShellModel"/> class.
        /// </summary>
        protected SetupShellModel()
        {
            // This runs before Pages exists; it works only because 0 equals the initial index, so
            // the setter's first comparison fails and Pages.Count is never read while Pages is
            // still null.
            CurrentPageIndex = 0;
            Pages = new ObservableCollection<SetupShellPage>();
            CancelButtonVisibility = Visibility.Visible;
            NextButtonVisibility = Visibility.Visible;
            OkButtonVisibility = Visibility.Visible;
            PreviousButtonVisibility = Visibility.Visible;
            OkCancelHelpButtonAlignment = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupShellModel"/> class.
        /// </summary>
        protected SetupShellModel(bool isReadOnly) : this()
        {
            PagesReadOnly = isReadOnly;
        }

        #endregion

        #region Delegates

        public delegate object GetPageDelegate(string pageName);

        #endregion

        #region Events

        internal event Action TreeChanged;
        internal event Action PagesReadOnlyChanged;

        #endregion

        #region Properties

        protected internal int CurrentPageIndex
        {
            get { return _curPageIndex; }
            set
            {
                // Ignores the same index and anything outside 0 to Pages.Count - 1; e.g. with 3
                // pages, 3 or -1 leave the index as is and no page change is raised.
                if (value != _curPageIndex && Pages.Count > value && value >= 0)
                {
                    _curPageIndex = value;
                    this.OnPageChange(Pages[value].Header);
                }
            }
        }
        private int _curPageIndex;

        public string CurrentPage
        {
            get { return Pages.Count <= 0 ? string.Empty : Pages[CurrentPageIndex].Header; }

            set
            {
                // A header not found gives -1, which the index setter rejects, so the current page
                // stays as it was.
                int index = Pages.IndexOf(value);
                this.CurrentPageIndex = index;
            }
        }

        public GetPageDelegate GetPage { get; set; }
        public ObservableCollection<SetupShellPage> Pages { get; set; }

        public bool PagesReadOnly
        {
            get { return _pagesReadOnly; }
            protected internal set
            {
                // Raises PagesReadOnlyChanged only on a real change; assigning the same value is
                // silent.
                if (_pagesReadOnly != value)
                {
                    _pagesReadOnly = value;
                    PagesReadOnlyChanged?.Invoke();
                }
            }
        }
        private bool _pagesReadOnly;

        /// <summary>
        /// These bool wrappers map false to Collapsed rather than Hidden, so a hidden button takes
        /// no layout space, and they read true only for Visible.
        /// </summary>
        public bool CancelButtonIsVisible { get { return CancelButtonVisibility == Visibility.Visible; } set { CancelButtonVisibility = value ? Visibility.Visible : Visibility.Collapsed; } }
        public bool NextButtonIsVisible { get { return NextButtonVisibility == Visibility.Visible; } set { NextButtonVisibility = value ? Visibility.Visible : Visibility.Collapsed; } }
        public bool OkButtonIsVisible { get { return OkButtonVisibility == Visibility.Visible; } set { OkButtonVisibility = value ? Visibility.Visible : Visibility.Collapsed; } }
        public bool PreviousButtonIsVisible { get { return PreviousButtonVisibility == Visibility.Visible; } set { PreviousButtonVisibility = value ? Visibility.Visible : Visibility.Collapsed; } }
        public bool PageHostIsVisible { get; set; }
        public bool PageHostWithoutScrollViewerIsVisible { get; set; }
        internal Visibility CancelButtonVisibility { get; private set; }
        internal Visibility NextButtonVisibility { get; private set; }
        internal Visibility OkButtonVisibility { get; private set; }
        public HorizontalAlignment OkCancelHelpButtonAlignment { get; set; }
        public FlowDirection OkCancelHelpFlowDirection { get; set; }
        internal Visibility PreviousButtonVisibility { get; private set; }
        public string OkBtnContent { get; set; }
        public ButtonListModel AddlButtonList { get; set; }

        #region Delegates

        internal Action OnCancelButtonClick;

        internal Action OnNextButtonClick;

        internal Action OnOkButtonClick;

        internal Action OnPreviousButtonClick;

        internal Action OnUserResetButtonClick;

        #endregion
        #endregion

        #region Protected Methods

        protected abstract void OnPageChange(string pageName);

        #endregion

        #region Internal Methods

        internal void ForcePageRefresh()
        {
            // Calls OnPageChange directly because setting CurrentPageIndex to its current value
            // would be ignored; with no pages it passes an empty string.
            this.OnPageChange(CurrentPage);
        }

        #endregion
        #region Methods

        /// <summary>
        ///     fix RIA bug of not handling treeview selection changes after INV (fires the treeview's event)
        /// </summary>
        protected void OnTreeChanged()
        {
            if (TreeChanged != null)
                TreeChanged();
        }

        /// <summary>
        /// Builds a path using streamlined parentPath and childPath.
        /// </summary>
        /// <param name="parentPath">parentPath as its name suggests</param>
        /// <param name="childPath">childPath as its name suggests</param>
        /// <returns>example: parent=xyz\axf, child=ax, returns: xyz\axf\ax</returns>
        public static string BuildPath(string parentPath, string childPath)
        {
            // Joins the two parts with a single backslash and no trimming, so a parent already
            // ending in a backslash, such as a\ with child b, gives a\\b, and a null part acts as
            // empty: BuildPath(null, "b") gives \b.
            return parentPath + PATH_SEPARATOR + childPath;
        }

        #endregion
    }
}
