/*
 * A disposable observer that receives a new sequence of selected group integers.
 */
using System;
using System.Collections.Generic;

namespace Shared.Project.ItemEntry
{
    public interface ISelectedGroupsObserver : IDisposable
    {
        void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups);
    }
}
