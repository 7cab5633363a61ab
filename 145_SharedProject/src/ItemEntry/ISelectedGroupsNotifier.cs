using System;
using System.Collections.Generic;
using Shared.Data;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// An interface representing something which knows the currently selected
    /// <see cref="ItemsGroup"/>.
    /// </summary>
    public interface ISelectedGroupsNotifier
    {
        /// <summary>
        /// Gets the selected groups that are supposed to have items displayed
        /// to the user.
        /// </summary>
        IEnumerable<int> SelectedGroups { get; }

        /// <summary>
        /// Registers an observer to be notified when the current selection
        /// changes.
        /// </summary>
        /// <param name="observer">
        /// The observer of interest.
        /// </param>
        IDisposable RegisterSelectedGroupsObserver(ISelectedGroupsObserver observer);
    }

    /// <summary>
    /// Receives the full new selection each time, not a change list.
    /// </summary>
    public interface ISelectedGroupsObserver : IDisposable
    {
        void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups);
    }
}
