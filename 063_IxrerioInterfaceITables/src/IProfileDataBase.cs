using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Interface.ITables;
using System.Collections.ObjectModel;


namespace Ixrerio.Interface.ITables {
    public interface IProfileDataBase<T,K,I> {
		#region Lock methods

		/// <summary>
		/// One current type and an array of types, both settable.
		/// </summary>
		T Type { get; set; }
        T[] Types { get; set; }

		bool Lock(T type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy);
		bool IsLocked(T type, string code, LockTypeEnum minLockType);
		bool Unlock(T type, string code);

		#endregion

		#region Lifecycle methods

		bool Exists( T type , string code );

		#endregion

		#region Read methods

		/// <summary>
		/// Returns the description and the document together through out parameters.
		/// </summary>
		bool Get( T type , string code , out string desc , out XactDoc doc );
		bool GetList( IEnumerable<K> keys , out List<byte[]> byteArrays );
		
		#endregion

		#region Write methods

		bool Add( T type , string code , string desc , XactDoc doc );
		/// <summary>
		/// Taking both an old and a new code lets one call change an entry's code; the next
		/// overload also replaces its document.
		/// </summary>
		bool Update( T type , string oldCode, string newCode , string desc );
		bool Update( T type , string oldCode, string newCode , string desc , XactDoc doc );
		/// <summary>
		/// exists is nullable: true or false when the caller already knows, null when it does not.
		/// </summary>
		bool AddOrUpdate(bool? exists, T type, string code, string desc, XactDoc doc);
		bool Delete( T type , string code );
		/// <summary>
		/// Reports the K keys it deleted through a separate out list, which the caller can compare
		/// with the keys passed in.
		/// </summary>
		bool DeleteList( IEnumerable<K> keys, out List<K> deleted );

		#endregion

		#region Query methods

		List<I> GetSelectionItems( T type );
		List<I> GetSelectionItems( IEnumerable<K> keys );
		
		#endregion
		
		#region Global Host methods 

		bool Lock( T type, LockTypeEnum lockType, string owner, out string[] lockedBy );
		bool IsLocked( T type, LockTypeEnum minLockType );
		bool Unlock( T type );
		bool Exists( T type );
		bool Get( T type , out XactDoc doc );
		XactDoc [] GetAll( T type );
		List<K> GetKeysLike( T type );
		bool Add( T type , XactDoc doc );
		bool Update( T type , XactDoc doc );
		bool AddOrUpdate( bool? exists , T type , XactDoc doc );
		bool Delete( T type );

		/// <summary>
		/// Named separately from Delete(T) and takes only the type.
		/// </summary>
		bool DeleteForAllProfiles( T type );
		#endregion


      
        #region Async

        void LockAsync(T type, string code, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete);
        void LockAsync(T type, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete);
        void UnlockAsync(T type, string code, Action<bool> onComplete);
        void DeleteAsync(T type, string code, Action<bool> onComplete);
        /// <summary>
        /// Async add-or-update passes the document as bytes; the overload below drops code and
        /// description for the per-type document.
        /// </summary>
        void AddOrUpdateAsync(bool? exists, T type, string projectCode, string desc, byte[] bytes, Action<bool> onComplete);
        void AddOrUpdateAsync(bool? exists, T type, byte[] bytes, Action<bool> onComplete);
        void UpdateAsync(T type, string oldCode, string newCode, string newDesc, Action<bool> onComplete);
        void UpdateAsync(T type, string oldCode, string newCode, string newDesc, byte[] docBytes, Action<bool> onComplete);
        void GetSelectionItemsAsync(T type, Action<ObservableCollection<I>> onComplete);
        void GetSelectionItemsAsync(IEnumerable<K> keys, Action<ObservableCollection<I>> onComplete);
        void GetAsync(T type, Action<byte[]> onComplete);
        /// <summary>
        /// The callback's bool, string and bytes match the shape of Get's return value, out
        /// description and out document.
        /// </summary>
        void GetByCodeAsync(T type, string code, Action<bool, string, byte[]> onComplete);
        void GetDocumentByCodeAsync(T type, string code, Action<byte[]> onComplete);
        void ExistsAsync(T type, string code, Action<bool> onComplete);
        void GetAllAsync(T type, Action<ObservableCollection<byte[]>> onComplete);
        void GetListAsync(IEnumerable<K> keys, Action<bool, List<byte[]>> onComplete);
        void DeleteListAsync(IEnumerable<K> keys, Action<bool, List<K>> onComplete);
        

        #endregion
    }
}
