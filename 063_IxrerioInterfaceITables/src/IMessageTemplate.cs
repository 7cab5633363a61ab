/*
 * Declares a table of message templates keyed by name, with synchronous create, read, update and
 * delete, and Async members that report through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IMessageTemplate : IXm8InstanceTable
    {
        bool AnyExist();
		bool Exists(string name);
		bool Add(MessageTemplateRecord record);
		bool Get(string name, out MessageTemplateRecord record);
        bool Update(string name, MessageTemplateRecord record);
        bool Delete(string name);
        List<MessageTemplateSelectionItem> GetSelectionItems();

		/// <summary>
		/// Add-if-absent exists only in async form; the synchronous side offers Add and Exists
		/// separately.
		/// </summary>
		void AddIfNotExistAsync(MessageTemplateRecord record, Action<bool> onComplete);
		void ExistsAsync(string name, Action<bool> onComplete);
		void GetAsync(string name, Action<bool, MessageTemplateRecord> onComplete);
		void DeleteAsync(string name, Action<bool> onComplete);
		/// <summary>
		/// The callback receives a collection of names, like the list input.
		/// </summary>
		void DeleteListAsync(ObservableCollection<string> names, Action<ObservableCollection<string>> onComplete);
		void GetSelectionItemsAsync(Action<ObservableCollection<MessageTemplateSelectionItem>> onComplte);
    }
}
