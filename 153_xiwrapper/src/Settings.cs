/*
 * Holds one database's connection settings as read from config.xml. The password stays encrypted
 * here and is decrypted only when SqlServer builds a connection string. The copy constructor
 * copies all six fields.
 */
using System.Data.SqlClient;
using Core.Sys;
using XiWrapper.Res;

namespace xiwrapper {
    class Settings {

        internal string
                Driver,
                Server,
                User,
                EncryptedPassword,
                Database,
                Owner;

        public Settings() { }

        public Settings(Settings objectToCopy) {
            Driver = objectToCopy.Driver;
            Server = objectToCopy.Server;
            User = objectToCopy.User;
            EncryptedPassword = objectToCopy.EncryptedPassword;
            Database = objectToCopy.Database;
            Owner = objectToCopy.Owner;
        }
    }
}
