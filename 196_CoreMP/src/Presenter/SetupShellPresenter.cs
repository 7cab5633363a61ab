#region Using Directives

using System;
using Core.MP.Model;
using Core.Sys;
using Core.MP.ViewModel;
using System.Collections.ObjectModel;
using System.Windows;
using Core.MP.Presenter.UI.Extended;
using Core.Data.Res;
using Core.MP.Model.UI.Extended;

#endregion // Using Directives

namespace Core.MP.Presenter
{
    /// <summary>
    /// Presenter for a Model of type M. 
    /// </summary>
    /// <remarks>PURPOSE:  To Provide a Setup Dialog Shell.</remarks>
    /// <typeparam name="M">The type of which the Model is an instance.</typeparam>
    public class SetupShellPresenter<M> : Sys.Presenter<M> where M : SetupShellModel
    {
        /// <summary>
        /// Initializes a new instance of the SetupShellPresenter class.
        /// </summary>
        /// <param name="model">The model instance with which this presenter is associated.</param>
        public SetupShellPresenter(M model)
            : base(model)
        {
            // Preference options exist only when the model also implements the preference setting
            // interface; otherwise the presenter stays null and ShowPreferenceApplicationOptions
            // reports false.
            IPreferenceApplicationSettingModel prefAppSettingModel = model as IPreferenceApplicationSettingModel;
			if (prefAppSettingModel != null)
			{
				this.PreferenceApplicationSettingPresenter = new PreferenceApplicationSettingPresenter(prefAppSettingModel);
				// The preference presenter's reset click is routed through OnUserReset, so it
				// reaches whatever handler is set on the model at click time.
				this.PreferenceApplicationSettingPresenter.OnUserResetButtonClick += this.OnUserReset;
			}

            (model).TreeChanged += () =>
                {
                    // A tree change can replace both the page list and the selected page, so both
                    // bindings are refreshed together.
                    this.OnChange("Pages");
                    this.OnChange("CurrentPage");
                };
            (model).PagesReadOnlyChanged += () =>
                {
                    this.OnChange("PagesReadOnly");
                };

            // Commands are created once here and never replaced, except OkCommand, whose setter is
            // public.
            CancelCommand = new RelayCommand(OnCancel);
            NextCommand = new RelayCommand(OnNext);
            OkCommand = new RelayCommand(OnOk);
            PreviousCommand = new RelayCommand(OnPrevious);
        }

        /// <summary>
        /// Gets the presenter for the application preference settings, if the model supports them.
        /// </summary>
        public PreferenceApplicationSettingPresenter PreferenceApplicationSettingPresenter { get; private set; }
        /// <summary>
        /// True only when the model supports application preference settings.
        /// </summary>
        public bool ShowPreferenceApplicationOptions
        {
            get { return null != this.PreferenceApplicationSettingPresenter; }
        }

        /// <summary>
        /// This is a mechanism to refire observables on the SetupShellPresenter.
        /// </summary>
        /// <remarks>
        /// <para />
        /// I grant, this seems to fly in the face of the way it should be done.  But, it is requried because of the way
        /// that the Shell gets its DataContext.
        /// </remarks>
        public SetupShellPresenter<M> CurrentData
        {
            // Returns this same instance, so a binding to CurrentData re-reads every presenter
            // property through one path.
            get { return this; }
        }

        /// <summary>
        /// Receives the current page name after MoveDown or MoveUp; when it is null, moving only
        /// changes the page index.
        /// </summary>
        public System.Action<string> CurrentPageChanged { get; set; }

        /// <summary>
        /// Notifies the view that all properties have changed and refreshes the pages.
        /// </summary>
        public override void Initialized()
        {
            // All Dependencies are fired.

            // -------------------------------------------------------------------------------------------------
            // IMPORTANT!!! - Presentation Layer Objects MUST fire Observables that notifies the associated View 
            //                objects to the DataContext change.
            this.OnChange(String.Empty);

            // Forces a page refresh when there are pages to show.
            if (this._model.Pages.Count > 0)
                this._model.ForcePageRefresh();
        }

        /// <summary>
        /// Raised by OnTakeFocus so a view can move keyboard focus into the dialog.
        /// </summary>
        public event Action TakeFocus;

        public void OnTakeFocus()
        {
            SysAction.RunAction(this.TakeFocus);
        }

        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        public RelayCommandBase CancelCommand { get; private set; }

        /// <summary>
        /// Gets the NextCommand.
        /// </summary>
        public RelayCommandBase NextCommand { get; private set; }

        /// <summary>
        /// Gets the OkCommand.
        /// </summary>
        public RelayCommandBase OkCommand { get; set; }

        /// <summary>
        /// Gets the PreviousCommand.
        /// </summary>
        public RelayCommandBase PreviousCommand { get; private set; }

        /// <summary>
        /// Gets/sets a delegate to get the page to be displayed.
        /// </summary>
        public SetupShellModel.GetPageDelegate GetPage
        {
            // Reads from and writes to the model directly; the presenter keeps no copy.
            get { return _model.GetPage; }
            set { _model.GetPage = value; }
        }

        /// <summary>
        /// Gets the OnCancelButtonClick.
        /// </summary>
        public System.Action OnCancelButtonClick
        {
            get { return _model.OnCancelButtonClick; }
            set { _model.OnCancelButtonClick = value; }
        }

        /// <summary>
        /// Gets/sets the OnNextButtonClick.
        /// </summary>
        public System.Action OnNextButtonClick
        {
            get { return _model.OnNextButtonClick; }
            set { _model.OnNextButtonClick = value; }
        }

        /// <summary>
        /// Gets/sets the OnOkButtonClick.
        /// </summary>
        public System.Action OnOkButtonClick
        {
            get { return _model.OnOkButtonClick; }
            set { _model.OnOkButtonClick = value; }
        }

        /// <summary>
        /// Gets/sets the OnPreviousButtonClick.
        /// </summary>
        public System.Action OnPreviousButtonClick
        {
            get { return _model.OnPreviousButtonClick; }
            set { _model.OnPreviousButtonClick = value; }
        }

        /// <summary>
        /// Gets/sets the OnUserResetButtonClick.
        /// </summary>
        public System.Action OnUserResetButtonClick
        {
            get { return _model.OnUserResetButtonClick; }
            set { _model.OnUserResetButtonClick = value; }
        }

        /// <summary>
        /// Gets/sets the current page title.
        /// </summary>
        public string CurrentPage
        {
            get { return _model.CurrentPage; }
            set { _model.CurrentPage = value; }
        }

        /// <summary>
        /// Gets/sets the definition of the pages to be displayed.
        /// </summary>
        public ObservableCollection<SetupShellPage> Pages
        {
            get { return _model.Pages; }
            // Only this setter raises Pages itself; changes made in the model show up through
            // TreeChanged instead.
            set { _model.Pages = value; OnChange("Pages"); }
        }

        /// <summary>
        /// Gets a value to indicated whether the pages can be edited.
        /// </summary>
        public bool PagesReadOnly { get { return _model.PagesReadOnly; } }

        /// <summary>
        /// Gets or sets whether the Page Host is visible.
        /// </summary>
        public bool PageHostIsVisible
        {
            get { return _model.PageHostIsVisible; }
            set
            {
                _model.PageHostIsVisible = value;
                // The value is stored in the model first, so the view reads the new value when the
                // notification fires.
                OnChange("PageHostIsVisible");
            }
        }

        /// <summary>
        /// Gets or sets whether the Page Host Without ScrollViewer is visible.
        /// </summary>
        public bool PageHostWithoutScrollViewerIsVisible
        {
            get { return _model.PageHostWithoutScrollViewerIsVisible; }
            set
            {
                _model.PageHostWithoutScrollViewerIsVisible = value;
                OnChange("PageHostWithoutScrollViewerIsVisible");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Cancel Button Visibility.
        /// </summary>
        public Visibility CancelButtonVisibility { get { return _model.CancelButtonVisibility; } }

        /// <summary>
        /// Gets a value indicating whether the Next Button Visibility.
        /// </summary>
        public Visibility NextButtonVisibility { get { return _model.NextButtonVisibility; } }

        /// <summary>
        /// Gets a value indicating whether the Ok Button Visibility.
        /// </summary>
        public Visibility OkButtonVisibility { get { return _model.OkButtonVisibility; } }

        /// <summary>
        /// Gets a value indicating whether the Ok Cancel and Help Button Alignment.
        /// </summary>
        public HorizontalAlignment OkCancelHelpButtonAlignment { get { return _model.OkCancelHelpButtonAlignment; } }

        /// <summary>
        /// Gets a value indicating whether the OkCancelAndHelp FlowDirection.
        /// </summary>
        public FlowDirection OkCancelHelpFlowDirection { get { return _model.OkCancelHelpFlowDirection; } }

        /// <summary>
        /// Gets a value indicating whether the Previous Button Visibility.
        /// </summary>
        public Visibility PreviousButtonVisibility { get { return _model.PreviousButtonVisibility; } }

        /// <summary>
        /// Gets the content of the Ok Button.
        /// </summary>
        public string OkBtnContent { get { return _model.OkBtnContent ?? RS.OK; } }

        /// <summary>
        /// Gets any additional buttons that may need to be added.
        /// </summary>
        public ButtonListModel AddlButtonList { get { return _model.AddlButtonList; } }

        /// <summary>
        /// Moves to the next page, wrapping to the first page.
        /// </summary>
        public void MoveDown()
        {
            // Wraps past the last page back to index 0, e.g. with 3 pages index 2 becomes 0. Pages
            // must be non-empty here: a count of zero makes the modulo throw a
            // DivideByZeroException.
            _model.CurrentPageIndex = (this._model.CurrentPageIndex + 1) % this.Pages.Count; // Move forward.
            // The page name is reported and written back to the model only when a listener is
            // attached; with no listener only the index changes.
            if (CurrentPageChanged != null)
            {
                CurrentPageChanged(this.CurrentPage);
                // Assigns the model's current page to itself after the listener has run, so the
                // model sees its CurrentPage setter called again for the page just reached.
                _model.CurrentPage = this.CurrentPage;
            }
        }

        /// <summary>
        /// Moves to the previous page, wrapping to the last page.
        /// </summary>
        public void MoveUp()
        {
            // Steps back one page and wraps from index 0 to the last index, e.g. with 3 pages
            // index 0 becomes 2. With no pages the result is -1, so callers should not move
            // through an empty page list.
            _model.CurrentPageIndex = (this._model.CurrentPageIndex - 1) < 0 ? this.Pages.Count - 1 : this._model.CurrentPageIndex - 1;
            if (CurrentPageChanged != null)
            {
                CurrentPageChanged(this.CurrentPage);
                this._model.CurrentPage = this.CurrentPage;
            }
        }

        /// <summary>
        /// Handles the CancelCommand.
        /// </summary>
        private void OnCancel()
        {
            // Cancel does nothing unless a handler is set; there is no built-in action for it.
            if (OnCancelButtonClick != null)
                OnCancelButtonClick();
        }

        /// <summary>
        /// Handles the NextCommand.
        /// </summary>
        private void OnNext()
        {
            // A custom handler replaces the built-in page cycling completely; MoveDown runs only
            // when no handler is set.
            if (OnNextButtonClick != null)
                OnNextButtonClick();
            else
                MoveDown();
        }

        /// <summary>
        /// Handles the OkCommand.
        /// </summary>
        private void OnOk()
        {
            // OK, like Cancel, does nothing when no handler is set.
            if (OnOkButtonClick != null)
                OnOkButtonClick();
        }

        /// <summary>
        /// Handles the PreviousCommand.
        /// </summary>
        private void OnPrevious()
        {
            // A custom handler replaces MoveUp, in the same way as for Next.
            if (OnPreviousButtonClick != null)
                OnPreviousButtonClick();
            else
                MoveUp();
        }

        /// <summary>
        /// Reads the model's handler each time it is called, so a handler set after construction is
        /// still used.
        /// </summary>
        private void OnUserReset()
        {
            if (OnUserResetButtonClick != null)
                OnUserResetButtonClick();
        }
    }
}
