/*
 * Declares the contract for a per-instance roles table whose records are keyed by application,
 * profile and code together, so each lookup, update and delete takes all three. Synchronous
 * members return Boolean or a List. The Async members return void and pass results to an
 * OnComplete callback, several using ObservableCollection where the synchronous ones use List.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("05.00.00")]
    public interface IRole : ICoreInstanceTable
    {
        Boolean Exists(ApplicationEnum app, String profile, String code);
        Boolean Get(ApplicationEnum app, String profile, String code, out RoleRecord record);
        List<RolesSelectionItem> GetSelectionItems(ApplicationEnum app, List<String> profiles);
        Boolean Add(RoleRecord record);
        Boolean Update(ApplicationEnum app, String profile, String code, RoleRecord record);
        Boolean Delete(ApplicationEnum app, String profile, String code);
        void GetSelectionItemsAsync(ApplicationEnum app, ObservableCollection<String> profile, Action<ObservableCollection<RolesSelectionItem>> OnComplete);
        void GetAsync(ApplicationEnum app, String profile, String code,Action<RoleRecord> OnComplete);
        void UpdateAsync(ApplicationEnum app, String profile, String code, RoleRecord record, Action<Boolean> OnComplete);
        void AddAsync(RoleRecord record, Action<Boolean> OnComplete);
        void ExistsAsync(ApplicationEnum app, String profile, String code, Action<Boolean> OnComplete);
        /// <summary>
        /// AllExistsAsync takes one profile and many codes, and its callback, which may be null,
        /// receives a Boolean plus a String array.
        /// </summary>
        void AllExistsAsync(ApplicationEnum app, [NotNull] String profile, [NotNull] String[] codes, [CanBeNull] Action<Boolean, String[]> OnComplete);
        void DeleteListAsync(ObservableCollection<RoleKey> keys, Action<ObservableCollection<RoleKey>> OnComplete);
    }
}
