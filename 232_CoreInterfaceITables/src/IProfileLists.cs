/*
 * Declares lists of per-profile codes grouped by ProfileListType, extending IProfileTable and so
 * gaining CopyProfile. Short overloads take only a code and use the settable Type, while long
 * overloads take the profile, type and code explicitly. ConstructFilteredCopy produces a separate
 * IProfileLists for one type. The async members take the type explicitly and report through
 * callbacks, some with a distinct flag for selection lists.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IProfileLists : IProfileTable
    {
        /// <summary>
        /// Type is the current list type used by members that take only a code; Types is a settable
        /// array.
        /// </summary>
        ProfileListType Type { get; set; }

        ProfileListType[] Types { get; set; }

        IProfileLists ConstructFilteredCopy(ProfileListType type);

        bool IsNonDeletable(string code);

        string[] GetItems();

        bool ItemExists(string code);

        bool ItemExists(ProfileListType type, string code);

        bool AddItem(string code);

        bool AddItem(string code, string desc);

        /// <summary>
        /// Takes the profile and type explicitly, unlike the one- and two-argument AddItem
        /// overloads.
        /// </summary>
        bool AddItem(string profile, ProfileListType type, string code, string desc);

        bool UpdateItem(string oldCode, string newCode, string newDesc);

        /// <summary>
        /// Two GetDescription overloads: one fully qualified by profile and type, one taking only a
        /// code.
        /// </summary>
        string GetDescription(string profile, ProfileListType type, string code);

        string GetDescription(string code);

        bool DeleteItem(string code);

        bool DeleteItem(string profile, ProfileListType type, string code);

        bool DeleteItems(string[] codes);

        List<ProfileListsSelectionItem> GetSelectionItems(ProfileListType type);

        /// <summary>
        /// The distinct flag is passed through to the query; GetDistinctSelectionItemsAsync offers
        /// the same result type without taking a profile.
        /// </summary>
        List<ProfileListsSelectionItem> GetSelectionItems(string profile, ProfileListType type, bool distinct);

        void GetDistinctSelectionItemsAsync(ProfileListType type, 
                                                Action<IEnumerable<ProfileListsSelectionItem>> OnComplete);

        void GetSelectionItemsAsync(ProfileListType type, 
                                                Action<IEnumerable<ProfileListsSelectionItem>> OnComplete);

        void GetSelectionItemsAsync(string profile, ProfileListType type, bool distinct, 
                                                Action<IEnumerable<ProfileListsSelectionItem>> OnComplete);

        void ItemExistsAsync(string code, ProfileListType type, Action<bool> OnComplete);

        void AddItemAsync(string code, string desc, ProfileListType profileType, Action<bool> OnComplete);

        void UpdateItemAsync(string oldCode, string newCode, string newDesc,
                                                ProfileListType profileType, Action<bool> OnComplete);

        /// <summary>
        /// The callback receives a sequence of codes and a bool, rather than a bool alone.
        /// </summary>
        void DeleteItemsAsync(IEnumerable<string> codes, Action<IEnumerable<string>, bool> onComplete);

        /// <summary>
        /// Takes an explicit type and a collection of codes, and returns a collection of codes and
        /// a bool through the callback.
        /// </summary>
        void DeleteItemsIfExistAsync(System.Collections.ObjectModel.ObservableCollection<string> codes,
                          ProfileListType type,
                          Action<System.Collections.ObjectModel.ObservableCollection<string>, bool> OnComplete);

        void GetItemsAsync(ProfileListType type,
                                                     Action<System.Collections.ObjectModel.ObservableCollection<string>> OnComplete);

        void GetDescriptionAsync(string profile, ProfileListType type, string code,
                                 Action<string> onComplete);

        void GetDescriptionAsync(string code, Action<string> onComplete);
    }
}
