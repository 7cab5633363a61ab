using System;
using Core.Busi.SmartObjects;

namespace Ixrerio.Busi.Collaboration {
    /// <summary>
    /// Implicit values start at 0, so Imported is 0 and the first not-imported reason is 1.
    /// Reordering members changes stored or compared values.
    /// </summary>
    public enum CollabImportStatus {
        Imported,
        NotImportedDeleted,
        NotImportedNoPTInfo,
        NotImportedExceededQuantity,
        NotImportedCantUseReceipts
    }

    /// <summary>
    /// The values are powers of two so they can be combined, e.g. Inventory | Receipts is 5. None
    /// must stay 0.
    /// </summary>
    [Flags]
    public enum CollabImportInfo {
        None = 0,
        Inventory = 1,
        AdditionalInfo = 2,
        Receipts = 4
    }
}
