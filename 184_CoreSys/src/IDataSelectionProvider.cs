/*
 * Exposes the currently selected items as untyped objects.
 */
using System.Collections.Generic;

namespace Core.Sys
{
    public interface IDataSelectionProvider
    {
        IEnumerable<object> GetSelectedItems();
    }
}
