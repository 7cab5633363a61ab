
/*
 * Extends PLScrState with arrays of selected category and item strings, plus one focused string of
 * each.
 */
namespace Ixrerio.UI.PLControls
{
    class CatScrState: PLScrState
    {
        public string[] SelCats;
        public string FocusCat;
        public string[] SelItms;
        public string FocusItm;
    }
}
