/*
 * Callback that receives the file path once a help file download finishes.
 */
namespace EldeRex.Login
{
    public interface IHelpFileDownloadDialogListener
    {
        void OnDownloadFinish(string filePath);
    }
}
