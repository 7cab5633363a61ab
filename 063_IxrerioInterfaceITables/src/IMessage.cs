/*
 * Declares a per-user message table with separate inbox and outbox sides, plus counts and paged
 * listing. Synchronous members return a bool with out parameters, and Async twins report through
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IMessage : IXm8InstanceTable , IUserCode
    {
        /// <summary>
        /// Each message is addressed by three parts: user ID, the inbox flag and the message name.
        /// </summary>
        bool Exists(string userID, bool inbox, string name);
		bool Add(MessageRecord record, ref string reason);
		bool Get(string userID, bool inbox, string name, out MessageRecord record);
        bool Update(string userID, bool inbox, string name, MessageRecord record);
        bool Delete(string userID, bool inbox, string name);
		/// <summary>
		/// userID and inbox may be null, and the counts out parameter is marked never null.
		/// </summary>
		bool GetCounts([CanBeNull] string userID, [CanBeNull]bool? inbox, [NotNull] out InboxUserCountList counts);
		List<MessageSelectionItem> GetSelectionItems(string userID, bool? inbox, MessagePagedQueryParams queryParams);

		void AddAsync(MessageRecord record, Action<bool,string> onComplete);
		void ExistsAsync(string userID, bool inbox, string name, Action<bool> onComplete);
		void GetAsync(string userID, bool inbox, string name, Action<bool, MessageRecord> onComplete);
		void UpdateAsync(string userID, bool inbox, string name, MessageRecord record, Action<bool> onComplete);
		void DeleteAsync(string userID, bool inbox, string name, Action<bool> onComplete);
		/// <summary>
		/// Deletes several messages by mapping each name to its inbox flag; the callback receives a
		/// collection of names.
		/// </summary>
		void DeleteListAsync(string userID, Dictionary<string, bool> nameAndInbox, Action<ObservableCollection<string>> onComplete);
		void GetCountsAsync([CanBeNull] string userID, [CanBeNull]bool? inbox, [NotNull] Action<bool, InboxUserCountList> onComplete);
		/// <summary>
		/// The callback receives the page of items and an int.
		/// </summary>
		void GetSelectionItemsAsync(string userID, bool? inbox, MessagePagedQueryParams queryParams, Action<ObservableCollection<MessageSelectionItem>, int> onComplete);
    }
}
