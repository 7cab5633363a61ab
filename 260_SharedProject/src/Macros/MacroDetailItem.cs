/*
 * Pairs one transfer item with its attached notes; the note list starts empty and is never null.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.Macros
{
    public class MacroDetailItem
    {
        public TransferItemDoc ItemDoc { get; set; }

        public List<TransferItemDoc> AttachedNoteItems { get; private set; }

        public MacroDetailItem()
        {
            AttachedNoteItems = new List<TransferItemDoc>();
        }
    }
}
