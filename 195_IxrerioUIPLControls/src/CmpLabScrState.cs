using Core.Data;
using Core.UI;
using Core.MP;

using Ixrerio.Busi;
using Ixrerio.MP.CovLoss;

namespace Ixrerio.UI.PLControls
    {
    /// <summary>
    /// Screen state for this view, holding selections and focus so the same view can be restored
    /// later.
    /// </summary>
    internal class CmpLabScrState : PLScrState
        {
        //States...
        public string[] SelCmps;            //Selected company
        /// <summary>
        /// Single focused company, kept apart from the selected set.
        /// </summary>
        public string FocusCmp;             //Focus company
        public string[] SelItms;            //Selected item
        public string FocusItm;             //Focus item
        }
    }
