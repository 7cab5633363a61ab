/*
 * Declares a table of deleted-estimate records that also carries the members of IProfileTable and
 * IUserCode. Each synchronous member returns its result directly or through an out parameter. Each
 * one also has an Async form that returns nothing and hands the same kind of result to an
 * onComplete callback.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IDeletedEstimates : Core.Interface.ITables.IProfileTable, Core.Interface.ITables.IUserCode
    {
        bool Add(DeletedEstimateRecord rec);
        bool Update(DeletedEstimateKey key, DeletedEstimateRecord rec);
        bool Delete(DeletedEstimateKey key);
        /// <summary>
        /// This overload takes an XWDateTime named before instead of a DeletedEstimateKey, so it
        /// selects records by time rather than by a single key.
        /// </summary>
        bool Delete(XWDateTime before);

        List<DeletedEstimateSelectionItem> GetSelectionItems(string projectID);
        /// <summary>
        /// Paged reads take an XWDateTime named after plus a DeletedEstimatePagedQueryParams. The
        /// async form passes a DeletedEstimatePagedQueryParams back to its callback alongside the
        /// list.
        /// </summary>
        List<DeletedEstimateSelectionItem> GetPagedSelectionItems(XWDateTime after, DeletedEstimatePagedQueryParams queryParams);

        bool Get(DeletedEstimateKey key, out DeletedEstimateRecord rec);

        void AddAsync(DeletedEstimateRecord rec, Action<bool> onComplete);
        void UpdateAsync(DeletedEstimateKey key, DeletedEstimateRecord rec, Action<bool> onComplete);
        void DeleteAsync(DeletedEstimateKey key, Action<bool> onComplete);
        void DeleteAsync(XWDateTime before, Action<bool> onComplete);
        void GetSelectionItemsAsync(string projectID, Action<List<DeletedEstimateSelectionItem>> onComplete);
        void GetPagedSelectionItemsAsync(XWDateTime after, DeletedEstimatePagedQueryParams queryParams, Action<List<DeletedEstimateSelectionItem>, DeletedEstimatePagedQueryParams> onComplete);
        /// <summary>
        /// The callback receives the bool and record that Get gives through its return value and
        /// out parameter.
        /// </summary>
        void GetAsync(DeletedEstimateKey key, Action<bool, DeletedEstimateRecord> onComplete);
    }
}
