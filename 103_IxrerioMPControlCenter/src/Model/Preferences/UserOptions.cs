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

            // The user data table here is keyed by user code and type (it has no key objects).
            // A missing record yields a fresh document with default values rather than null.
            if (!xm8State.CoreTables.UserData.Get(xm8State.UserCode, UserDataType.UserOptions, out Core.Sys.XactDoc stored) || stored == null
                || !Core.Sys.XactDoc.Save(stored, out byte[] bytes) || bytes == null)
                return new UserOptionsDoc();

            UserOptionsDoc userOptions = new UserOptionsDoc();
            userOptions.Load(bytes, null);

            return userOptions;
        }

        internal static void SaveUserOptions(IXm8State xm8State, UserOptionsDoc userOptions) {
            // AddOrUpdate overwrites any stored options of the user (the table is keyed by user code and type).
            xm8State.CoreTables.UserData.AddOrUpdate(null, xm8State.UserCode, UserDataType.UserOptions, userOptions);
        }
    }
}
