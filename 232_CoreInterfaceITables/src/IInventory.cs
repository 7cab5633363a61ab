/*
 * Declares the per-instance inventory table of InventoryRecord entries keyed by integer id, with
 * status transitions, pending-update listing and program-update version lookup.
 */
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IInventory : ICoreInstanceTable
    {
        bool Exists(int id);

        int BaseInstance { get; }

        bool Add(InventoryRecord record);

        bool Get(int id, out InventoryRecord record);

        bool Update(int id, InventoryRecord record);

        bool Delete(int id);

        bool NeedsToRunForProfiles(int id, List<string> profiles, List<string> profilesToForceToUpdate);

        /// <summary>
        /// Returns a bool and gives the following version through out nextVersion;
        /// GetProgramUpdateIDs lists the ids for a given version.
        /// </summary>
        bool HasProgramUpdate(int currentVersion, out int nextVersion);

        List<int> GetProgramUpdateIDs(int version);

        /// <summary>
        /// Takes both the old and the new status, not just the new one.
        /// </summary>
        bool UpdateStatus(int id, InventoryStatusEnum oldStatus, InventoryStatusEnum newStatus);

        bool RemoveIDsOfType(SmartObjectTypeEnum type, int exceptForThisID);

        bool GetPendingUpdates(out InventoryRecord[] records);

        bool GetRecords(int id, out InventoryRecord[] records);

        List<InventorySelectionItem> GetSelectionItems(int id);
    }
}
