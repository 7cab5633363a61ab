/*
 * Help center actions: request a help document, open an ECenter page given a SeamlessLoginPage,
 * open the online training center, and open Jalterel help.
 */
using Shared.Networking.Api;

namespace EldeRex.Help
{
    public interface IHelpCenterListener
    {
        void OnHelpDocumentRequested();

        void OnECenterPageClicked(SeamlessLoginPage page);

        void OnOnlineTrainingCenterClicked();

        void JalterelHelpClicked();
    }
}
