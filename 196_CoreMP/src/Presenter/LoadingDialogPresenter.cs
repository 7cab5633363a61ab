// Written for the build from its callers: 136's EstimateWriterEventHandlers (binds Core.UI.Extended's
// LoadingDialog to a LoadingDialogModel) and LoadingDialogWrapper, the dialog's base.
namespace Core.MP.Presenter
{
    using Core.MP.Model;
    using Core.Sys;

    /// <summary>
    /// Presenter of a loading dialog: it only shows the model's message.
    /// </summary>
    public class LoadingDialogPresenter : PresenterDialog<LoadingDialogModel>
    {
        public LoadingDialogPresenter(LoadingDialogModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        /// <summary>The message to show.</summary>
        public string Message => this._model.Message;
    }
}
