/*
 * Code-behind for an item view that expects a CovOptionItemPresenter as its data context. When the
 * data context changes, the view gives the presenter four delegates: two open the sublimit and
 * additional-coverage smart lists, one opens the other-sublimit form and one shows warnings. Each
 * dialog opener closes the view's drop-down first. CleanUpControl clears those delegates and
 * detaches the data-context and drop-down handlers, so it assumes a presenter was attached before
 * it runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
    public partial class CovOptionItem
    {
        /// <summary>
        /// Assigned only in the data-context handler, and null until a CovOptionItemPresenter
        /// context arrives. CleanUpControl and OnOpenedCmb both dereference it.
        /// </summary>
        [NotNull] private CovOptionItemPresenter _presenter;
        public CovOptionItem()
        {
            InitializeComponent();
        }

        //-----------------------------------------------------------------------
        private void _stackItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
            {
                // The as cast gives null for any other context type, so the delegates are left
                // unset for that context.
                _presenter = DataContext as CovOptionItemPresenter;
                if (_presenter != null)
                {
                    _presenter.ShowSublimitSmartlist = SubLimitSL;
                    _presenter.ShowAddlCovSL = ShowAddlCovSmartList;
                    _presenter.OpenOtherSublimitForm = ShowOtherSublimitForm;
                    _presenter.EventShowMessage = ShowMessage;
                }
            }
        }

        public override void CleanUpControl()
        {
            // Clearing the four delegates means the presenter can no longer call back into this
            // view after cleanup.
            _presenter.ShowSublimitSmartlist = null;
            _presenter.ShowAddlCovSL = null;
            _presenter.OpenOtherSublimitForm = null;
            _presenter.EventShowMessage = null;
            _stackItem.DataContextChanged -= _stackItem_DataContextChanged;
            _dropDown.DropDownOpened -= OnOpenedCmb;
        }

        //---------------------------------------------------------------------
        private void SubLimitSL([NotNull] SublimitSLPresenter sublimitSLPresenter)
        {
            // The drop-down closes before the modal smart list opens. ShowDialog blocks until the
            // list is dismissed.
            _dropDown.IsDropDownOpen = false;
            var smartList = new SublimitSmartList();
            smartList.SetOwnerControl(this);
            smartList.Initialize(sublimitSLPresenter);
            smartList.ShowDialog();
        }

        private void ShowAddlCovSmartList([NotNull] AddlCoverageSLPresenter addlCoverageSLPresenter)
        {
            _dropDown.IsDropDownOpen = false;
            var smartList = new AddlCoverageSmartList();
            smartList.SetOwnerControl(this);
            smartList.Initialize(addlCoverageSLPresenter);
            smartList.ShowDialog();
        }

        private void ShowOtherSublimitForm([NotNull] OtherSublimitFormPresenter otherPresenter)
        {
            _dropDown.IsDropDownOpen = false;
            var form = new OtherSubLimitForm();
            form.Initialize(otherPresenter);
            form.SetOwnerControl(this);
            form.ShowDialog();
        }

        private void ShowMessage([NotNull]string obj)
        {
            // Warnings raised by the presenter go through the base control's SendWarning, with no
            // second argument.
            SendWarning(obj, null);
        }

        private void OnOpenedCmb(object sender, EventArgs e)
        {
            // Lets the presenter react each time the drop-down opens.
            _presenter.OnOpenedCmb();
        }
    }
}
