/*
 * Maps names to version records, and GetNotNull either returns the stored record or adds an empty
 * one under that name and returns it.
 */
using System.Collections.Generic;

namespace Core.Db.Database
{
	public class DatabaseVersionDictionary : Dictionary<string, DatabaseVersionInfo>
	{
		public DatabaseVersionInfo GetNotNull(string name)
		{
			DatabaseVersionInfo rv;

			if (!TryGetValue(name, out rv))
			{
				rv = new DatabaseVersionInfo();
				Add(name, rv);
			}
			return rv;
		}
	};
}
