/*
 * Downloads the help file described by a HelpFileDocs value.
 */
using Ixrerio.Data.NetworkingModels;

namespace EldeRex.Help
{
    public interface IHelpFileDownloader
    {
        void DownloadHelpFile(HelpFileDocs helpFile);
    }
}
