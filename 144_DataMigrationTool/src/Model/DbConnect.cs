/*
 * Gives static access to the data paths and database states of versions 28 and 29. The version 28
 * values and the path switches are passed straight through to DbAccess28 and DbConnect28. The
 * version 29 state is opened against DataPath29 on first access and kept. Because switching the
 * data path changes global state, MainModel makes these switches while holding
 * MigLock.DbAccessLock.
 */
using DataMigrationTool.Data;
using Ixrerio.App.FieldApp;
using Ixrerio.App.Helper;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Data;

namespace DataMigrationTool.Model
{
	public class DbConnect
	{
		public static string DataPath28 { get { return Ixrerio.MP.Proj.Data.DbAccess28.DataPath28; } }
		public static string DataPath29 { get { return Ixrerio.MP.Proj.Data.DbAccess28.DataPath29; } }

		public static string DataPathMigrationRemote { get { return Ixrerio.MP.Proj.Data.DbAccess28.DataPathMigrationRemote; } }

		private static IXm8State _xm8State29;
		public static IXm8State Xm8State28 { get { return Ixrerio.App.Helper.DbConnect28.Xm8State28; } }

		public static IXm8State Xm8State29
		{
			get
			{				
				// Only a successful connection is kept; after a failure the field stays null, so
				// the next access tries again and logs again.
				if (_xm8State29 == null)
				{
					string reason;
					if (!GetClientXm8State29(DataPath29, out _xm8State29, out reason))
					{
						Core.Data.Log.WriteLog(Core.Data.LogLevel.Error, string.Format("Error connecting to 29 Database, {0}", reason));
					}
				}

				return _xm8State29;
			}
		}

		public static void SetDataPathTo28()
		{
			Ixrerio.App.Helper.DbConnect28.SetDataPathTo28();
		}

		internal static void SetDataPathTo29()
		{
			Ixrerio.App.Helper.DbConnect28.SetDataPathTo29();
		}

		private static bool GetClientXm8State29(string versionSpecificDataPath, out IXm8State xm8State, out string reason)
		{
			AppDatabase appDatabase = new AppDatabase();
			var completionRequestList = new System.Collections.Generic.List<string>();
			Core.Db.Database.TableManager.ConnectFailureEnum connectFailure;
			if (appDatabase.Connect(
				false,
				versionSpecificDataPath,
				null,
				false,
				true,
				null,
				out connectFailure,
				out reason
			)) // 031's AppDatabase.Connect takes no completion-request list (another version's last argument).
			{
				xm8State = appDatabase.Xm8State;
				// The reason is cleared on success, so callers only see text when the connection
				// failed.
				reason = null;
				return true;
			}

			// The connect failure kind is not passed on; only the reason text reaches the caller.
			xm8State = null;
			return false;
		}
	}
}
