/*
 * Extends PLScrState with matching public fields for globals and for trades: a selection array
 * plus two strings each.
 */
using System;

namespace Ixrerio.UI.PLControls
{
    class BurdenScrState : PLScrState
    {
        public String[] SelGlobals;
        public String FocusGlobal;
        public String GlobalCol;

        public String[] SelTrades;
        public String FocusTrade;
        public String TradeCol;
    }
}
