/*
 * Screen state: the selected and focused LabMin and item strings, kept as public fields.
 */
using System;

namespace Ixrerio.UI.PLControls {
    internal class LabMinScrState : PLScrState {
        public String[] SelLabMins;
        public String FocusLabMin;
        public String[] SelItms;
        public String FocusItm;
    }
}
