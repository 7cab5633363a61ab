using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;
using System.Collections.ObjectModel;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Contract for the roles held by each user, keyed by user code.
    /// </summary>
    [VersionInfo("02.00.00")]
    public interface IUserRoles : ICoreInstanceTable, IUserTable, IUserCode
    {
        Boolean Exists(String code);
        Boolean Get(String code, out UserRolesRecord record);
        /// <summary>
        /// Returns only records changed since the given time, for incremental syncing.
        /// </summary>
        Boolean GetRecords(XWDateTime changedSince, out UserRolesRecord[] records);
        Boolean Add(UserRolesRecord record);
        Boolean Update(String code, UserRolesRecord record);
        Boolean Delete(String code);
        /// <summary>
        /// Returns full records rather than slim selection items.
        /// </summary>
        List<UserRolesRecord> GetSelectionItems();

        /// <summary>
        ///     Gets paged User Roles selection items.
        /// </summary>
        /// <param name="instances">A Collection of instances to filter by.</param>
        /// <param name="queryParams">The query params used to surface more user roles items.</param>
        List<UserRolesRecord> GetPagedSelectionItems(
            Int32[] instances, UserRolesPagedQueryParams queryParams);

        /// <summary>
        /// The callback receives the user's roles record for the given code.
        /// </summary>
        void GetUserRolesAsync(String code, Action<UserRolesRecord> onComplete);
        void GetSelectionItemsAsync(Action<ObservableCollection<UserRolesRecord>> onComplete);
        
        /// <summary>
        ///     Gets paged selection items asynchronously.
        /// </summary>
        /// <param name="instances">A Collection of instances to filter by.</param>
        /// <param name="queryParams">The query params used to surface more user roles items.</param>
        /// <param name="onComplete">On complete action.</param>
        void GetPagedSelectionItemsAsync(
            Int32[] instances,
            UserRolesPagedQueryParams queryParams,
            [NotNull] Action<ObservableCollection<UserRolesRecord>, UserRolesPagedQueryParams> onComplete);
        
        /// <summary>
        /// A single call that adds the record if missing or updates it otherwise.
        /// </summary>
        void AddUpdateUserRolesAsync(String code, UserRolesRecord record, Action<Boolean> onComplete);
        /// <summary>
        /// The callback's collection reports the codes the bulk delete handled.
        /// </summary>
        void DeleteListAsync(ObservableCollection<String> codes, Action<ObservableCollection<String>> onComplete);
        void CheckExistsAsync(String code, Action<Boolean> onComplete);
    }
}
