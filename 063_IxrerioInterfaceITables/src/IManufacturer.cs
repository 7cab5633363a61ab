/*
 * Declares synchronous create, read, update, delete and listing operations for manufacturer
 * records keyed by name.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IManufacturer : IXm8InstanceTable
    {
        bool Add(ManufacturerRecord record);
        bool Get(string name, out ManufacturerRecord record);
        bool Delete(string name);
        bool Update(string name, ManufacturerRecord record);
        List<ManufacturerSelectionItem> GetSelectionItems();
    }
}
