/*
 * Code-behind for a WPF grouping editor pane that binds to a GroupingPadPresenter and carries out
 * the UI requests the presenter raises. Initialize stores the presenter, gives it a focus
 * callback, calls Initialized, subscribes six view handlers to presenter events, sets the
 * presenter as DataContext and queues focus onto the name field. Key presses and name field
 * changes wired from the XAML are forwarded back to the presenter. CleanUpControl detaches the
 * same six handlers before the base cleanup runs.
 */
namespace Ixrerio.UI.EWD
{
    #region Usings

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;

    using Core.MP.Model;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;

    using Telerik.Windows.Controls;

    using Ixrerio.MP.EWD.Model;
    using Ixrerio.MP.EWD.Presenter;
    using Ixrerio.UI.Proj;

    #endregion

    /// <remarks>
    /// Interaction logic for GroupingPadView.xaml
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"), SuppressMessage("Microsoft.Architecture", "CA1063:ImplementIDisposableCorrectly")]
    public partial class GroupingPadView : ControlBase, IViewControl<GroupingPadPresenter, GroupingPadModel>
    {
        /// <summary>
        /// Set by Initialize and read by every event handler and by CleanUpControl.
        /// </summary>
        private GroupingPadPresenter _presenter;

        // this needed to ensure the combobox has loaded before calling SelectionChanged
        private bool _selectionChangedHasBeenCalled;

        public GroupingPadView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Also attached to the presenter's MoveFocusToNameFieldRequested event, so the presenter
        /// can move focus without holding a reference to the view.
        /// </summary>
        public void GiveNameFieldFocus()
        {
            this._nameSmf.Focus();
        }

        #region IViewControl

        public void Initialize(GroupingPadPresenter presenter)
        {
            this._presenter = presenter;
            if (this._presenter != null)
            {
                // The lambda checks _nameSmf for null because the presenter may call Focus at any
                // time after this point.
                this._presenter.Focus = () => { if (this._nameSmf != null) this._nameSmf.Focus(); };
                // Initialized runs before the handlers below are attached, so any event the
                // presenter raises inside it does not reach this view.
                this._presenter.Initialized();
                this._presenter.ShowMessage += this.ShowMessageBox;
                this._presenter.ShowGroupingSmartListEvent += this.ShowGroupingSmartList;
                this._presenter.UIExchangeEstUICommunicateEvent += UIExchangeEstUICommunicate;
                this._presenter.ShowFormEvent += this.ShowForm;
                this._presenter.SetAutoCompleteEvent += this.SetAutoComplete;
                this._presenter.MoveFocusToNameFieldRequested += this.GiveNameFieldFocus;
            }

            // DataContext is assigned even when presenter is null, which clears bindings to any
            // earlier presenter.
            this.DataContext = this._presenter;

            // ContextIdle priority defers the focus call until layout and data binding have
            // finished, so focus lands on the displayed field.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                                        new System.Action(
                                         () => { this._nameSmf.Focus(); }));
        }

        #endregion

        /// <summary>
        /// The show message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="returnYesNoResult">The return yes no result.</param>
        public void ShowMessageBox(string message, bool returnYesNoResult, MessageBoxModel.MessageBoxDialogClosed closed)
        {
            // The box is queued on the dispatcher, so this returns at once and the result only
            // comes back through the closed callback. When returnYesNoResult is true a Yes/No
            // question is shown with the first button as default; otherwise a warning is shown.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                                                                   new System.Action(
                                                                    () =>
                                                                    {
                                                                        if (returnYesNoResult)
                                                                            MessageBoxNew.YesNoQuestion(this, message, DefaultButton.Button1, closed);
                                                                        else
                                                                            MessageBoxNew.Warning(this, message, closed);
                                                                    }));
        }

        private static void UIExchangeEstUICommunicate(Busi.EstimateData.EstUICommunicateEventArgs e, Busi.EstimateData.EstData _estData)
        {
            if (e == null) return;
        }

        /// <summary>
        /// ShowDialog blocks until the smart list window closes, and the handler then reports true
        /// to the presenter whatever the user did.
        /// </summary>
        private bool ShowGroupingSmartList([NotNull]Ixrerio.MP.Proj.Presenter.EstGroupSLPresenter presenter)
        {
            var groupSLWin = new EstGroupSLView();
            groupSLWin.Initialize(presenter);
            groupSLWin.SetOwnerControl(this);
            groupSLWin.ShowDialog();
            return true;
        }

        /// <summary>
        /// Shows the form.
        /// </summary>
        private void ShowForm()
        {
            // Showing the form only moves focus back to the name field, deferred to ContextIdle so
            // that it runs after pending layout.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                           new System.Action(
                            () =>
                            {
                                this._nameSmf.Focus();
                            }));
        }

        private void SetAutoComplete(bool autoComplete)
        {
            // Turns the name combo box's type-ahead text search on or off as the presenter asks.
            _nameSmf.IsTextSearchEnabled = autoComplete;
        }

        #region EventHandlers

        /// <summary>
        /// The field key down.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The e. </param>
        private void FieldKeyDown(object sender, KeyEventArgs e)
        {
            // While the presenter is read-only, every key press is ignored.
            if (this._presenter.ReadOnly) return;
            if (e == null) return;

            if (e.Key == Key.Return)
            {
                // Return goes to DoEnterKey; any other key goes to ProcessGeneralKey with two
                // flags, for example Escape passes (true, false), either Alt key passes (false,
                // true) and a letter passes (false, false).
                this._presenter.DoEnterKey();
            }
            else
            {
                this._presenter.ProcessGeneralKey(e.Key == Key.Escape, e.Key == Key.LeftAlt || e.Key == Key.RightAlt);
            }
        }

        // The SelectionChanged event fires when the page is first loaded, so ignoring it
        private void NameCodeCovTextChanged(object sender, EventArgs e)
        {
            // The first event after load is swallowed and only sets the flag; every later event is
            // forwarded.
            if (this._selectionChangedHasBeenCalled)
            {
                // Passes true when the change came from the RadComboBox and false for any other
                // sender.
                _presenter.NameCodeCovTextChanged(sender is RadComboBox);
            }
            else
                this._selectionChangedHasBeenCalled = true;
        }
        #endregion //Event Handlers

        #region Private methods

        private void GroupingSmartListItemsChanged([NotNull]string itemName, bool added)
        {
            // Forwards the item name and whether it was added or removed unchanged to the
            // presenter.
            this._presenter.GroupingSmartListItemsChanged(itemName, added);
        }

        #endregion // Private methods

        /// <summary>
        /// The cleanup control.
        /// </summary>
        public override void CleanUpControl()
        {
            // Mirrors the subscriptions made in Initialize, so the presenter no longer holds
            // references to this view's handlers.
            this._presenter.ShowMessage -= ShowMessageBox;
            _presenter.ShowGroupingSmartListEvent -= this.ShowGroupingSmartList;
            _presenter.UIExchangeEstUICommunicateEvent -= UIExchangeEstUICommunicate;
            _presenter.ShowFormEvent -= this.ShowForm;
            _presenter.SetAutoCompleteEvent -= this.SetAutoComplete;
            _presenter.MoveFocusToNameFieldRequested -= this.GiveNameFieldFocus;
            base.CleanUpControl();
        }
    }
}
