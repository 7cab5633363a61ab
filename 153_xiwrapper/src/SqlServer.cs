/*
 * Static SQL Server helpers that build connection strings from Settings, test connections, list
 * databases, fill DataSets and convert column values. Also handles DES encryption of stored
 * passwords. Every database call passes through TrySqlOperation, which retries once and reports
 * failure as a bool plus a reason string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using XiWrapper.Res;

namespace xiwrapper {
    internal class SqlServer {

        private delegate void SqlOperation();

        /// <summary>
        /// Makes up to two attempts and logs each failure. Reason keeps the first error message; if
        /// the second attempt then succeeds, it still returns true with that message set.
        /// </summary>
        private static bool TrySqlOperation(SqlOperation operation, out string reason) {
            reason = null;
            for (int i = 1; i <= 2; ++i)
                try {
                    operation();
                    return true;
                } catch (Exception e) {
                    Program.LogException(e);
                    if (string.IsNullOrEmpty(reason))
                        reason = e.Message;
                }
            return false;
        }

        internal static bool GetConnectionString(Settings settings, out string connectionString, out string reason) {
            // The password is decrypted before any checks, so a value that is not valid Base64
            // throws here to the caller.
            string password = DecryptPassword(settings.EncryptedPassword);
            // Semicolons are rejected in the server, user, password and database values because a
            // semicolon separates connection-string keywords.
            if (settings.Server.Contains(";")) {
                connectionString = null;
                reason = RC.GetStr("CDB_UI_SEMICOLON_NOT_ALLOWED");
                return false;
            }
            // Pooling is turned off, so each Open makes a new physical connection. An empty User
            // switches to Windows integrated security, for example Server "S1", no user, Database
            // "d" gives "Server=S1;Pooling=false;Integrated Security=sspi;Database=d;".
            connectionString = string.Format("Server={0};Pooling=false;", settings.Server);
            if (string.IsNullOrEmpty(settings.User)) {
                connectionString += "Integrated Security=sspi;";
            } else {
                if (settings.User.Contains(";") || password.Contains(";")) {
                    reason = RC.GetStr("CDB_UI_SEMICOLON_NOT_ALLOWED");
                    return false;
                }
                connectionString += string.Format("User ID={0};Password={1};", settings.User, password);
            }
            if (!string.IsNullOrEmpty(settings.Database)) {
                if (settings.Database.Contains(";")) {
                    reason = RC.GetStr("CDB_UI_SEMICOLON_NOT_ALLOWED");
                    return false;
                }
                connectionString += string.Format("Database={0};", settings.Database);
            }
            reason = null;
            return true;
        }

        internal static bool CanConnectToServer(Settings settings, out string reason) {
            string connectionString;
            if (!GetConnectionString(settings, out connectionString, out reason))
                return false;
            return TrySqlOperation(delegate {
                                       // Uses a throwaway connection that the using block disposes
                                       // on every attempt.
                                       using (SqlConnection connection = new SqlConnection(connectionString)) {
                                           connection.Open(); 
                                           connection.Close();
                                       }
                                   }, out reason);
        }

        internal static bool CanConnectToDatabase(SqlConnection connection, out string reason) {
            // Opens and closes the caller's connection, leaving it closed but still owned by the
            // caller.
            return TrySqlOperation(delegate {
                                       connection.Open();
                                       connection.Close();
                                   }, out reason);
        }

        internal static bool GetDatabases(Settings settings, out Dictionary<string, object> databases, out string reason) {
            databases = new Dictionary<string, object>();
            string connectionString;
            if (!GetConnectionString(settings, out connectionString, out reason))
                return false;
            using (SqlConnection connection = new SqlConnection(connectionString)) {
                try {
                    DataSet dataSet = new DataSet();
                    if (!TryFillDataSet("sp_databases", connection, dataSet, out reason))
                        return false;
                    if (dataSet.Tables.Count > 0) {
                        foreach (DataRow row in dataSet.Tables[0].Rows) {
                            // Names are trimmed and lowercased. Two names that differ only by case
                            // would make Add throw, which the catch turns into false.
                            string value = ObjectToString(row["database_name"], false).Trim().ToLower();
                            databases.Add(value.ToLower(), null);
                        }
                    }
                } catch (Exception e) {
                    Program.LogException(e);
                    reason = e.Message;
                    return false;
                }
            }
            reason = null;
            return true;
        }

        internal static bool TryFillDataSet(string command, SqlConnection connection, DataSet dataSet, out string reason) {
            SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand(command, connection));
            // Fill opens a closed connection and closes it again, so callers need not manage the
            // connection state.
            return TrySqlOperation(delegate { adapter.Fill(dataSet); }, out reason);
        }

        /// <summary>
        /// Null, empty or non-integer text gives 0, for example "12" gives 12 but "1.5" gives 0.
        /// </summary>
        internal static int ObjectToInteger(object obj) {
            string val = ObjectToString(obj, false);
            if (string.IsNullOrEmpty(val))
                return 0;
            int result;
            if (!int.TryParse(val, out result))
                return 0;
            return result;
        }

        /// <summary>
        /// DBNull gives null only when allowNull is set, otherwise "". Booleans become "Y" or "N"
        /// to match flag columns stored as text.
        /// </summary>
        internal static string ObjectToString(object obj, bool allowNull) {
            if (obj == DBNull.Value) {
                return allowNull ? null : string.Empty;
            }
            string s = obj as string;
            if (s != null) {
                return s;
            }
            if (obj is bool) {
                return (bool)obj ? "Y" : "N";
            }
            return Convert.ToString(obj);
        }
        
        /// <summary>
        /// DBNull maps to DateTime.MinValue; other values go through Convert and can throw.
        /// </summary>
        internal static DateTime ObjectToDateTime(object obj) {
            if (obj == DBNull.Value) {
                return DateTime.MinValue;
            }
            return Convert.ToDateTime(obj);
        }

        #region Encryption

        /// <summary>
        /// Creates a new DES provider on each access with a fixed key and IV, so EncryptPassword
        /// and DecryptPassword always use the same pair.
        /// </summary>
        private static DESCryptoServiceProvider CryptoProvider {
            get {
                return new DESCryptoServiceProvider {
                    Key = Convert.FromBase64String("PLACEHOLDER="),
                    IV = Convert.FromBase64String("IVPLACEHOLD=")
                };
            }
        }

        /// <summary>
        /// The input is Base64; empty input gives "". Closing the CryptoStream writes the final
        /// block and strips padding; ToArray still works after the memory stream is closed. The
        /// result is decoded as UTF-8.
        /// </summary>
        private static string DecryptPassword(string password) {
            byte[] bytes = Convert.FromBase64String(password);
            if (bytes.Length == 0) {
                return "";
            }

            var provider = CryptoProvider;

            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, provider.CreateDecryptor(provider.Key, provider.IV), CryptoStreamMode.Write);

            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.Close();
            memoryStream.Close();

            return new UTF8Encoding().GetString(memoryStream.ToArray());
        }

        /// <summary>
        /// Inverse of DecryptPassword: UTF-8 bytes are DES-encrypted and returned as Base64, which
        /// DecryptPassword turns back into the same text.
        /// </summary>
        internal static string EncryptPassword(string password) {
            var provider = CryptoProvider;

            byte[] bytes = new UTF8Encoding().GetBytes(password);

            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, provider.CreateEncryptor(provider.Key, provider.IV), CryptoStreamMode.Write);

            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.Close();
            memoryStream.Close();

            return Convert.ToBase64String(memoryStream.ToArray());
        }

        #endregion
    }
}
