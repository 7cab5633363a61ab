/*
 * Declares a process table keyed by a process string: existence check, add, read and update of a
 * ProcessRecord, and a selection list offered both as a return value and through a callback that
 * receives an ObservableCollection.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.ObjectModel;

namespace Ixrerio.Interface.ITables {

    public interface IProcess : IXm8InstanceTable {

		#region Lifecycle methods

		bool Exists( string process );
		bool Add( ProcessRecord record );

		#endregion
		
		#region Read methods
		bool Get( string process, out ProcessRecord record );

		#endregion

		#region Write methods
		
		bool Update( string process, ProcessRecord record );

		#endregion
		
		#region Query methods

        List<ProcessSelectionItem> GetSelectionItems();

		#endregion
        
		#region Async methods

        void GetSelectionItemsAsync(Action<ObservableCollection<ProcessSelectionItem>> onComplete);

		#endregion
	}

}
