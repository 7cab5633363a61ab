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
	}
}
