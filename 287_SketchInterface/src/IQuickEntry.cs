/*
 * Extends the item list with a delete event, a price list reset and a read-only switch.
 */
using System;

namespace Sketch.Interface
{
    public interface IQuickEntry : IItemList, IDisposable
    {
        event EventHandler OnItemDelete;
        void ResetPricelist();
        void SetReadOnly(bool readOnly);
    }
}
