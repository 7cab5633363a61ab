/*
 * Declares a profile table of model opening statements keyed by profile and name, with locking,
 * create, read, update and delete, and listing across a list of profiles. Synchronous members
 * return a bool with out parameters for reads. The Async add and update members work with
 * ModelStatement objects instead of records and return the statement through the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
    public interface IModelOpeningStatement : IProfileTable
    {
        /// <summary>
        /// The new modifier hides a same-signature Lock inherited through IProfileTable; Unlock
        /// below does the same.
        /// </summary>
        new bool Lock(string profile, string code, LockTypeEnum lockType, string owner, out string[] lockedBy);
        bool IsLocked(string profile, string code, LockTypeEnum minLockType);
        new bool Unlock(string profile, string code);

		bool Exists(string profile, string name);
        bool Get(string profile, string name, out ModelOpeningStatementRecord rec);
		bool Add(string profile, string name, ModelOpeningStatementRecord rec);
        bool Update(string profile, string name, ModelOpeningStatementRecord rec);
		bool Delete(string profile, string name);
		List<ModelOpeningStatementSelectionItem> GetSelectionItems(List<string> profiles);
		/// <summary>
		/// profiles and queryParams may be null, and the returned list may also be null.
		/// </summary>
		[CanBeNull]List<ModelOpeningStatementSelectionItem> GetSelectionItems([CanBeNull] List<string> profiles, [CanBeNull] ModelOpeningStatementPagedQueryParams queryParams);
		bool AllKeys(out List<ModelOpeningStatementKey> keys, List<string> profiles);
		void GetSelectionItemsAsync(List<string> profiles, Action<ObservableCollection<ModelOpeningStatementSelectionItem>> onComplete);
		void GetSelectionItemsAsync([CanBeNull] List<string> profiles, [CanBeNull]ModelOpeningStatementPagedQueryParams queryParams, [NotNull] Action<ObservableCollection<ModelOpeningStatementSelectionItem>, ModelOpeningStatementPagedQueryParams> onComplete);
		void GetAsync(string profile, string name, Action<string> onComplete);
		/// <summary>
		/// The callback receives a ModelStatement, the same type as the input.
		/// </summary>
		void AddAsync(string profile, ModelStatement statement, Action<ModelStatement> onComplete);
		/// <summary>
		/// Takes both the old and the new statement, with no separate name argument.
		/// </summary>
		void UpdateAsync(string profile, ModelStatement oldStatement, ModelStatement statement, Action<ModelStatement> onComplete);
		/// <summary>
		/// The parameter is named names but takes a single string.
		/// </summary>
		void DeleteAsync(string profile, string names, Action<bool> onComplete);
		/// <summary>
		/// Deletes by full keys, and the callback receives a key list of the same type.
		/// </summary>
		void DeleteListAsync(List<ModelOpeningStatementKey> names, Action<List<ModelOpeningStatementKey>> onComplete);
    }
}
