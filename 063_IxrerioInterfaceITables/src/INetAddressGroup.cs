/*
 * Declares a profile table of network address groups keyed by name, each holding a
 * NetAddressGroupDoc.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.Data.SystemDoc;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface INetAddressGroup : IProfileTable
    {
        bool Exists(string name);
        bool AddIfNotExist(string name);
        bool Delete(string name);
        bool UpdateDoc(string name, NetAddressGroupDoc doc);
        bool SelectDoc(string name, out NetAddressGroupDoc doc);
        List<NetAddressGroupSelectionItem> GetSelectionItems();

		/// <summary>
		/// The only async member; it delivers the listing as an ObservableCollection.
		/// </summary>
		void GetSelectionItemsAsync(Action<ObservableCollection<NetAddressGroupSelectionItem>> onComplete);
    }
}
