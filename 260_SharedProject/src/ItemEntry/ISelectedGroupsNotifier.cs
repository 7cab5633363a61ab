/*
 * Tracks selected groups as integers, accepts a new selection list and registers observers behind
 * an IDisposable handle.
 */
using System;
using System.Collections.Generic;

namespace Shared.Project.ItemEntry
{
    public interface ISelectedGroupsNotifier
    {
        IEnumerable<int> SelectedGroups { get; }
        IDisposable RegisterSelectedGroupsObserver(ISelectedGroupsObserver observer);
        void UpdateSelectedGroups(List<int> selections);
    }
}
