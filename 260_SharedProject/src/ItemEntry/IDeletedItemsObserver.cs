/*
 * A disposable observer that is told, without arguments, that items were deleted.
 */
using System;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public interface IDeletedItemsObserver : IDisposable
    {
		void DeletedItems();
    }
}
