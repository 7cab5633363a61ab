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
        NotImportedCantUseReceipts,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        ActivityDoesNotExist,
        CarrierDoesNotExist,
        ProjectDoesNotExist,
        ReceiptAlreadyExists,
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
        Receipts = 4,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end as the next free bits, no number moved.
        ProjectNotFound = 8,
        DocInfo = 16,
        EstInfo = 32,
    }
}
