/*
 * Contract for a controller over paged smart lists: it exposes the box type, a settable filter and
 * the selected rows, raises UpdateAllCounts, and offers refresh, count-update and cleanup calls.
 */
using System;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Data;
using Ixrerio.Busi;
using Ixrerio.Data;

namespace Ixrerio.MP.VelmeRo.ViewModels
{
    public interface IVelmeRoSmartObjectController
    {
        // Events
        event Action UpdateAllCounts;

        // Properties
        LordeVexBoxType BoxType { get; }
        LordeVexFilterType SelectedFilter { get; set; }
        /// <summary>
        /// Because the setter can replace the whole collection, code subscribed to the old
        /// instance's change events does not see the new one.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<IPagedSmartListRow> SelectedRows { get; set; }

        // Methods
        void Refresh(RefreshPagedDataEventArgs.RefreshReason reason);
        void UpdateCountInformation();
        void Cleanup();
    }
}
