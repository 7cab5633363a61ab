/*
 * Holds the driver, connection string and remote flag used to describe a connection. The second
 * constructor copies each field from another instance, so that instance must not be null.
 */
using System;

namespace Core.Db.Database
{
	[Serializable]
	public class XConnectionString
	{
		public Server.DriverEnum Driver;
		public string ConnectionString;
		public bool IsRemote;

		public XConnectionString(Server.DriverEnum driver, string connectionString, bool isRemote)
		{
			Driver = driver;
			ConnectionString = connectionString;
			IsRemote = isRemote;
		}

		public XConnectionString(XConnectionString peer)
		{
			Driver = peer.Driver;
			ConnectionString = peer.ConnectionString;
			IsRemote = peer.IsRemote;
		}
	}
}
