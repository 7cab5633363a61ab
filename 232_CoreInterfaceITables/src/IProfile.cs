/*
 * Declares the profile table, with ProfileRecord entries keyed by integer id and also addressable
 * by name and code. It offers record CRUD, filtering by ApplicationEnum with excludeSystem,
 * selection items and name or code lookups. SyncWithShared takes no arguments. Async forms deliver
 * results to callbacks.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IProfile : IDalmeNixInstanceTable
    {
        bool Exists(int id);

        int Count(int id, int atMost);

        bool Get(int id, out ProfileRecord record);

        bool GetRecs(List<int> ids, out List<ProfileRecord> recs);

        bool GetRecs(ApplicationEnum app, bool excludeSystem, out List<ProfileRecord> recs);

        /// <summary>
        /// isName selects whether the profile string is treated as a name.
        /// </summary>
        bool GetFirst(ApplicationEnum app, string profile, bool isName, out ProfileRecord record);

        List<ProfilesSelectionItem> GetSelectionItems(ApplicationEnum[] app);

        /// <summary>
        /// Both lookups return an int and give the other string through an out parameter.
        /// </summary>
        int LookupID(string name, out string code);

        int LookupName(string code, out string name);

        bool Add(ProfileRecord record);

        bool Update(int id, ProfileRecord record);

        bool Delete(int id);

        void SyncWithShared();

        /// <summary>
        /// The async lookups deliver only a string to the callback, not the int result the
        /// synchronous lookups return.
        /// </summary>
        void LookupNameAsync(string code, Action<string> onComplete);

        void LookupIdAsync(string name, Action<string> onComplete);

        void GetAsync(int id, Action<ProfileRecord> onComplete);

        void GetRecsAsync(ApplicationEnum app, bool excludeSystem,
                          Action<System.Collections.ObjectModel.ObservableCollection<ProfileRecord>> onComplete);

        void GetSelectionItemsAsync(ApplicationEnum[] apps,
                                    Action<System.Collections.ObjectModel.ObservableCollection<ProfilesSelectionItem>>
                                        onComplete);
    }
}
