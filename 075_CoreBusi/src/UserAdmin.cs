/*
 * Adds and removes users in the core user table and, for each change, queues an unsent billing
 * record holding a saved transaction document built from the CD Key of xcentral.ini, the current
 * user's Xid and the user count after the change. The Async variants do the work on the calling
 * thread and then hand the result to the callback through SysAction.RunAction.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
namespace Core.Busi
{
    public class UserAdmin : IUserAdmin
    {
        private ICoreState _state;

        public UserAdmin(ICoreState state)
        {
            _state = state;
        }

        public bool AddUser(UserRecord userToAdd, bool generateUniqueCode)
        {
            var user = _state.CoreTables.User;

            var code = userToAdd.Code;
            // Codes are cut to 8 characters and upper-cased: "abcdefghij" becomes "ABCDEFGH".
            code = code.Length > 8 ? code.Substring(0, 8) : code;
            userToAdd.Code = code.ToUpper();

            // A transaction is recorded only after a successful add, and the count is read
            // afterwards so it includes the new user.
            return user.Add(userToAdd, generateUniqueCode) && AddTransaction(userToAdd, user.Count(-1));
        }

        public void AddUserAsync(UserRecord userToAdd, bool generateUniqueCode, Action<bool, string> onUserAdded)
        {
            SysAction.RunAction(onUserAdded, AddUser(userToAdd, generateUniqueCode), userToAdd.Code);
        }

        public bool RemoveUsers(List<string> usercodeCollection)
        {
            var user = _state.CoreTables.User;
            // Read once before deleting and decremented per removal: with 5 users, removing two
            // sends counts 4 and 3. Unknown codes and failed deletes are skipped without changing
            // the result. After one transaction fails, later deletes still run but the && skips
            // their AddTransaction calls.
            var numUsers = user.Count(-1);
            var retVal = true;
            UserRecord userRecord;
            foreach (var usercode in usercodeCollection)
            {
                if (user.Get(usercode, out userRecord))
                {
                    if (user.Delete(usercode))
                        retVal = retVal && AddTransaction(userRecord, --numUsers, false);
                }
            }
            return retVal;
        }
        
        public void RemoveUsersAsync(List<string> usercodeCollection, Action<bool> onCollectionRemoved)
        {
            SysAction.RunAction(onCollectionRemoved, RemoveUsers(usercodeCollection));
        }

        public bool AddTransaction(UserRecord userRecord, int currentUserCount, bool isAdd = true)
        {
            string cdKey;
            _state.CoreTables.IniFile.Get("xcentral.ini", "User", "CD Key", out cdKey);
            var xid = _state.UserRecord.UserDoc.Xid;

            var transDataDoc = isAdd ? UserTransactionalBillingDoc.CreateUserAddTransaction(cdKey, xid, userRecord.UserDoc, currentUserCount) : UserTransactionalBillingDoc.CreateUserDeleteTransaction(cdKey, xid, userRecord.UserDoc, currentUserCount);
            byte[] buffer;
            if (!XactDoc.Save(transDataDoc, out buffer))
            {
                return false;
            }
            var record = new BillingDataRecord();
            // A fresh GUID keys each billing record, and Sent starts false.
            record.Code = Guid.NewGuid().ToString("N");
            record.Bytes = buffer;
            record.Sent = false;
            return _state.CoreTables.BillingData.Add(record);
        }
    }
}
