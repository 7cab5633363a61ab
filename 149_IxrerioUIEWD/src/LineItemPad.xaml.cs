/*
 * Code-behind for a line item editing pad. The constructor maps presenter focus targets to
 * controls and fixes the tab order. Initialize subscribes to the presenter's open-dialog events
 * and hands it callback delegates; each Open or Show method creates a window, initializes it with
 * the presenter it was given, makes this pad its owner and shows it as a dialog. Presenter focus
 * requests are attached only while the pad has focus, through AllowFocusing and DisallowFocusing.
 * Text typed into the category editor is matched against the editor's item source. CleanUpControl
 * detaches what Initialize attached and cleans up the child views, so a hookup added in Initialize
 * needs a matching removal there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.ProjCalcFormula.Presenter;
using Ixrerio.UI.ProjCalcFormula;
using System.Windows.Input;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.UI.Proj;
using Ixrerio.UI.EWD.CategorySmartList;
using MessageBox = Core.UI.MessageBoxNew;

namespace Ixrerio.UI.EWD
{
    public partial class LineItemPad : IViewControl<LineItemPadPresenter, LineItemPadModel>
    {
        #region Fields

        /// <summary>
        /// Maps each FocusItem the presenter can request to the control that takes keyboard focus.
        /// FocusField ignores items that are not in this map, so a new focusable field has to be
        /// added in InitializeFocusFields.
        /// </summary>
        Dictionary<LineItemPadPresenter.FocusItem, Control>
            _fields;

        /// <summary>
        /// Set by OpenCategorySmartList to the category window's OnParentClosed. CleanUpControl
        /// invokes it once and then clears it.
        /// </summary>
        public Action OnClosingDown;

        /// <summary>
        /// Public so that ShowLineItemPadDialogView can set it on the pad embedded in the dialog
        /// view.
        /// </summary>
        public bool _isDialogView = false;

        #endregion

        #region Constructor

        public LineItemPad()
        {
            InitializeComponent();

            InitializeFocusFields();

            // Stays busy until Initialize has bound the presenter; Initialize turns it off near
            // its end.
            _busyIndicator.IsBusy = true;

            // With Cycle, Tab wraps from the last field back to the first inside the root grid
            // instead of leaving the pad.
            KeyboardNavigation.SetTabNavigation(_rootGrid, KeyboardNavigationMode.Cycle);

            _miscLink.IsTabStop = true;
            _attachementsLink.IsTabStop = true;
            _SalvageRestoredLink.IsTabStop = true;
            _rerunAssemblyLink.IsTabStop = true;

            _lineItemExtra.IsTabStop = true;
            // Index 16 places the extra section after the fields numbered 6 to 13 in
            // InitializeFocusFields.
            _lineItemExtra.TabIndex = 16;
        }

        private void InitializeFocusFields()
        {
            _fields = new Dictionary<LineItemPadPresenter.FocusItem, Control>
                          {
                              {LineItemPadPresenter.FocusItem.Category, _categoryEditor},
                              {LineItemPadPresenter.FocusItem.Selector, _selectorEditor},
                              {LineItemPadPresenter.FocusItem.Description, _descriptionText},
                              {LineItemPadPresenter.FocusItem.Activity, _activitiesCombo},
                              {LineItemPadPresenter.FocusItem.CalcBox, _calcView}
                          };

            // The explicit indexes fix the Tab order, from 6 to 13: calc box, its two buttons,
            // unit of measure, unit price, coverage, associations link and replacement check.
            _calcView.TabIndex = 6;
            _calcVariousButton.TabIndex = 7;
            _afterCalcButton.TabIndex = 8;
            _unitOfMeasureSmartList.TabIndex = 9;
            _unitPriceButton.TabIndex = 10;
            CovCombo.TabIndex = 11;
            _associationsLink.TabIndex = 12;
            _replacementCheck.TabIndex = 13;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Binds the view to a presenter. It subscribes to the dialog events, assigns the callback
        /// delegates, initializes the child views with their sub-presenters, then sets DataContext.
        /// The handlers below read DataContext back as the presenter.
        /// </summary>
        public void Initialize(LineItemPadPresenter presenter)
        {
            //
            // Open and close our associations
            //
            presenter.OpenCategorySmartList += OpenCategorySmartList;
            presenter.OpenSelectorSmartList += OpenSelectorSmartList;
            presenter.OpenSalvageRetention += OpenSalvageRetention;
            presenter.OpenCalcUnitOfMeasureSL += OpenUnitOfMeasure;
            presenter.OpenFormulaView += OpenFormulaView;
            presenter.OpenVariationSLView += OpenVariationSLView;
            presenter.OpenChooseItemFromRoomSLView += OpenChooseItemFromRoomSLView;
            presenter.OpenItemProperties += OpenItemProperties;
            // Subscribed with the same generic arguments that CleanUpControl uses to remove it. A
            // different instantiation is a different method, so the removal would not match it.
            presenter.OpenNotesEditor += OpenDialog<NotesEditorModel, NotesEditorView, NotesEditorPresenter>;

            // The presenter's FocusField event and the field focus handlers are attached only
            // while the pad has focus.
            GotFocus += AllowFocusing;
            LostFocus += DisallowFocusing;

            // Assigned rather than subscribed, so it replaces any earlier handler; CleanUpControl
            // sets it back to null.
            presenter.ShowLinDupView = ShowLinDupView;

            presenter.ShowLineItemPadDialogView = ShowLineItemPadDialogView;

            presenter.ShowShowWarningMessageWithShowAgainText += ShowWarningMessageWithShowAgainText;
            presenter.ShowWarningMessageWithYesNo += WarningMessageWithYesNo;

            // Lets the presenter read the current description text straight from the text box.
            presenter.GetDescriptionField = GetDesciptionField;

            _calcView.Initialize(presenter.CalcBoxPresenter);

            //
			// Depreciation Controlls
			//
			_depreciationControl.Initialize(presenter.DepreciationEditPresenter);
					
            //
            // Finish Initialization
            //
            DataContext = presenter;

            //
            // Initialize Extra View
            //
            _lineItemExtra.Initialize(presenter.LineItemPadExtraPresenter);

            //
            // Turn off the busy indicator.
            //
            _busyIndicator.IsBusy = false;

            // Category edits and reaching the editor's end are routed to CatTextChanged and
            // CatReachedEnd; CleanUpControl nulls both.
            _categoryEditor.TextChangedCommand = new RelayCommand<TextChangedArgs>(CatTextChanged);
            _categoryEditor.ReachedEnd = CatReachedEnd;

            presenter.ClearCategoryField = ClearCategoryText;

        }

        /// <summary>
        /// Runs when the pad gains focus. It attaches three handlers: the presenter's FocusField
        /// request and the got-focus handlers of the activities combo and the selector editor.
        /// DisallowFocusing removes the same three when focus is lost.
        /// </summary>
        private void AllowFocusing(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;
            presenter.FocusField += FocusField;

            _activitiesCombo.GotFocus += _activitiesCombo_OnGotFocus;
            _selectorEditor.GotFocus += _selectorEditor_OnGotFocus;
        }

        private void DisallowFocusing(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;
            presenter.FocusField -= FocusField;

            _activitiesCombo.GotFocus -= _activitiesCombo_OnGotFocus;
            _selectorEditor.GotFocus -= _selectorEditor_OnGotFocus;
        }

        private void ClearCategoryText()
        {
            _categoryEditor.Text = "";
        }

        /// <summary>
        /// Runs when the user moves past the end of the category editor. If the typed text equals
        /// the DisplayCode of an item in the editor's source, focus moves on to the selector. If
        /// there is no such source or no match, the presenter's category command runs instead.
        /// Example: with an item whose DisplayCode is "ABC", the text "ABC" moves focus to the
        /// selector, while "AB" runs the command.
        /// </summary>
        private void CatReachedEnd()
        {
            var presenter = DataContext as LineItemPadPresenter;

            if (presenter == null)
            {
                return;
            }

            var itemCollection = _categoryEditor.ItemsSource as ObservableCollection<CategoryInfo>;

            if (itemCollection == null)
            {
                presenter.CategoryCommand.Execute(null);
                    
                return;
            }
            
            // Exact string equality, so the match is case-sensitive and a trailing space gives no
            // match.
            var category = itemCollection.FirstOrDefault(catItem => catItem.DisplayCode == _categoryEditor.Text);

            if (category == null)
            {
                presenter.CategoryCommand.Execute(null);

                return;
            }

            presenter.SetFocusToSelector();
        }

        /// <summary>
        /// Forwards each real text change to the presenter. An unchanged value, or a missing
        /// presenter, returns early. Otherwise the first item whose DisplayCode equals the new text
        /// is passed to SetDisplayCategorAsync with false.
        /// </summary>
        private void CatTextChanged(TextChangedArgs e)
        {
            var oldValue = e.OldValue;
            var newValue = e.NewValue;

            var presenter = DataContext as LineItemPadPresenter;

            if (newValue == oldValue || presenter == null)
            {
                return;
            }

            var itemCollection = _categoryEditor.ItemsSource as ObservableCollection<CategoryInfo>;

            // Stays null when the source is not an ObservableCollection of CategoryInfo or nothing
            // matches. The presenter is still called with null, so it hears whenever the text
            // stops matching an item.
            CategoryInfo category = null;

            if (itemCollection != null)
            {
                category = itemCollection.FirstOrDefault(catItem => catItem.DisplayCode == newValue);
            }
            
            presenter.SetDisplayCategorAsync(category, false);
        }

        /// <summary>
        /// The flag passed to the presenter is true when the category text is empty or only
        /// whitespace.
        /// </summary>
        private void _selectorEditor_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;

            //if the category is empty, don't update the cat and activity
            presenter.FocusChangedToSelector(string.IsNullOrWhiteSpace(_categoryEditor.Text));
               
        }

        /// <summary>
        /// Acts only when focus originates on the combo itself (an Xm8RadComboBox), not on one of
        /// its inner parts. If no selector has been entered, it runs the selector command and
        /// queues focus back to the selector.
        /// </summary>
        private void _activitiesCombo_OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is Core.UI.Xm8RadComboBox))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(_selectorEditor.Text))
            {
                var presenter = DataContext as LineItemPadPresenter;

                presenter.SelectorCommand.Execute(null);

                // Deferred to ApplicationIdle so that focus is moved back to the selector only
                // after the combo's current focus change has finished.
                Dispatcher.BeginInvoke((Action)(() => FocusField(LineItemPadPresenter.FocusItem.Selector)),
                                   System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    
            }
        }

        private void _description_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;
            presenter.FocusChangedToDescription();
        }

        private void _description_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;
            presenter.FocusChangedFromDescription();
        }

        /// <summary>
        /// Enter sends the presenter the same notification as leaving the description does.
        /// </summary>
        private void _description_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var presenter = DataContext as LineItemPadPresenter;
                presenter.FocusChangedFromDescription();
            }
        }

        private string GetDesciptionField()
        {
            return _descriptionText.Text;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Creates the window, initializes it with the presenter from the event, sets this pad as
        /// its owner and shows it as a dialog. The other Open and Show methods below follow the
        /// same pattern.
        /// </summary>
        private void OpenFormulaView(FormulaPresenter presenter)
        {
            var window = new FormulaView();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        private void OpenSelectorSmartList(EstimateSelectorSmartListPresenter presenter)
        {
            var window = new EstimateSelectorSmartList();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        /// <summary>
        /// Moves keyboard focus to the mapped control. A request for an item that has no mapping
        /// does nothing.
        /// </summary>
        private void FocusField(LineItemPadPresenter.FocusItem focusItem)
        {
            if (_fields.ContainsKey(focusItem))
            {
                Keyboard.Focus(_fields[focusItem]);
            }
        }

        private void OpenSalvageRetention(SalvageRetentionPresenter presenter)
        {
            var window = new SalvageRetentionView(); 
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        private void OpenCategorySmartList(CategorySLPresenter presenter)
        {
            var window = new CategorySLView();
            window.Initialize(presenter);
            window.SetOwnerControl(this);

            // Stores the window's OnParentClosed so that CleanUpControl can notify the window when
            // the pad is torn down.
            OnClosingDown = window.OnParentClosed;

            window.ShowDialog();
        }

        private void OpenUnitOfMeasure(UnitOfMeasureSLPresenter presenter)
        {
            var window = new UnitOfMeasureSLView();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        private void OpenVariationSLView(VariationSLPresenter presenter)
        {
            var window = new VariationSLView();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        private void OpenChooseItemFromRoomSLView(ChooseItemFromRoomSLPresenter presenter)
        {
            var window = new ChooseItemFromRoomSLView();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }
        private void OpenItemProperties(ItemPropertiesPresenter presenter)
        {
            var window = new ItemPropertiesView();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }
        public void ShowLinDupView(LinDupPresenter presenter)
        {
            var linDupView = new LinDupView();
            linDupView.Initialize(presenter);
            linDupView.SetOwnerControl(this);
            linDupView.ShowDialog();
        }
        
        public void ShowLineItemPadDialogView(LineItemPadDialogPresenter presenter)
        {
            var lineItemPadDialogView = new LineItemPadDialogView();
            lineItemPadDialogView.Initialize(presenter);

            // Set after Initialize and before the dialog is shown, on the pad inside the dialog
            // view.
            lineItemPadDialogView._lineItemPad._isDialogView = true;

            lineItemPadDialogView.SetOwnerControl(this);
            lineItemPadDialogView.ShowDialog();
        }

        private void ShowWarningMessageWithShowAgainText(string message, string showAgainText, MessageBoxModel.MessageBoxDialogClosed onClosed)
        {
            // Shows a warning with an empty title, passing on the show-again text and the closed
            // callback.
            MessageBox.Warning(this, message, "", showAgainText, onClosed);
        }

        private void WarningMessageWithYesNo(string message, string showAgainText, MessageBoxModel.MessageBoxDialogClosed onClosed)
        {
            // Shows a yes/no question with an empty title and passes on onClosed.
            MessageBox.YesNoQuestion(this, message, "", onClosed);
        }
        #endregion
        
        /// <summary>
        /// Tears down in order. It first notifies any stored category window, then detaches the
        /// presenter handlers and nulls the delegates, then cleans up the child views and the
        /// category editor hooks, and runs the base cleanup last.
        /// </summary>
        public override void CleanUpControl()
        {
            if (OnClosingDown != null)
            {
                OnClosingDown();
                // Cleared so that a second CleanUpControl call does not notify the window again.
                OnClosingDown = null;
            }

            var presenter = DataContext as LineItemPadPresenter;

            // Skipped when DataContext is not a LineItemPadPresenter, because there are no
            // presenter handlers to remove then.
            if (presenter != null)
            {
                //
                // Open and close our associations
                //
                presenter.OpenCategorySmartList -= OpenCategorySmartList;
                presenter.OpenSelectorSmartList -= OpenSelectorSmartList;
                presenter.OpenSalvageRetention -= OpenSalvageRetention;
                presenter.OpenCalcUnitOfMeasureSL -= OpenUnitOfMeasure;
                presenter.OpenFormulaView -= OpenFormulaView;
                presenter.OpenVariationSLView -= OpenVariationSLView;
                presenter.OpenChooseItemFromRoomSLView -= OpenChooseItemFromRoomSLView;
                presenter.OpenItemProperties -= OpenItemProperties;
                presenter.OpenNotesEditor -= OpenDialog<NotesEditorModel, NotesEditorView, NotesEditorPresenter>;

                GotFocus -= AllowFocusing;
                LostFocus -= DisallowFocusing;

                // Nulled rather than unsubscribed because Initialize assigned these delegates
                // directly.
                presenter.ShowLinDupView = null;

                presenter.ShowLineItemPadDialogView = null;

                presenter.ShowShowWarningMessageWithShowAgainText -= ShowWarningMessageWithShowAgainText;
                presenter.ShowWarningMessageWithYesNo -= WarningMessageWithYesNo;


            }

            // Detaches the Loaded handler that sets the initial focus on the category editor.
            _tabNavigationUserControlWrapper.Loaded -= _tabNavigationUserControlWrapper_Loaded;


            // The child views get their own cleanup before the base cleanup runs.
            _lineItemExtra.CleanUpControl();
            _calcView.CleanUpControl();

            _categoryEditor.TextChangedCommand = null;
            _categoryEditor.ReachedEnd = null;

			//clean up depreciation line item pad view
			_depreciationControl.CleanUpControl();

            if (presenter != null)
            {
                presenter.ClearCategoryField = null;
            }

            base.CleanUpControl();

        }

        /// <summary>
        /// On load, waits until the dispatcher reaches SystemIdle, its lowest priority, and then
        /// focuses the category editor, so the pad opens ready for a category.
        /// </summary>
        private void _tabNavigationUserControlWrapper_Loaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                (Action)(() => FocusField(LineItemPadPresenter.FocusItem.Category)));
        }

        /// <summary>
        /// Escape runs the cancel button's command and marks the event handled.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                _cancelButton.Command.Execute(null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter runs the OK button's command, and F9 calls the presenter's OnAttachmentsCommand.
        /// Both mark the key handled; every other key passes through untouched.
        /// </summary>
        private void ControlBaseKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                _okButton.Command.Execute(null);
                e.Handled = true;
            }
            else if (e.Key == Key.F9)
            {
                var presenter = DataContext as LineItemPadPresenter;
                presenter.OnAttachmentsCommand();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Calls SetEditIsPastSel when the selector loses focus. Unlike _selectorEditor_OnGotFocus,
        /// it is not among the handlers that AllowFocusing attaches.
        /// </summary>
        private void _selectorEditor_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;
            presenter.SetEditIsPastSel();
        }

        /// <summary>
        /// Forwards the got-focus event to the presenter's SelGotFocus.
        /// </summary>
        private void _selGotFocus(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as LineItemPadPresenter;
            presenter.SelGotFocus();
        }

    }
}
