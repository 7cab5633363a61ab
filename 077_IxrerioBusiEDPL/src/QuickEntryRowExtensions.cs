using System.Windows.Media;

namespace Ixrerio.Busi.EDPL
{
    /// <summary>
    /// Extensions to the IQuickEntryRow interface for e.g. Silverlight support
    /// </summary>
    public static class QuickEntryRowExtensions
    {
        /// <summary>
        /// Sienna color, added for text formatting of Labor Upgrade line items.
        /// </summary>
        public static Color Sienna = Color.FromArgb(0xFF, 0xA0, 0x52, 0x2D);

        /// <summary>
        /// Get the Foreground text color for the given Silverlight
        /// DataGrid row.  Ideally, this would be bound directly to 
        /// the "Foreground" property of the row, but Silverlight
        /// DataGrid's don't support this.
        /// </summary>
        public static Color GetRowForegroundColor(this IQuickEntryRow row, bool isModified = false)
        {
            // The checks run in priority order, so the first match wins. For example, a read-only
            // row is gray even if it is an upgrade or a credit item.
            int id = row.ID;

            // Id -1 always forces black, before any other state is considered.
            if (id == -1)
            {
                return Colors.Black;
            }

            if (row.IsReadOnly)
            {
                return Colors.Gray;
            }

            if (isModified)
            {
                return Colors.Green;
            }

            if (row.IsUpgrade)
            {
                return QuickEntryRowExtensions.Sienna;
            }

            // Rows that do not accumulate in the initial settlement are grayed out before the
            // sketch and credit colours are checked.
            if (!row.DoesItemAccumulateInInitialSettlement)
            {
                return Colors.Gray;
            }

            // A non-null TransferItemDoc is only needed from this point on.
            var transferItemDoc = row.TransferItemDoc;

            if (transferItemDoc.SketchAlgorithmType != (int)Sketch.Interface.AlgorithmType.None)
            {
                return Colors.Purple;
            }

            if (transferItemDoc.CreditItem)
            {
                return Colors.Red;
            }

            return Colors.Black;
        }
    }
}
