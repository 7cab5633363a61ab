namespace Core.Db.Database
{
	/// <summary>
	/// ServiceExists, which MSDE (built from 055_CoreDbDatabase) calls, and Compare, which
	/// Database.Compare calls; this version's Server lacks both. Joined from 055's Server.cs.
	/// </summary>
	public partial class Server
	{
		/// <summary>
		/// Reading Status throws when the service does not exist, so any exception is taken to mean
		/// it is absent.
		/// </summary>
		internal static bool ServiceExists(string serviceName)
		{
			try
			{
				System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName);
				System.ServiceProcess.ServiceControllerStatus x = sc.Status;
				return true;
			}
			catch
			{
			}

			return false;
		}
	
		/// <summary>
		/// A different driver always returns 1 and never -1, so this is not a symmetric ordering.
		/// Only zero, meaning equal, is reliable.
		/// </summary>
		public int Compare(Server server)
		{
			int diff = (_driver == server._driver) ? 0 : 1;
			if (diff != 0)
				return diff;

			diff = _name.CompareTo(server._name);
			if (diff != 0)
				return diff;

			diff = _user.CompareTo(server._user);
			if (diff != 0)
				return diff;

			diff = _connectionString.CompareTo(server._connectionString);
			if (diff != 0)
				return diff;

			diff = _connectionString.CompareTo(server._connectionString);
			if (diff != 0)
				return diff;

			return diff;
		}

		/// <summary>
		/// Whether the database server is on another computer (Core.Db.Tables' and
		/// Ixrerio.Db.Tables' layout updates refuse to change a remote database's layout). A
		/// SQLite database is a file on this computer; another server is remote unless
		/// IsLocalInstance takes its name for this computer.
		/// </summary>
		public bool IsRemote
		{
			get
			{
				bool isVariable;
				return _driver != Core.Sys.DriverEnum.SQLite && !IsLocalInstance(_name, out isVariable);
			}
		}
	
		// Joined from 055's Server.cs for Ixrerio.Db.Tables' PreviousDatabase (the core step that
		// sizes a previous SQL Server's memory): the server configuration read and written through
		// sp_configure. Other drivers have no such setting: reading gives -1 values, writing does
		// nothing, and both succeed.
		private bool GetConfiguration(string name, out int min, out int max, out int config, out int current)
		{
			min = max = config = current = -1;
			bool ret = false;

			string s = "sp_configure '" + name.Replace("'", "''") + "'";
			using (XConnection conn = ServerCommunication.NewConnection(DriverConnectionString))
			using (XCommand command = this.CreateCommand(conn, s))
			{
				try
				{
					System.Data.DataSet dataSet = new System.Data.DataSet();
					if (this.FillDataSet(command, dataSet) >= 0)
					{
						System.Data.DataTableCollection tables = dataSet.Tables;
						if (tables.Count > 0)
						{
							System.Data.DataRowCollection rows = tables[0].Rows;
							if (rows.Count > 0)
							{
								System.Data.DataRow row = rows[0];
								min = Core.Interface.IDatabase.IDbUtils.ColumnAsInteger(row, "minimum");
								max = Core.Interface.IDatabase.IDbUtils.ColumnAsInteger(row, "maximum");
								config = Core.Interface.IDatabase.IDbUtils.ColumnAsInteger(row, "config_value");
								current = Core.Interface.IDatabase.IDbUtils.ColumnAsInteger(row, "run_value");
								ret = true;
							}
						}
					}
				}
				catch
				{
				}
				finally
				{
					conn.Close();
				}
			}

			return ret;
		}

		private bool SetConfiguration(string name, string value)
		{
			try
			{
				string s = "sp_configure '" + name.Replace("'", "''") + "', '" + value.Replace("'", "''") + "'";
				this.ServerCommunication.ExecuteNonQuery(this.DriverConnectionString, s, false);
				this.ServerCommunication.ExecuteNonQuery(this.DriverConnectionString, "reconfigure", false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads run_value, the value in effect, rather than config_value.
		/// </summary>
		private bool ShowingAdvancedOptions()
		{
			int min, max, config, current;
			if (!this.GetConfiguration("show advanced options", out min, out max, out config, out current))
				return false;
			return current == 1;
		}

		/// <summary>
		/// Advanced options must be shown before "max server memory" can be read. They are hidden
		/// again only if this method turned them on.
		/// </summary>
		public bool GetMaxMemory(out int current, out int min, out int max)
		{
			current = min = max = -1;
			if (this._driver == Core.Sys.DriverEnum.SQLServer)
			{
				bool already = this.ShowingAdvancedOptions();
				if (!already && !this.SetConfiguration("show advanced options", "1"))
					return false;
				int config;
				if (!GetConfiguration("max server memory", out min, out max, out config, out current))
					return false;
				if (!already && !this.SetConfiguration("show advanced options", "0"))
					return false;
			}

			return true;
		}

		/// <summary>
		/// The value is in megabytes; advanced options are shown and hidden as in GetMaxMemory.
		/// </summary>
		public bool SetMaxMemory(int maxMegabytes)
		{
			if (this._driver == Core.Sys.DriverEnum.SQLServer)
			{
				bool already = this.ShowingAdvancedOptions();
				if (!already && !this.SetConfiguration("show advanced options", "1"))
					return false;
				if (!this.SetConfiguration("max server memory", maxMegabytes.ToString()))
					return false;
				if (!already && !this.SetConfiguration("show advanced options", "0"))
					return false;
			}

			return true;
		}

		/// <summary>
		/// A driver is returned only when exactly one engine is detected. If several are installed,
		/// DB2 is chosen only for the Assessment product; otherwise the result is Unknown.
		/// Joined from 055's Server.cs for the Database Wizard (155), which starts from it.
		/// </summary>
		public static Core.Sys.DriverEnum GetDefaultDriver()
		{
			bool msdeInstalled = MSDE.IsInstalled();
			bool iseriesInstalled = DB2_PE.IsInstalled();
			bool oracleInstalled = ORACLE.IsInstalled();
			bool sqliteInstalled = SQLITE.IsInstalled();

			if (msdeInstalled && !iseriesInstalled && !oracleInstalled && !sqliteInstalled)
				return Core.Sys.DriverEnum.SQLServer;

			if (iseriesInstalled && !msdeInstalled && !oracleInstalled && !sqliteInstalled)
				return Core.Sys.DriverEnum.DB2;

			if (oracleInstalled && !iseriesInstalled && !msdeInstalled && !sqliteInstalled)
				return Core.Sys.DriverEnum.Oracle;

			if (sqliteInstalled && !oracleInstalled && !iseriesInstalled && !msdeInstalled)
				return Core.Sys.DriverEnum.SQLite;

			if (iseriesInstalled && Core.Data.BuildType.Product == Core.Data.BuildProductEnum.Assessment)
				return Core.Sys.DriverEnum.DB2;

			return Core.Sys.DriverEnum.Unknown;
		}

		/// <summary>
		/// The administrator login and its placeholder password, GetDefaultServer,
		/// GetDatabases and CanCreateDatabaseAndTables, which the Database Wizard (155) calls;
		/// joined from 055's Server.cs. 055's styles name ServerStyle's members.
		/// </summary>
		public static string AdminUser
		{
			get { return "sa"; }
		}

		public static string AdminPassword
		{
			get { return "ADMIN_PASSWORD_PLACEHOLDER"; }
		}

		/// <summary>
		/// For SQL Server the named instance is tried before the default one, and the first with an
		/// existing service wins. If neither exists the result is empty, and Oracle always gives an
		/// empty string.
		/// </summary>
		public static string GetDefaultServer(Core.Sys.DriverEnum driver)
		{
			string sname = System.String.Empty;

			switch (driver)
			{
				case Core.Sys.DriverEnum.DB2:
					sname = System.Environment.MachineName;
					break;

				case Core.Sys.DriverEnum.SQLServer:
				{
					string[] values = new string[] { @"(local)\FENDANEX", "(local)" };
					foreach (string instance in values)
					{
						string service = MSDE.InstanceToService(instance);
						if (service.Length > 0)
						{
							sname = instance;
							break;
						}
					}
					break;
				}
				case Core.Sys.DriverEnum.SQLite:
					sname = Core.Data.Paths.DataPath;
					break;

				case Core.Sys.DriverEnum.Oracle:
					break;
			}

			return sname;
		}

		/// <summary>
		/// Files style lists subdirectories and Container style lists files with the database
		/// extension, with the extension removed. DBMS style and a missing directory return an
		/// empty array.
		/// </summary>
		public string[] GetDatabases()
		{
			string[] databases = new string[0];
			string extension = Core.Sys.Settings.GetDatabaseExtension(_driver);

			switch (Core.Sys.Settings.DriverStyle(_driver))
			{
				case Core.Sys.ServerStyle.Files:
					{
						string s = "";
						if (_name[_name.Length - 1] == ':')
							s = @"\";
						System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(_name + s);
						if (di.Exists)
						{
							System.IO.DirectoryInfo[] dis = di.GetDirectories();
							databases = new string[dis.Length];
							int index = 0;
							foreach (System.IO.DirectoryInfo ddi in dis)
								databases[index++] = ddi.Name;
						}
					}
					break;
				case Core.Sys.ServerStyle.Container:
					{
						string s = "";
						if (_name[_name.Length - 1] == ':')
							s = @"\";
						System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(_name + s);
						if (di.Exists)
						{
							System.IO.FileInfo[] fis = di.GetFiles("*" + extension);
							databases = new string[fis.Length];
							int index = 0;
							foreach (System.IO.FileInfo dfi in fis)
								// remove extension
								databases[index++] = dfi.Name.Remove(dfi.Name.Length - extension.Length, extension.Length);
						}
					}
					break;
				case Core.Sys.ServerStyle.DBMS:
					// this is used only to select a database that's already been specified
					// so no need to do something here
					break;
			}

			return databases;
		}

		public bool CanCreateDatabaseAndTables()
		{
			try
			{
				switch (_driver)
				{
					case Core.Sys.DriverEnum.SQLServer:
						XConnection connection = this.ServerCommunication.NewConnection(this.DriverConnectionString);
						object result = this.ServerCommunication.ExecuteScalar(this.ServerCommunication.CreateCommand(connection, "select PERMISSIONS()"), false);
						// 3 = can create database + 1 = can create tables
						int permission = System.Convert.ToInt32(result);
						return ((permission & 3) == 3);
				}
			}
			catch
			{
			}

			// indeterminate so say it does
			return true;
		}
	}
}
