/*
 * Declares a table of activities keyed by a process string plus an activity string. It supports
 * add, read, update and a batched delete by ProcessActivityKey, plus selection items for one
 * process. Callback forms cover these operations and an add-if-not-exists that has no synchronous
 * counterpart.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.ObjectModel;

namespace Ixrerio.Interface.ITables {

    public interface IProcessActivity : IXm8InstanceTable {

		/// <summary>
		/// A settable process value kept alongside methods that also take a process argument
		/// explicitly.
		/// </summary>
		string Process { get; set; }

		#region Lifecycle methods

		bool Exists( string process , string activity );
		/// <summary>
		/// The second argument is a separate flag passed with the record.
		/// </summary>
		bool Add( ProcessActivityRecord record , bool addProcessToo );

		#endregion
		
		#region Read methods
		
		bool Get( string process , string activity, out ProcessActivityRecord record );

		#endregion

		#region Write methods
		
		bool Update( string process , string activity, ProcessActivityRecord record );
		/// <summary>
		/// The key list is marked CanBeNull, and deletion uses ProcessActivityKey values rather
		/// than the process and activity strings.
		/// </summary>
		bool Delete( [CanBeNull] List<ProcessActivityKey> keys );

		#endregion
		
		#region Query methods

		List<ProcessActivitySelectionItem> GetSelectionItems(string process);

		#endregion
        
		#region Async methods

		void GetSelectionItemsAsync(string process, Action<ObservableCollection<ProcessActivitySelectionItem>> onComplete);
		void GetAsync(string process, string activity, Action<bool, ProcessActivityRecord> onComplete);
		void DeleteAsync([CanBeNull] List<ProcessActivityKey> keys,Action<bool> onComplete);
		void UpdateAsync(string process, string activity, ProcessActivityRecord record, Action<bool> onComplete);
		/// <summary>
		/// The callback receives two bools.
		/// </summary>
		void AddIfNotExistsAsync(string process, string activity, ProcessActivityRecord record, Action<bool, bool> onComplete);

		#endregion
	}

}
