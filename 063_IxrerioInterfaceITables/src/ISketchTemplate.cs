/*
 * Declares a sketch-template table keyed by name, where each row carries a system flag beside its
 * content. Add and Update take the content as a byte array, while Get returns an XactDoc. Most
 * members come in pairs: a synchronous one returning bool and an async one whose callback receives
 * the same values.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables {
	public interface ISketchTemplate : IXm8InstanceTable {

		#region Lock methods

		bool Lock( string code, LockTypeEnum lockType, string owner, out string[] lockedBy );
		bool IsLocked( string code, LockTypeEnum minLockType );
		bool Unlock( string code );

		#endregion

		#region Lifecycle methods

		/// <summary>
		/// Exists also reports the row's system flag through out, and the async form passes both
		/// bools to its callback.
		/// </summary>
		bool Exists( string name , out bool system );
		void ExistsAsync(string name, Action<bool, bool> callback);

		#endregion

		#region Write methods

		bool Add( string name , bool system, byte [] byteArray );
		void AddAsync(string name, bool system, byte[] byteArray, Action<bool> callback);

		#endregion

		#region Read methods

		/// <summary>
		/// Get returns the system flag and the XactDoc through out parameters, and GetAsync's
		/// callback receives the bool result, the flag and the document in that order.
		/// </summary>
		bool Get( string name , out bool system , out XactDoc xdoc );
		void GetAsync(string name, Action<bool, bool, XactDoc> callback);

		#endregion

		#region Write methods

		bool Update( string name, bool system, byte [] byteArray );
		void UpdateAsync(string name, bool system, byte[] byteArray, Action<bool> callback);
		bool Delete( string name );
		void DeleteAsync(string name, Action<bool> callback);

		#endregion

		#region Query methods

		List<SketchTemplateSelectionItem> GetSelectionItems();
		void GetSelectionItemsAsync(Action<List<SketchTemplateSelectionItem>> callback);

		#endregion

		#region Archive methods

		/// <summary>
		/// customOnly is a flag on the key listing.
		/// </summary>
		bool AllKeys( out List<SketchTemplateKeyItem> keys, bool customOnly );

		#endregion
	}

}
