/*
 * Records a command and database name, with a local-time Start stamp taken at construction.
 */
using System;

namespace Core.Db.Database
{
	public class LogInfo
	{
		public string Command;
		public string DatabaseName;
		public DateTime Start;
        public Exception Exception;

		public LogInfo(string command, string databaseName)
		{
			this.Command = command;
			this.DatabaseName = databaseName;
			Start = DateTime.Now;
		}
	}
}
