/*
 * Defines two screen-state classes; the second inherits the item screen field and adds selection,
 * focus and tab fields.
 */
using System.Xml.Serialization;

using Ixrerio.Busi.Transfer;

namespace Ixrerio.UI.PLControls
{
    class ItmScrState : PLScrState
    {
        public ItmScr ItemScreen;
    }
    class MainItmScrState : ItmScrState
    {
        public string[] SelActs;
        public string FocusAct;
        public int SelTab;
    }
}
