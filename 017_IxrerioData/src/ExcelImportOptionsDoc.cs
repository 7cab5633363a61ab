/*
 * Holds Excel import options as a standalone XML document. Its three values are attributes:
 * whether to run searches, whether to highlight items, and the amount used for highlighting. Each
 * getter reads its attribute and each setter writes it directly, so values live only in the
 * document and the object holds no state of its own.
 */
#region Using directives

using Core.Sys;
using Core.Data.Estimation;

#endregion

namespace Ixrerio.Data
{
    /// <summary>
    /// This document is used to store the Excel MultiSheet Importes options and therefore is saved on musers terminals.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExcelImportOptionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("EXCEL_IMPORT_OPTIONS");
        private static readonly XMLTag ATTR_PERFORM_SEARCH = XMLTagStrings.GetTag("PerformSearches");
        private static readonly XMLTag ATTR_HIGHLIGHT_ITEMS = XMLTagStrings.GetTag("HighlightItems");
        private static readonly XMLTag ATTR_HIGHLIGHT_ITEM_AMT = XMLTagStrings.GetTag("HighlightItemsAmt");

        public ExcelImportOptionsDoc()
            :base(TAG_ID)
        { }

        public bool PerformSearches
        {
            get { return ReadBool(ATTR_PERFORM_SEARCH); }
            set { Write(ATTR_PERFORM_SEARCH, value); }
        }

        public bool HighlightItems
        {
            get { return ReadBool(ATTR_HIGHLIGHT_ITEMS); }
            set { Write(ATTR_HIGHLIGHT_ITEMS, value); }
        }

        public double HighlightItemsAmount
        {
            get { return ReadDouble(ATTR_HIGHLIGHT_ITEM_AMT); }
            set { Write(ATTR_HIGHLIGHT_ITEM_AMT, value); }
        }
    }
}
