// Written for the build from its callers: 136's EstimateWriterEventHandlers (the "downloading" dialog shown
// while the help file is fetched, made with its message) and Core.UI.Extended's LoadingDialog.
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>
    /// The message a loading dialog shows while work runs.
    /// </summary>
    public class LoadingDialogModel : IModel
    {
        public LoadingDialogModel(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
