/*
 * Declares a reminder table keyed by an XWDateTime rather than a string: existence check, add,
 * read and delete of a ReminderRecord, selection items for a given date, and callback forms of
 * exists, add and delete.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using System;

namespace Ixrerio.Interface.ITables {

    public interface IReminder : IXm8InstanceTable {
		
		#region Lifecycle methods

		bool Exists( XWDateTime key );
		bool Add( ReminderRecord record );
		
		#endregion
		
		#region Read methods

		bool Get( XWDateTime key , out ReminderRecord record );

		#endregion

		#region Write methods
		bool Delete( XWDateTime key );

		#endregion
		#region Query methods
		/// <summary>
		/// Takes an XWDateTime as a filter rather than a key.
		/// </summary>
		List<ReminderSelectionItem> GetSelectionItems( XWDateTime date );

		#endregion

		#region Async
		
		void ExistsAsync(XWDateTime key, Action<bool> onComplete);
		void AddAsync(ReminderRecord record, Action<bool> onComplete);
		void DeleteAsync(XWDateTime key, Action<bool> onComplete);
		
		#endregion

	}

}
