/*
 * Declares a render asset updater driven by an IHost, with upload progress reported through a
 * callback.
 */
namespace Sketch.Interface
{
    public interface IRenderAssetUpdater
    {
        public enum TransferState
        {
            InProgress,
            Cancelled,
            Error,
            Complete
        }
        /// <summary>
        /// Each report gives a percent, a status message and one of the four TransferState values.
        /// </summary>
        public delegate void ProgressCallback(double percentProgress, string statusMessage, TransferState state);
        void UpdateRenderAssets(IHost iHost);
        bool UpdateIsComplete();
        bool UploadInProgress();
        void UploadRenderAssets(IHost iHost, string uploadPath, ProgressCallback callback);
        void CancelUpload(IHost iHost, string rootPath, ProgressCallback callback);
    }
}
