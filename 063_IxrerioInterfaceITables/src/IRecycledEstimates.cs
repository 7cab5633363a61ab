/*
 * Declares a table of recycled estimate records that also carries the members of IProfileTable and
 * IUserCode. A record's deleted flag can be set through UpdateDeleted, separately from Delete.
 * Besides key-based add, update, get and delete, it can reserve matching records under a
 * ReservationID and later delete by that ReservationID. Async callback forms exist for the
 * key-based members, UpdateDeleted and GetSelectionItems, but not for reserving.
 */
using System;
using Core.Sys;
using Core.Interface.ITables;

using System.Collections.Generic;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface accepted by implementations of the recycled estimates process engine.
    /// </summary>
    public interface IRecycledEstimates : IProfileTable, IUserCode
    {
        bool Add(RecycledEstimateRecord rec);
        bool Update(RecycledEstimateKey key, RecycledEstimateRecord rec);
        bool UpdateDeleted(RecycledEstimateKey key, bool deleted);
        /// <summary>
        /// The selection arguments and maxToReserve are all nullable, while reservationID is not.
        /// The count actually reserved comes back in numReserved.
        /// </summary>
        bool ReserveRecords(int? instance, InstanceType? instanceType, DateTime? before, bool? isDeletedEstimate, ReservationID reservationID, int? maxToReserve, out int numReserved);
        bool DeleteReserved(ReservationID reservationID);
        bool Delete(RecycledEstimateKey key);
        /// <summary>
        /// The deleted argument is nullable here, unlike the plain bool taken by UpdateDeleted.
        /// </summary>
        List<RecycledEstimateSelectionItem> GetSelectionItems(string projectID, bool? deleted);
        bool Get(RecycledEstimateKey key, out RecycledEstimateRecord rec);
        void AddAsync(RecycledEstimateRecord rec, Action<bool> onComplete);
        void UpdateAsync(RecycledEstimateKey key, RecycledEstimateRecord rec, Action<bool> onComplete);
        void UpdateDeletedAsync(RecycledEstimateKey key, bool deleted, Action<bool> onComplete);
        void DeleteAsync(RecycledEstimateKey key, Action<bool> onComplete);
        void GetSelectionItemsAsync(string projectID, bool? deleted, Action<List<RecycledEstimateSelectionItem>> onComplete);
        void GetAsync(RecycledEstimateKey key, Action<bool, RecycledEstimateRecord> onComplete);
    }
}
