/*
 * Declares synchronous create, read, update, delete and listing operations for inventory item
 * records keyed by name, with bool results and an out parameter for reads.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IInventoryItem : IXm8InstanceTable
    {
        bool Exists(string name);
        bool Add(InventoryItemRecord record);
        bool Get(string name, out InventoryItemRecord record);
        bool Update(string name, InventoryItemRecord record);
        bool Delete(string name);
        List<InventoryItemSelectionItem> GetSelectionItems();
    }
}
