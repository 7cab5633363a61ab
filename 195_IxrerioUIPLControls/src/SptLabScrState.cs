/*
 * Holds selection and focus fields for a screen state, adding plain data to PLScrState without
 * logic.
 */
using Core.UI;

namespace Ixrerio.UI.PLControls
{
    internal class SptLabScrState : PLScrState
    {
        public string[] SelSpts;
        public string FocusSpt;
        public int SelSptTab;
        public string[] SelItms;
        public string FocusItm;

        /// <summary>
        /// Leaves every field at its default: arrays and strings null, SelSptTab zero.
        /// </summary>
        public SptLabScrState()
        {
        }
    }
}
