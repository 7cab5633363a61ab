/*
 * An immutable result of one render asset transfer: the outcome, the asset's name, and whether it
 * was an upload or a download. Unknown is listed first in both enums, so it is their default
 * value.
 */
namespace Sketch.Interface
{
    public class RenderAssetStatus
    {
        public enum StatusType
        {
            Unknown,
            Failed,
            Success,
            NotFound,
            TimedOut,
        }

        public enum TransferType
        {
            Unknown,
            Upload,
            Download,
        }

        public StatusType Status { get; }
        public string AssetName { get; }
        public TransferType Transfer { get; }

        public RenderAssetStatus( StatusType status, string assetName, TransferType transfer )
        {
            Status = status;
            AssetName = assetName;
            Transfer = transfer;
        }
    }
}
