 
/*
 * Carries a busy flag and the text to show while busy.
 */
using Core.Win32;
 
namespace Ixrerio.MP.Global.Model.Messages
{ 
    public class ControlCenterBusyMessage
    {
        public bool IsBusy { get; set; }
        public string DisplayMessage { get; set; }
    }
 
}
