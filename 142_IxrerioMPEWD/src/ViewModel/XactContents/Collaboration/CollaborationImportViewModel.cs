using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration
{
    /// <summary>
    /// ViewModel for the Dialog CollaborationImport.
    /// </summary>
    public class CollaborationImportViewModel : PresenterDialog<ICollaborationImportModel>
    {
        #region Public Actions

        /// <summary>
        /// Triggered when we require the import report to be printed.
        /// </summary>
        public Action<string> EventPrint;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CollaborationImportViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public CollaborationImportViewModel(ICollaborationImportModel model) : base(model)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Runs after-initialize operations, this is typically done to test events.
        /// </summary>
        public override void Initialized()
        {
            // Checks that the print handler has been attached once the dialog is set up.
            TestEvents();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Tests the events.
        /// </summary>
        private void TestEvents()
        {
            base.TestEventList(EventPrint);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the event print to print the import report.
        /// </summary>
        public void PrintButtonClicked()
        {
            // Raises EventPrint with the model's report text; throws if no handler was attached.
            EventPrint(_model.ImportReportString);
        }

        /// <summary>
        /// OK button clicked. Closing the dialog.
        /// </summary>
        public void OKButtonClicked()
        {
            // OK only closes the dialog and does nothing else.
            CloseWindow();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the dialog title.
        /// </summary>
        /// <value>The dialog title.</value>
        public string DialogTitle
        {
            get { return _model.DialogTitle; }
        }

        /// <summary>
        /// Gets the information title.
        /// </summary>
        /// <value>The information title.</value>
        public string InformationTitle
        {
            get { return _model.InformationTitle; }
        }

        /// <summary>
        /// Gets the type of the import.
        /// </summary>
        /// <value>The type of the import.</value>
        public CollaborationImportType ImportType
        {
            get { return _model.ImportType; }
        }

        /// <summary>
        /// Gets the import error string.
        /// </summary>
        /// <value>The import error string.</value>
        public string ImportErrorString
        {
            get { return _model.ImportErrorString; }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IEnumerable<CollabItem> Items
        {
            get { return _model.Items; }
        }

        /// <summary>
        /// Gets the IXRERIO state.
        /// </summary>
        /// <value>The IXRERIO state.</value>
        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        /// <summary>
        /// Gets a value indicating whether [has items not imported].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [has items not imported]; otherwise, <c>false</c>.
        /// </value>
        public bool HasItemsNotImported
        {
            get { return _model.HasItemsNotImported; }
        }
        #endregion
    }
}
