/*
 * Declares a profile table holding two kinds of records: link records keyed by country, state and
 * type, and document records keyed by type and code. Each kind has its own Count, Add, Delete,
 * Update, Get and listing overloads. The Async members report through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IPCA : IProfileTable
    {
		/// <summary>
		/// Returns a map from string keys to int counts for one type.
		/// </summary>
		Dictionary<string, int> GetCodeCountsByType(string type);
		int Count(CountryType country, string state, string type, int atMost);
        bool Add(PCALinkRecord record);
		bool Delete(CountryType country, string state, string type);
		bool Update(CountryType country, string state, string type, PCALinkRecord record);
		/// <summary>
		/// The list must not be null, but the completion callback may be.
		/// </summary>
		void UpdateOrAddAsync([NotNull] List<PCALinkRecord> lstRecords, [CanBeNull]Action onComplete);
        bool Get(CountryType country, string state, string type, out PCALinkRecord record);
        List<PCASelectionItem> GetSelectionItems(CountryType country, string state, string type);
        int Count(string type, string code, int atMost);
        bool Add(PCADocRecord record);
        /// <summary>
        /// The allLinks flag is part of deleting a document record by type and code.
        /// </summary>
        bool Delete(string type, string code, bool allLinks);
        bool Update(string type, string code, PCADocRecord record);
		/// <summary>
		/// Renames a type, and UpdateCode renames a code within a type.
		/// </summary>
		bool UpdateType(string type, string newType);
        bool UpdateCode(string type, string code, string newCode);
		bool Get(string type, string code, out PCADocRecord record);
        List<PCASelectionItem> GetSelectionItems(string type);

		void GetAsync(CountryType country, string state, string type, Action<PCALinkRecord> onComplete);
		void GetAsync(string type, string code, Action<PCADocRecord> onComplete);
		void GetSelectionItemsAsync(string type, [NotNull] Action<ObservableCollection<PCASelectionItem>> onComplete);
		void GetSelectionItemsAsync(CountryType country, string state, string type, [NotNull] Action<ObservableCollection<PCASelectionItem>> onComplete);
		void GetCountAsync(CountryType country, string state, string type, int atMost, [NotNull] Action<int> onComplete);
		/// <summary>
		/// Same count request as the overload above but without a country argument.
		/// </summary>
		void GetCountAsync(string state, string type, int atMost, [NotNull] Action<int> onComplete);
		void DeleteAsync(string type, string code, bool allLinks, Action<bool> onComplete);
		void DeleteWithCountryAsync(CountryType country, string state, string type, Action<bool> onComplete);
    }
}
