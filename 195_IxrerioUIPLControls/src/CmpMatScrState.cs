/*
 * Holds the selected and focused component and item names as a PLScrState.
 */
namespace Ixrerio.UI.PLControls
{
    internal class CmpMatScrState : PLScrState
    {
        public string[] SelCmps;
        public string FocusCmp;
        public string[] SelItms;
        public string FocusItm;
    }
}
