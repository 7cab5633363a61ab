/*
 * Declares per-user profile data, where every member takes a user string and a
 * UserProfileDataType. Row members add a string code, a description and an XactDoc. Members under
 * the global heading drop the code and handle one document per user and type. They also list users
 * and their documents for a type, or delete everything for a user. The shape mirrors
 * IProfileDataBase with a user argument in front, but the interface is not generic.
 */
using Core.Sys;
using System.Collections.Generic;
using Core.Interface.ITables;
using System;


namespace Ixrerio.Interface.ITables {
    public interface IUserProfileData : Core.Interface.IDatabase.IUserTable, IProfileTable, IUserCode {

        #region Types
        /// <summary>
        /// A settable array of the types this table works with.
        /// </summary>
        UserProfileDataType[] Types { get; set; }

        #endregion

        #region Lock methods

        bool Lock(string user, UserProfileDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy);
        bool IsLocked(string user, UserProfileDataType type, string code, LockTypeEnum minLockType);
        bool Unlock(string user, UserProfileDataType type, string code);

        #endregion

        #region Lifecycle methods

        bool Exists(string user, UserProfileDataType type, string code);

        #endregion

        #region Read methods

        /// <summary>
        /// The description and document come back together through out parameters.
        /// </summary>
        bool Get(string user, UserProfileDataType type, string code, out string desc, out XactDoc doc);

        #endregion

        #region Write methods

        bool Add(string user, UserProfileDataType type, string code, string desc, XactDoc doc);
        bool Update(string user, UserProfileDataType type, string code, string desc, XactDoc doc);
        /// <summary>
        /// Nullable exists lets a caller pass a known state or null; the next overload takes the
        /// document as a byte array instead of an XactDoc.
        /// </summary>
        bool AddOrUpdate(bool? exists, string user, UserProfileDataType type, string code, string desc, XactDoc doc);
        bool AddOrUpdate(bool? exists, string user, UserProfileDataType type, string code, string desc, byte[] bytes);
        bool Delete(string user, UserProfileDataType type, string code);

        #endregion

        #region global

        bool Lock(string user, UserProfileDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy);
        bool IsLocked(string user, UserProfileDataType type, LockTypeEnum minLockType);
        bool Unlock(string user, UserProfileDataType type);
        bool Exists(string user, UserProfileDataType type);
        bool Get(string user, UserProfileDataType type, out XactDoc doc);
		bool Add(string user, UserProfileDataType type, XactDoc doc);
        bool Update(string user, UserProfileDataType type, XactDoc doc);
        bool AddOrUpdate(bool? exists, string user, UserProfileDataType type, XactDoc doc);
        bool Delete(string user, UserProfileDataType type);

		/// <summary>
		/// Takes only the user, with no type or code.
		/// </summary>
		bool DeleteUser(string user);

		List<string> GetUsers(UserProfileDataType type);

        /// <summary>
        /// Returns documents keyed by string for one type, beside GetUsers, which lists strings for
        /// the same type.
        /// </summary>
        Dictionary<string, XactDoc> GetUserDocs(UserProfileDataType type);
		#endregion

		#region Query methods

		/// <summary>
		/// Selection takes a profile as well as a user and type.
		/// </summary>
		List<UserProfileDataSelectionItem> GetSelectionItems(string profile , string user , UserProfileDataType type);

		#endregion

		#region Archive methods
		
		bool AllKeys( out List<UserProfileDataKeyItem> keys , string profile , UserProfileDataType type );

		#endregion
        
        #region Async Methods
        /// <summary>
        /// Async forms move the per-user document as a byte array rather than an XactDoc.
        /// </summary>
        void GetAsync(string user, UserProfileDataType type, Action<bool, byte[]> onComplete);
        void AddOrUpdateAsync(bool? exists, string user, UserProfileDataType type, byte[] bytes, Action<bool> onComplete);
        #endregion
    }
}
