using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ControlCenter.Model.Preferences {

    /// <summary>
    /// Loads and saves the current user's options document, keyed by user id in the user data
    /// table.
    /// </summary>
    class UserOptions {

        internal static UserOptionsDoc GetFromXm8State(IXm8State xm8State) {

            UserDataKey key = UserOptionsDataKey.MakeUserDataKey(xm8State.UserXid);
            UserDataData userData;
            xm8State.CoreTables.UserData.Get(key, out userData);

            // A missing record yields a fresh document with default values rather than null.
            if (userData == null)
                return new UserOptionsDoc();

            UserOptionsDoc userOptions = new UserOptionsDoc();
            userOptions.Load(userData.DocBytes, true);

            return userOptions;
        }

        internal static void SaveUserOptions(IXm8State xm8State, UserOptionsDoc userOptions) {
            UserDataKey key = UserOptionsDataKey.MakeUserDataKey(xm8State.UserXid);

            byte[] data;
            userOptions.Save(out data, true);

            UserDataData userData = new UserDataData(new UserData2SelectionItem(key, ""), data);

            // AddOrUpdate overwrites any stored options for the same key.
            xm8State.CoreTables.UserData.AddOrUpdate(null, key, userData);
        }
    }
}
