using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Contract for user accounts. Each user is found by code, by a typed login within an instance
    /// type, or by a numeric xid.
    /// </summary>
    [VersionInfo("10.00.00")]
    public interface IUser : ICoreInstanceTable, IUserTable, IUserCode
    {
        Boolean Exists(String code);
        Boolean LoginExists(InstanceType instanceType, UserLoginTypeEnum type, String login);
        Boolean XidExists(InstanceType instanceType, Int64 xid);
        Boolean Get(String code, out UserRecord record);
        /// <summary>
        /// A single login can match more than one user, so results come back as a list that may be
        /// null.
        /// </summary>
        Boolean GetByLogin(InstanceType instanceType, UserLoginTypeEnum type, String login, [CanBeNull] out List<UserRecord> recs);
        /// <summary>
        /// May match several users; the list may be null.
        /// </summary>
        Boolean GetByXid(InstanceType instanceType, Int64 xid, [CanBeNull] out List<UserRecord> recs);
        Boolean GetRecs([CanBeNull] out List<UserRecord> recs);
        Boolean Add(UserRecord record);
        /// <summary>
        /// With generateUniqueCode set, the table may assign a new code in place of the one given.
        /// </summary>
        Boolean Add(UserRecord record, Boolean generateUniqueCode);
        Boolean Update(String code, UserRecord record);
        
        /// <summary>
        /// Updates lastLogin field for specified user.
        /// </summary>
        /// <param name="code">User code which should be updated.</param>
        /// <returns>true if succeeded, false otherwise</returns>
        Boolean UpdateLastLogin(String code);
        Boolean Delete(String code);
        /// <summary>
        /// Deletes every user belonging to the given instance.
        /// </summary>
        Boolean Delete(Int32 instance);
        List<UserSelectionItem> GetSelectionItems();
        List<UserSelectionItem> GetSelectionItems(Int32 instance);
        /// <summary>
        /// Returns only users whose last login is at or after minLastLogin.
        /// </summary>
        List<UserSelectionItem> GetSelectionItems(XWDateTime minLastLogin);

        /// <summary>
        ///     Gets paged selection items.
        /// </summary>
        /// <param name="instances">A Collection of instances to filter by.</param>
        /// <param name="queryParams">The query params used to surface more selection items.</param>
        List<UserSelectionItem> GetPagedSelectionItems(
            Int32[] instances, UserPagedQueryParams queryParams);

        /// <summary>
        ///     Gets paged selection items.
        /// </summary>
        /// <param name="type">instance type filter to be applied on the user records.</param>
        /// <param name="queryParams">The query params used to surface more selection items.</param>
        List<UserSelectionItem> GetPagedSelectionItems(InstanceType type, UserPagedQueryParams queryParams);

        void ExistsAsync(String code, Action<Boolean> onComplete);
        void LoginExistsAsync(InstanceType instanceType, UserLoginTypeEnum type, String login, Action<Boolean> onComplete);
        void XidExistsAsync(InstanceType instanceType, Int64 xid, Action<Boolean> onComplete);
        void GetAsync(String code, Action<Boolean, UserRecord> onComplete);
        void GetByLoginAsync(InstanceType instanceType, UserLoginTypeEnum type, String login, Action<Boolean, ObservableCollection<UserRecord>> onComplete);
        void GetByXidAsync(InstanceType instanceType, Int64 xid, Action<Boolean, ObservableCollection<UserRecord>> onComplete);
        void GetRecsAsync(Action<Boolean, ObservableCollection<UserRecord>> onComplete);
        /// <summary>
        /// The callback's string carries the code the user was finally stored under, which matters
        /// when generateUniqueCode is set.
        /// </summary>
        void AddAsync(UserRecord record, Boolean generateUniqueCode, Action<Boolean, String> onComplete);
        void UpdateAsync(String code, UserRecord record, Action<Boolean> onComplete);
        /// <summary>
        /// The callback's collection reports the codes the bulk delete handled.
        /// </summary>
        void DeleteListAsync(ObservableCollection<String> codes, Action<Boolean, ObservableCollection<String>> onComplete);
        void GetSelectionItemsAsync(Action<ObservableCollection<UserSelectionItem>> onComplete);

        /// <summary>
        ///     Gets paged selection items asynchronously.
        /// </summary>
        /// <param name="instances">A Collection of instances to filter by.</param>
        /// <param name="queryParams">The query params used to surface more selection items.</param>
        /// <param name="onComplete">On complete action.</param>
        void GetPagedSelectionItemsAsync(Int32[] instances, UserPagedQueryParams queryParams,
            [NotNull] Action<ObservableCollection<UserSelectionItem>, UserPagedQueryParams> onComplete);
    }
}
