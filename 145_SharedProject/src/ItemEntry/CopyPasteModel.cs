/*
 * Holds the items copied for pasting and the reference ids of pasted items, as two lists.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public class CopyPasteModel
    {
        public List<TransferItemDoc> CopiedItems { get; } = new List<TransferItemDoc>();
        public List<int> PastedRefIds { get; } = new List<int>();
    }
}
