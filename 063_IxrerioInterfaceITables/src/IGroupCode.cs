/*
 * Declares a profile table of group code records keyed by description. Synchronous members return
 * a bool with out parameters for reads, and Async twins report through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IGroupCode : IProfileTable
    {
        bool Exists(string desc);
		/// <summary>
		/// Takes selection items rather than a description, unlike the other members keyed by desc.
		/// </summary>
		bool Delete(ObservableCollection<GroupCodeSelectionItem> items);
		bool Add(GroupCodeRecord record);
        bool Update(string desc, GroupCodeRecord record);
        bool Get(string desc, out GroupCodeRecord record);
        /// <summary>
        /// Only the listing members take a profile; the types array names the grouping types to
        /// list.
        /// </summary>
        List<GroupCodeSelectionItem> GetSelectionItems(string profile, GroupingType[] types);

		void ExistsAsync(string desc, Action<bool> onComplete);
		void DeleteAsync(ObservableCollection<GroupCodeSelectionItem> items, Action<bool> onComplete);
		void AddAsync(GroupCodeRecord record, Action<bool> onComplete);
		void GetAsync(string desc, Action<GroupCodeRecord> onComplete);
		void GetSelectionItemsAsync(string profile, GroupingType[] types, Action<ObservableCollection<GroupCodeSelectionItem>> onComplete);
    }
}
