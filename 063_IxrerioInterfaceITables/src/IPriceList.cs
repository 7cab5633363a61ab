/*
 * Declares the contract for a price-list table built on IXm8InstanceTable. It covers locking,
 * existence checks and lookups narrowed by a list of profile codes, and reading and writing whole
 * PLDoc documents or their raw bytes. It also covers selection-item queries with optional paging,
 * archiving to an IArchivedPriceList and restoring from a PLDoc. The synchronous members mostly
 * return a bool and hand data back through out parameters, some with an out reason string. A
 * second group declares void counterparts that deliver the same values to an onComplete callback,
 * so code after the call cannot use the result and must continue inside the callback.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Core.Sys;
using System.Collections.ObjectModel;

namespace Ixrerio.Interface.ITables {

    public interface IPriceList : IXm8InstanceTable {

        #region SQLite specific. Used during automated data import when renaming duplicates.

        string NewNameDuringImport { get; set; }

        #endregion

        #region Lock methods

        /// <summary>
        /// Two Lock overloads: this one also takes an owner and returns a string array through
        /// lockedBy, while the next takes only the name and lock type; note that Lock takes a name
        /// while IsLocked and Unlock take a code.
        /// </summary>
        bool Lock(string name, Core.Interface.ITables.LockTypeEnum lockType, string owner, out string[] lockedBy);
        bool Lock(string name, Core.Interface.ITables.LockTypeEnum lockType);
        /// <summary>
        /// The lock type passed in is a minimum rather than an exact value, so the answer can
        /// depend on which LockTypeEnum level the caller asks about.
        /// </summary>
        bool IsLocked(string code, Core.Interface.ITables.LockTypeEnum minLockType);
        bool Unlock(string code);

        #endregion

        #region Lifecycle methods

        /// <summary>
        /// These four lookups take a list of profile codes to narrow the search; the first two
        /// return a code string rather than a bool.
        /// </summary>
        string GetFirstCode(List<string> profiles);
        string GetMostRecentlyModifiedPL(List<string> profiles);
        bool AnyExist(List<string> profiles);
        bool Exists(List<string> profiles, string code);
        bool IsFendanexPricing(string code);
        bool Delete(string code);
        /// <summary>
        /// Because exists is a nullable bool, a caller may pass true or false when it already knows
        /// whether the row is present, or null to leave that undecided; code may be null but doc
        /// must not be.
        /// </summary>
        bool AddOrUpdateDoc(bool? exists, [CanBeNull] string code, [NotNull] PLDoc doc);
        /// <summary>
        /// Two reads of the same stored document: SelectDocBytes hands back raw bytes and SelectDoc
        /// a PLDoc, both with an out reason string marked CanBeNull.
        /// </summary>
        bool SelectDocBytes([NotNull] string code, [CanBeNull] out byte[] bytes, [CanBeNull] out string reason);
        bool SelectDoc([NotNull] string code, [NotNull] out PLDoc doc, [CanBeNull] out string reason);
        bool FixCRC(string code);

        #endregion
		
		#region Read methods

		/// <summary>
		/// These overloads differ only in the out parameter's type, so the caller chooses
		/// PriceListRecord or PLDataCollectionInfo by the variable it passes.
		/// </summary>
		bool Get(string code, out PriceListRecord record);
		bool Get(string code, out PLDataCollectionInfo info);
        int GetCurrency(string code);

		#endregion

		#region Write methods

		/// <summary>
		/// Takes the same PLDataCollectionInfo type the second Get returns, so a caller can read
		/// that info, change it and write it back under the same code.
		/// </summary>
		bool Update(string code, PLDataCollectionInfo info);

		#endregion
		
		#region Query methods

		/// <summary>
		/// Overloads stacked by parameter count: this fullest one adds paging and the exact-name
		/// flag, the next drops the paging parameters, and the last also drops matchExactName.
		/// </summary>
		List<PriceListSelectionItem> GetSelectionItems(List<string> profiles, string name, bool matchExactName, PriceListPagedQueryParams queryParams, PLSelectionRestriction restriction);
		List<PriceListSelectionItem> GetSelectionItems(List<string> profiles, string name, bool matchExactName, PLSelectionRestriction restriction);
		List<PriceListSelectionItem> GetSelectionItems(List<string> profiles, string name, PLSelectionRestriction restriction);

		#endregion

		#region Archive methods

		#pragma warning disable 0618

		bool ArchivePriceList(string name, IArchivedPriceList targetTbl, bool deleteAfter, out string reason);

		#pragma warning restore 0618

		/// <summary>
		/// Restore takes a whole PLDoc rather than a code, and reports through an out reason
		/// string.
		/// </summary>
		bool RestorePriceList( PLDoc doc , out string reason);
		bool AllKeys(out List<PriceListKeyItem> keys);

		#endregion
		
		#region SQLite specific. Network methods.
		bool IsTaxableDefaultVersion(string priceList);
		bool GetJurisdictions(string priceList, ref JurisdictionsDoc doc, out string reason);
		bool IsDocNewer(string priceList, XWDateTime dateLastUpdated);

        /// <summary>
        /// Async members return void and pass their result to onComplete; the callback's parameters
        /// take the place of the synchronous return value and out parameters, for example
        /// SelectDocBytesAsync delivers the bytes and the reason string together.
        /// </summary>
        void AssignmentRequiresCheckpointPriceListAsync(string priceList, string stamp,Action<bool, bool, string> onComplete);
        void IsTaxableDefaultVersionAsync(string priceList, Action<bool> onComplete);
        void GetFirstCodeAsync(List<string> profiles, Action<string> onComplete);
        void GetMostRecentlyModifiedPLAsync(List<string> profiles,Action<string> onComplete);
		void GetJurisdictionsAsync(string priceList, Action<JurisdictionsDoc, string> onComplete);
		void SelectDocBytesAsync([NotNull] string priceList, [NotNull] Action<byte[], string> onComplete);
		void SelectDocAsync(string priceList, Action<PLDoc, string> onComplete);
		/// <summary>
		/// Takes both a code and a profile list; no synchronous member of this interface has this
		/// shape.
		/// </summary>
		void SelectDocIfExists(string priceList, List<string> profiles, Action<PLDoc, string> onComplete);
		void GetSelectionItemsAsync(List<string> profiles, string name, PLSelectionRestriction restriction, Action<ObservableCollection<PriceListSelectionItem>> onComplete);
		/// <summary>
		/// The callback receives a PriceListPagedQueryParams next to the items, and this callback
		/// is marked NotNull.
		/// </summary>
		void GetPagedSelectionItemsAsync(List<string> profiles, string name, PLSelectionRestriction restriction, PriceListPagedQueryParams pricelistQueryParams, [NotNull] Action<ObservableCollection<PriceListSelectionItem>, PriceListPagedQueryParams> onComplete);
		void DeleteAsync(string code, Action<bool> onComplete);
		/// <summary>
		/// The callback receives a collection of strings rather than a single bool.
		/// </summary>
		void DeleteCodesAsync(ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete);
		void AddAsync(PLDoc doc, Action<DBOperationStatus> onComplete);
		/// <summary>
		/// The byte-array overload adds a string to the callback next to the DBOperationStatus.
		/// </summary>
		void AddAsync(byte[] bytes, Action<DBOperationStatus, string> onComplete);
		void ExistsAsync(List<string> profiles, string code, Action<bool> onComplete);
		void GetAsync(string code, Action<PriceListRecord> onComplete);
		void GetInfoAsync(string code, Action<PLDataCollectionInfo> onComplete);
		void LockAsync(string name, Core.Interface.ITables.LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete);
		void UnlockAsync(string code, Action<bool> onComplete);
		/// <summary>
		/// Unlike AddOrUpdateDoc, code is marked NotNull here.
		/// </summary>
		void AddOrUpdateDocAsync(bool? exists, [NotNull] string code, [NotNull] PLDoc doc, Action<bool> OnComplete);

		#endregion
	}

}
