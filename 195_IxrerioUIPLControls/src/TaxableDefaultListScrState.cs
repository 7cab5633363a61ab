using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Data;

using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.Data;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// screen state of the taxable default lists.
    /// </summary>
    class TaxableDefaultListScrState : PLScrState
    {
        /// <summary>
        /// Name of the list that has focus, kept so the form can bring focus back to it when the
        /// view is restored.
        /// </summary>
        public string FocusList;
        /// <summary>
        /// Names of the selected lists.
        /// </summary>
        public string[] SelLists;
        public string ListCol;
    }//TaxableDefaultListScrState
}
