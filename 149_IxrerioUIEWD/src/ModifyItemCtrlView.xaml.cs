/*
 * Hosts an inspection panel made of a rich-text editor, a smart list and one swappable main
 * control, all wired to a ModifyItemCtrlPresenter. Initialize binds the presenter as DataContext
 * and subscribes handlers, so the presenter can open modal dialogs, show warnings, read the
 * selected list rows and rewrite RTF through this view. ReplaceMainControl swaps the detail
 * control and resizes the panel to fit it. CleanUpControl must run last: it detaches every
 * handler, cleans up the presenter and the sub-controls, and drops their references.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Busi.Transfer;
using Ixrerio.UI.EWD.XactContents.CatSelReview;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD
{
    public partial class ModifyItemCtrlView : ControlBase, IInspectionView
    {
        /// <summary>
        /// Stays null when Initialize is given null, as Copy does; the presenter is then supplied
        /// by a later Initialize call.
        /// </summary>
        private ModifyItemCtrlPresenter _presenter;
        /// <summary>
        /// Set only when Initialize receives a non-null presenter, and never reset, not even by
        /// CleanUpControl.
        /// </summary>
        private bool isInitialized;
        
        public ModifyItemCtrlView Copy()
        {
            // The copy gets no presenter, so WasInitialized returns false for it until Initialize
            // is called again with one.
            var newItem = new ModifyItemCtrlView();
            newItem.Initialize(null);
            return newItem;
        }

        public ModifyItemCtrlView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the control.
        /// This also passes the presenter to all loaded sub-controls.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public void Initialize(ModifyItemCtrlPresenter presenter)
        {
            DataContext = _presenter = presenter;

            // If there is no presenter, it gets initialized at a later point.
            if (_presenter != null)
            {
                isInitialized = true;
                // Initialized is called before any handler is attached, so nothing it raises
                // reaches this view.
                _presenter.Initialized();

                _presenter.AppendText += AppendText;
                _textEditor.Initialize(_presenter.GetRtfEditorPresenter());
                
                // VerifySmartList runs before SmartListPresenter is read, so the smart list is set
                // up with whatever presenter that call leaves in place.
                _presenter.VerifySmartList();
                _smartList.Initialize(_presenter.SmartListPresenter);
                _presenter.GetSelectedSLRows += GetSelectedSLRows;

                _presenter.ShowIncompleteItemViewEvent += ShowIncompleteItemView;
                _presenter.ShowAssignCoverageViewEvent += ShowAssignCoverageView;
                _presenter.ShowLineItemPadDialogEvent += ShowLineItemPadDialog;
                _presenter.AddLineItemHandler += AddLineItem;
                _presenter.ShowWarningBox += ShowWarning;
            }
        }

        /// <summary>Indicates whether the control was initialized with a presenter.</summary>
        public bool WasInitialized()
        {
            return isInitialized;
        }

        #region Main Control

        /// <summary>
        /// Retrieve MainControl object
        /// </summary>
        /// <returns></returns>
        public UIElement GetMainControl()
        {
            // Throws if the panel has no children, so a control must have been added through
            // ReplaceMainControl first.
            return _mainControl.Children[0];
        }

        /// <summary>
        /// Get a list of the rows currently selected in the SmartList.
        /// </summary>
        private List<SmartListRow> GetSelectedSLRows()
        {
            return _smartList.GetSelectedRows();
        }

        private void ShowWarning(string message)
        {
            MessageBoxNew.Warning(this, message, null);
        }

        /// <summary>
        /// Replace Main Control
        /// </summary>
        /// <param name="newControl"></param>
        public void ReplaceMainControl([NotNull] ControlBase newControl)
        {
            _mainControl.Children.Clear();
            // The height goes back to MinHeight before the new control's height is added, so
            // heights never pile up across swaps; for example, a MinHeight of 20 and a control
            // Height of 300 give 320.
            _mainControl.Height = _mainControl.MinHeight;
            AddToMainControl(newControl);
        }

        /// <summary>
        /// Add Detail control
        /// </summary>
        /// <param name="newControl"></param>
        private void AddToMainControl([NotNull] UIElement newControl)
        {
            _mainControl.Children.Add(newControl);

            // Make sure BestPracticesView is drawn in left corner.
            if (newControl is BestPracticesView)
                _mainControl.HorizontalAlignment = HorizontalAlignment.Left;
            else
                _mainControl.HorizontalAlignment = HorizontalAlignment.Stretch;

            // Only Control and WindowsFormsHost children add their Height, and WindowsFormsHost
            // needs its own branch because it is not a Control. An unset WPF Height is NaN, which
            // makes the sum NaN and leaves the panel auto-sized.
            if (newControl is Control)
                _mainControl.Height += ((Control)newControl).Height;
            else if (newControl is WindowsFormsHost)
                _mainControl.Height += ((WindowsFormsHost)newControl).Height;
        }
        #endregion

        private void ShowLineItemPadDialog(LineItemPadDialogPresenter lineItemPadDialogPresenter)
        {
            var lineItemPadDialogView = new LineItemPadDialogView();
            // Each dialog is owned by this view and shown modally, so ShowDialog does not return
            // until the user closes it.
            lineItemPadDialogView.SetOwner(this);
            lineItemPadDialogView.ShowDialog(lineItemPadDialogPresenter);
        }

        private void ShowAssignCoverageView(AssignCoveragePresenter assignCoveragePresenter)
        {
            var assignCoverageView = new AssignCoverageView();
            assignCoverageView.SetOwner(this);
            assignCoverageView.ShowDialog(assignCoveragePresenter);
        }

        private void ShowIncompleteItemView(IncompleteItemPresenter incompleteItemPresenter)
        {
            var incompleteItemView = new IncompleteItemView();
            incompleteItemView.SetOwner(this);
            incompleteItemView.ShowDialog(incompleteItemPresenter);
        }

        /// <summary>
        /// Launches the LineItem Pad for the given transfer item.
        /// </summary>
        private void AddLineItem([NotNull] TransferItemDoc trItem)
        {
            var lineItemPadDialogPresenter = _presenter.GetLineItemPadPresenter(trItem);
            // OnDialogClosed action. On success the changes are handled like a lost focus.
            lineItemPadDialogPresenter.OnDialogClosed = (success) =>
                                                                {
                                                                    if (success)
                                                                    {
                                                                        _presenter.GeneralLostFocus();
                                                                    }
                                                                };
            ShowLineItemPadDialog(lineItemPadDialogPresenter);
        }

        /// <summary>
        /// Appends text to a given string of visible rft.
        /// </summary>
        /// <param name="rtf">The string to append to.</param>
        /// <param name="appendString">String which has to be appended.</param>
        /// <param name="addToBeginning">Add text to beginning of given string?</param>
        /// <returns>New string with either appended or prefaced text.</returns>
        static string AppendText(string rtf, string appendString, bool addToBeginning)
        {
            // An off-screen WinForms RichTextBox parses the RTF, so text is inserted as plain text
            // at the correct position instead of being concatenated into the RTF markup.
            var rtfFormater = new System.Windows.Forms.RichTextBox { Rtf = rtf };
            if (addToBeginning)
            {
                // The empty selection at position 0 works as a caret, and setting SelectedText
                // inserts the text there. For example, "abc" with "X" gives "Xabc".
                rtfFormater.Select(0, 0);
                rtfFormater.SelectedText = appendString;
            }
            else
            {
                rtfFormater.AppendText(appendString);
            }

            // Selecting everything makes SelectedRtf return the whole edited document as RTF, not
            // only the inserted part.
            rtfFormater.SelectAll();
            return rtfFormater.SelectedRtf;
        }

        public override void CleanUpControl()
        {
            // This handler was not attached in Initialize, so it is removed here on its own.
            _cbIgnore.LostFocus -= GeneralLostFocus;
            ClearValue(NameScope.NameScopeProperty);
            BindingOperations.ClearAllBindings(_mainControl);
            BindingOperations.ClearAllBindings(_lblItems);
            if (_textEditor != null)
            { 
                BindingOperations.ClearAllBindings(_textEditor);
            }
            BindingOperations.ClearAllBindings(_cbIgnore);
            BindingOperations.ClearAllBindings(_pnlExplanation);
            BindingOperations.ClearAllBindings(this);

            if (_textEditor != null)
            {
                _textEditor.CommandBindings.Clear();
                _textEditor.CleanupContextMenu();
            }
            if (_smartList != null)
            {
                _smartList.CleanUpControl();
                _smartList = null;
            }

            if (_presenter != null)
            {
                // The view's delegates and event handlers are removed before CleanUpPresenter. The
                // presenter is then set to null so this view holds no reference to it.
                _presenter.AppendText = null;
                _presenter.GetSelectedSLRows = null;
                _presenter.ShowAssignCoverageViewEvent -= ShowAssignCoverageView;
                _presenter.ShowIncompleteItemViewEvent -= ShowIncompleteItemView;
                _presenter.ShowLineItemPadDialogEvent -= ShowLineItemPadDialog;
                _presenter.AddLineItemHandler -= AddLineItem;
                _presenter.ShowWarningBox = null;
                _presenter.CleanUpPresenter();
                _presenter = null;
            }

            if (_mainControl.Children.Count > 0)
            {
                // Only a CatSelReviewView in the main control gets its own cleanup call.
                var review = _mainControl.Children[0] as CatSelReviewView;
                if (review != null)
                {
                    review.CleanUpControl();
                }
            }

            // The base cleanup runs before the remaining fields and Resources are cleared.
            base.CleanUpControl();
            _pnlExplanation = null;
            _textEditor = null;
            Resources = null;
        }
        
        public bool SetFocus(object arg)
        {
            // Focus goes to the first of these that applies: the smart-list grid when it has rows,
            // then a main control that is itself an inspection view, then the panel itself.
            if (_smartList.RowCount > 0)
                return _smartList.SetFocusToGrid();
            
            if (_mainControl is IInspectionView)
                return ((IInspectionView)_mainControl).SetFocus(arg);
            
            return _mainControl.Focus();
        }

        private void GeneralLostFocus(object sender, RoutedEventArgs e)
        {
            // Does nothing once CleanUpControl has cleared the presenter.
            if (_presenter != null)
                _presenter.GeneralLostFocus();
        }

        private void ApplyCommand(object sender, RoutedEventArgs e)
        {
            // The command runs with a null parameter.
            _presenter.ApplyCommand.Execute(null);
        }
    }
}
