/*
 * Declares a table of policy forms keyed by code and edition, with add-if-absent, deletion by
 * selection items and listing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IPolicyForm : IXm8InstanceTable
    {
        bool Exists(string code, string edition);
		/// <summary>
		/// A form is identified by code and edition together, with the description supplied only
		/// when adding.
		/// </summary>
		bool AddIfNotExist(string code, string edition, string description);
        bool Delete(ObservableCollection<PolicyFormSelectionItem> items);
        List<PolicyFormSelectionItem> GetSelectionItems();

		void ExistsAsync(string code, string edition, Action<bool> onComplete);
		void AddIfNotExistAsync(string code, string edition, string description, Action<bool> onComplete);
		void DeleteAsync(ObservableCollection<PolicyFormSelectionItem> items, Action<bool> onComplete);
		void GetSelectionItemsAsync(Action<ObservableCollection<PolicyFormSelectionItem>> onComplete);
    }
}
