/*
 * Exposes the model's log text, title and subtitle as read-only properties for a dialog; it has no
 * commands of its own and does no work when initialized.
 */
using Core.Sys;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
    {
    public class MultAdmDLImportLogPresenter : PresenterDialog<MultAdmDLImportLogModel>
        {
        public MultAdmDLImportLogPresenter([NotNull] MultAdmDLImportLogModel model)
            : base(model)
            {

            }
        public override void Initialized()
            {
            } // Initialized
        /// <summary>
        /// Returns the model's log as is, with no formatting or translation.
        /// </summary>
        [NotNull]
        public string Log
            {
            [NotNull]
            get
                {
                return _model.Log;
                } // get
            } // Log

        [NotNull]
        public string Title
            {
            [NotNull]
            get
                {
                return _model.Title;
                } // get
            } // Title

        [NotNull]
        public string SubTitle
            {
            [NotNull]
            get
                {
                return _model.SubTitle;
                } // get
            } // SubTitle
        } // class MultAdmDLImportLogPresenter
    } // namespace Ixrerio.MP.Global.Presenter
