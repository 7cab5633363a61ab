/*
 * Lists the stages an image download can be in, including failure.
 */
namespace Ixrerio.Busi.EstimateData
{
    public enum ImageDownloadState
    {
        Unknown,
        Downloading,
        Downloaded,
        ErrorDownloading
    }
}
