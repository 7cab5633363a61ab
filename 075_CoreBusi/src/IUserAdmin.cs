/*
 * Adds and removes users asynchronously; the add callback receives a bool and a string, the remove
 * callback only a bool.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;

namespace Core.Busi
{
    public interface IUserAdmin
    {
        void AddUserAsync(UserRecord userToAdd, bool generateUniqueCode, Action<bool, string> onUserAdded);
        void RemoveUsersAsync(List<string> usercodeCollection, Action<bool> onCollectionRemoved);
    }
}
