/*
 * Declares per-instance code lists grouped by ListsType, each item a code with an optional
 * description. Several members take no type and use the settable Type property, while overloads
 * take the type explicitly. ConstructFilteredCopy produces a separate ILists for one type. The
 * async members always take the type explicitly and return through callbacks.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface ILists : ICoreInstanceTable
    {
        /// <summary>
        /// Type is the list that members without a type argument, such as GetItems() and AddItem,
        /// work on; Types is a settable array of types.
        /// </summary>
        ListsType Type { get; set; }

        ListsType[] Types { get; set; }

        ILists ConstructFilteredCopy(ListsType type);

        /// <summary>
        /// Takes only a code and no type, so it works against the current Type.
        /// </summary>
        bool IsNonDeletable(string code);

        string[] GetItems(ListsType type);

        string[] GetItems();

        bool ItemExists(string code);

        bool ItemExists(ListsType type, string code);

        bool AddItem(string code);

        bool AddItem(string code, string desc);

        /// <summary>
        /// Renames and redescribes an item in one call, taking the old code to find it and the new
        /// code and description to write.
        /// </summary>
        bool UpdateItem(string oldCode, string newCode, string newDesc);

        string GetDescription(string code);

        bool DeleteItem(string code);

        bool DeleteItems(string[] codes);

        List<ListsSelectionItem> GetSelectionItems(ListsType type);

        void GetFilteredItemsAsync(ListsType type,
                                              Action<System.Collections.ObjectModel.ObservableCollection<string>> OnComplete);

        void GetSelectionItemsAsync(ListsType type,
                                   Action<List<ListsSelectionItem>> OnComplete);

        /// <summary>
        /// Reports a ListsAddResults value rather than a bool.
        /// </summary>
        void AddItemIfNotExistAsync(ListsType type, 
                                      string code, string desc, Action<ListsAddResults> OnComplete);

        void UpdateItemAsync(ListsType type, 
                                      string oldCode, string newCode, 
                                      string newDesc, Action<bool> OnComplete);

        void DeleteItemAsync(ListsType type,
                                      string code, Action<bool> OnComplete);

        /// <summary>
        /// Takes a set of codes and returns a collection of codes through the callback, so several
        /// codes are checked in one round trip.
        /// </summary>
        void AreNonDeleteableAsync(ListsType type, System.Collections.ObjectModel.ObservableCollection<string> codes,
                                   Action<System.Collections.ObjectModel.ObservableCollection<string>> onComplete);
    }
}
