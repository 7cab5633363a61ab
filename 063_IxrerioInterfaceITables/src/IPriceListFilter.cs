/*
 * Declares a price-list filter table. It supports locking by code, existence checks and reads by
 * name, adds and updates from either a PLFilterDocData or a PLFilterDoc, deletes, row duplication
 * and selection queries filtered by a list of filter types. The async group covers add-or-update,
 * single and list deletes, and reads, which return raw byte arrays instead of PLFilterDoc.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using System.Collections.ObjectModel;
using System;

namespace Ixrerio.Interface.ITables {

    public interface IPriceListFilter : IXm8InstanceTable {

		#region Lock methods

		bool Lock( string code, LockTypeEnum lockType, string owner, out string[] lockedBy );
        bool IsLocked(string code, LockTypeEnum minLockType);
		bool Unlock( string code );

		#endregion

		#region Lifecycle methods

		bool Exists( string name );

		#endregion

		#region Read methods

		bool Get( string name, out PLFilterDoc doc );
		
		#endregion

		#region Write methods

		/// <summary>
		/// Add and Update each accept either the data object or the full document.
		/// </summary>
		bool Add( PLFilterDocData data );
		bool Add( PLFilterDoc doc );
		bool Update( string name, PLFilterDocData data );
		bool Update( string name, PLFilterDoc doc );
		bool Delete( string name );

		/// <summary>
		/// translatedName is passed by ref, so it is an input and a value the call may overwrite.
		/// </summary>
		bool DuplicateRow( string untranslatedName, ref string translatedName );

		#endregion
		
		#region Query methods
		
		List<PriceListFilterSelectionItem> GetSelectionItems( List<PLFilterTypeEnum> types );

		#endregion

		#region Archive methods

		bool AllKeys(out List<PriceListFilterKeyItem> keys);

        #endregion

        #region Async methods
        void AddOrUpdateAsync(String name, PLFilterDocData data, Action<bool> onComplete);
        void DeleteAsync(string name, Action<bool> onComplete);
        /// <summary>
        /// The callback gets a sequence of strings, not a bool.
        /// </summary>
        void DeleteListAsync(IEnumerable<string> names, Action<IEnumerable<string>> onComplete);
        /// <summary>
        /// Here translatedName is passed by value, and the callback's string takes the place of the
        /// ref result.
        /// </summary>
        void DuplicateRowAsync(string untranslatedName, string translatedName, Action<string> onComplete);
        void ExistsAsync(string name, Action<bool> onComplete);
        void GetAsync(string name, Action<bool, byte[]> onComplete);
        void GetListAsync(IEnumerable<string> names, Action<IEnumerable<byte[]>> onComplete);
        void GetSelectionItemsAsync(List<PLFilterTypeEnum> types, Action<ObservableCollection<PriceListFilterSelectionItem>> onComplete);
        #endregion
	}

}
