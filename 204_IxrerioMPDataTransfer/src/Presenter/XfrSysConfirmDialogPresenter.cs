/*
 * Backs a conflict-confirmation dialog whose message text and merge-option visibility live in the
 * model. A button click maps its command string to an XfrConfirmFlag stored on the model, then
 * closes the window, so the caller reads the choice from the model afterwards.
 */
using System.Windows;
using Ixrerio.Busi.DataTransfer;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class XfrSysConfirmDialogPresenter : PresenterDialog<Model.XfrSysConfirmDialogModel>
    {
        public XfrSysConfirmDialogPresenter([NotNull] Model.XfrSysConfirmDialogModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
            // N/A
        }

        #region bindable properties

        [NotNull]
        public string MessageText
        {
            get { return _model.MessageText; }
            set { _model.MessageText = value; OnChange("MessageText"); }
        }

        [NotNull]
        public Visibility MergeOpt
        {
            get { return _model.MergeOpt; }
            set { _model.MergeOpt = value; OnChange("MergeOpt"); }
        }


        [NotNull]
        public XfrConfirmFlag ConfirmFlag
        {
            get { return _model.ConfirmFlag; }
            private set { _model.ConfirmFlag = value; }
        }

        #endregion

        /// <summary>
        /// The strings must match the view's button parameters exactly. An unrecognized choice
        /// leaves ConfirmFlag unchanged but still closes the window.
        /// </summary>
        public void ButtonClick([NotNull] string choice)
        {
            switch (choice)
            {
                case "Skip":
                    ConfirmFlag = XfrConfirmFlag.Skip;
                    break;
                case "Overwrite":
                    ConfirmFlag = XfrConfirmFlag.Overwrite;
                    break;
                case "Merge":
                    // The "Merge" button maps to MergeOrRename, so one option covers both
                    // behaviours.
                    ConfirmFlag = XfrConfirmFlag.MergeOrRename;
                    break;
            }
            CloseWindow();
        }

    }
}
