/*
 * Plain import settings; the default value has both flags false and threshold 0.
 */
namespace Ixrerio.Busi {
    public struct XactContentsImportOptions {
        public bool DoSearch;
        public bool HighlightItems;
        public double HighlightItemsAbove;
    }
}
