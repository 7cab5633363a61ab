/*
 * Wraps a SmartListPresenter over the model's attachment rows and trims it to a list that offers
 * only Delete and Open. The constructor wires the selection and button events and removes the
 * unneeded buttons and the cut/copy/paste/duplicate options. It then adds a Description column and
 * a date column, and shows the buttons panel while hiding the group and search panels. Delete and
 * Open clicks are re-raised as DeleteCommandExecuted and OpenCommandExecuted, carrying the
 * selected rows as AttachmentDocumentRow, so the owner performs the actual work. OnClosing
 * detaches the three handlers before the base close runs.
 */
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.Windows;
using System;
using System.Linq;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Print.Model;

namespace Ixrerio.MP.Print.Presenter
{
   
    public class AttachmentDocumentsSmartListPresenter : Core.Sys.Windows.PresenterDialog<AttachmentDocumentsSmartListModel>
    {
        #region Properties********************************************************************************

        public SmartListPresenter SmartListPresenter { get; set; }

        #endregion * Properties ************************************************************************************

        #region Events************************************************************************************************

        public event Action<System.Collections.Generic.IEnumerable<AttachmentDocumentRow>> DeleteCommandExecuted;
        public event Action<System.Collections.Generic.IEnumerable<AttachmentDocumentRow>> OpenCommandExecuted;

        #endregion * Events *********************************************************************************************

        #region Init/Destruct******************************************************************************************

        /// <summary>
        /// Constructor to hook up events.
        /// </summary>
        public AttachmentDocumentsSmartListPresenter(AttachmentDocumentsSmartListModel model) : base(model)
        {
            // The list presenter is built on the same model this dialog holds, and it must exist
            // before the setup calls below because each of them reads or changes it.
            SmartListPresenter = new SmartListPresenter(_model, false);
            SmartListPresenter.SelectionChanged += SmartListPresenterSelectionChanged;
            SetUpSmartListButtons();
            SetUpSmartListOptions();
            SetUpSmartListColumns();
            SetUpSmartListVisiblePieces();
        }

        /// <summary>
        /// Nothing is deferred to Initialized, because all setup happens in the constructor.
        /// </summary>
        public override void Initialized()
        {
        }

        private void SetUpSmartListButtons()
        {
            SmartListPresenter.DeleteButtonClick += SmartListPresenterDeleteButtonClick;
            SmartListPresenter.OpenButtonClick += SmartListPresenterOpenButtonClick;

            // Delete and Open are not in this removal list, so they stay available, and their
            // click handlers are wired just above.
            _model.RemoveButtons(new[] { SmartListPresenter.OkButton,
                SmartListPresenter.CancelButton,
                SmartListPresenter.AddButton,
                SmartListPresenter.EditButton,
                SmartListPresenter.ViewButton,
                SmartListPresenter.OptionsButton });
        }

        private void SetUpSmartListOptions()
        {
            _model.RemoveCutCopyPasteDuplicate();
        }

        private void SetUpSmartListColumns()
        {
            // Description column.
            var colName = new SmartListColumn("Description", RS.PRINT_UI_UD_DESC, typeof(String), true, false, false, true, true, true)
            {
                FillWidthProportion = 1,
                SortState = SmartListColumn.SortingState.Ascending
            };
            // Description fills the width the fixed 200-wide date column leaves, and its ascending
            // sort sets the initial row order.
            SmartListPresenter.ColumnsList.Add(colName);
            // Date column.
            var colDate = new SmartListColumn("DateSentReceived",
                _model.IsXactNetGenerated ? RS.PRINT_UI_UD_DATE_RECV : RS.PRINT_UI_UD_DATE_SENT,
                typeof(DateTime), true, false, false, true, true, true) { Width = 200 };
            // The date caption reads as received when IsXactNetGenerated is true and as sent
            // otherwise.
            SmartListPresenter.ColumnsList.Add(colDate);
        }

        private void SetUpSmartListVisiblePieces()
        {
            // Make sure the buttons panel is visible.
            SmartListPresenter.ShowButtonsPanel = true;
            SmartListPresenter.ShowGroupPanel = false;
            SmartListPresenter.ShowSearchPanel = false;
        }

        #endregion * Init/Destruct **************************************************************************************
        
        #region Event Handlers********************************************************************************************

        private void SmartListPresenterSelectionChanged(object sender, EventArgs e)
        {
            // Open is enabled only for exactly one selected row; with no selection, two or more
            // rows, or no GetSelectedRows delegate, it is disabled.
            SmartListPresenter.OpenButton.IsEnabled = (_model.GetSelectedRows != null) && (_model.GetSelectedRows().Count == 1);
        }

        private void SmartListPresenterDeleteButtonClick(object sender, EventArgs e)
        {
            // Cast is lazy, so a row of another type would only fail when a subscriber enumerates
            // the sequence.
            SysAction.RunAction(DeleteCommandExecuted, _model.GetSelectedRows().Cast<AttachmentDocumentRow>());
        }

        private void SmartListPresenterOpenButtonClick(object sender, EventArgs eventArgs)
        {
            SysAction.RunAction(OpenCommandExecuted, _model.GetSelectedRows().Cast<AttachmentDocumentRow>());
        }

        #endregion * Event Handlers **************************************************************************************

        public override bool OnClosing()
        {
            // Detaching these handlers stops the list presenter from calling into this dialog
            // after it closes.
            SmartListPresenter.SelectionChanged -= SmartListPresenterSelectionChanged;
            SmartListPresenter.DeleteButtonClick -= SmartListPresenterDeleteButtonClick;
            SmartListPresenter.OpenButtonClick -= SmartListPresenterOpenButtonClick;

            return base.OnClosing();
        }
    }
}
