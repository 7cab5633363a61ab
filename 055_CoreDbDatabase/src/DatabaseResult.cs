/*
 * Pairs a database with a result string, both fixed at construction.
 */
using System;

namespace Core.Db.Database {
	[Serializable]
	public class DatabaseResult {
		private readonly Database _database;
		private readonly string _result;

		public DatabaseResult(Database database, string result) {
			_database = database;
			_result = result;
		}

		public Database Database {
			get {
				return _database;
			}
		}

		public string Result {
			get {
				return _result;
			}
		}
	}
}
