using System;
using System.Windows;
using System.Windows.Input;
using Ixrerio.MP.EWD.ViewModel;


using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.Model;
using Ixrerio.UI.Contact;
using Core.Sys.MVVM;
using Core.UI;

namespace Ixrerio.UI.EWD
{
    public partial class ViewFiltersView : ViewFilterViewWrapper
    {
        private ContactSmartListView _contactSL;
        private object _bindingObject;

        public ICommand ShowContactSL { get; private set; }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewFiltersView" /> class.
        /// </summary>
        public ViewFiltersView()
        {
            this.AddResourceDictionary(new ViewFiltersResourceDictionary());
            InitializeComponent();
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Called when [unloaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected void OnUnloaded(object sender, RoutedEventArgs eventArgs)
        {
            // The shared dictionary is detached before the rest are cleared, so it is removed by
            // reference even if it sits among the merged dictionaries.
            if (Resources.MergedDictionaries.Contains(ResourceDictionaryBase.SharedDirectory))
            {
                Resources.MergedDictionaries.Remove(ResourceDictionaryBase.SharedDirectory);
            }
            Resources.MergedDictionaries.Clear();
            // Unhooking here makes the cleanup run once; a later reload of the view will not find
            // its resources re-added.
            Unloaded -= OnUnloaded;
        }

        #region ViewInitialization

        public override void OnInitialize(ViewFiltersViewModel viewModel)
        {
            // Every call to OnInitialize adds another handler, so calling it twice opens the
            // contact picker twice per request.
            viewModel.OnShowContactSmartList += ShowContactSmartList;
        }

        /// <summary>
        /// The binding object is the rule being edited; the picker's presenter is built from it, so
        /// it must be a FilterBindingObject or the cast throws.
        /// </summary>
        private void ShowContactSmartList(object bindingObject, EventArgs args)
        {   _bindingObject = bindingObject;

            _contactSL = new ContactSmartListView();
            _contactSL.Closed += ContactSLClosed;
            _contactSL.Initialize(_viewModel.GetContactSLPresenter((FilterBindingObject)_bindingObject));
            // Owning the picker to this window keeps the modal dialog above the filter dialog.
            _contactSL.SetOwner<ViewModelBaseEventArgs, ViewFiltersViewModel>(this);
            // ShowDialog blocks until the picker closes, so the Closed handler has already run
            // when this returns.
            _contactSL.ShowDialog();
        }

        private void ContactSLClosed(object sender, EventArgs e)
        {
            _contactSL.Closed -= ContactSLClosed;
        }

        #endregion

        #endregion

        /// <summary>
        /// Closing the window by any route reports a cancel to the view model; after OK the view
        /// model has already finished and ignores it.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            _viewModel.OnCancel();
            base.OnClosed(e);
        }

        #region Resource Files

        /// <summary>
        /// Gets the And resource text.
        /// </summary>
        /// <value>The And resource text.</value>
        public String And
        {
            get { return RS.AND; }
        }

        /// <summary>
        /// Gets the Remove resource text.
        /// </summary>
        /// <value>The remove resource text.</value>
        public String Remove
        {
            get { return RS.REMOVE; }
        }

        #endregion

        private void CheckBox_KeyDown(object sender, KeyEventArgs e)
        {
            var cb = sender as System.Windows.Controls.CheckBox;

            // The null test is on sender, not cb, so a sender that is not a CheckBox throws here.
            if (e.Key == Key.Space && sender != null)
            {
                // A three-state box in the indeterminate (null) state stays null; only true and
                // false toggle.
                cb.IsChecked = cb.IsChecked != null ? !cb.IsChecked : null;
            }
        }
    }
}
