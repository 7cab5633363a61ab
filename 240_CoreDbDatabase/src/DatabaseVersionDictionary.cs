/*
 * Maps names to version records. GetNotNull returns the existing record, or adds and returns a new
 * empty one.
 */
using System.Collections.Generic;

namespace Core.Db.Database
{
	public class DatabaseVersionDictionary : Dictionary<string, DatabaseVersionInfo>
	{
		public DatabaseVersionInfo GetNotNull(string name)
		{
			DatabaseVersionInfo layoutInfo;
			if (!TryGetValue(name, out layoutInfo))
			{
				layoutInfo = new DatabaseVersionInfo();
				Add(name, layoutInfo);
			}
			return layoutInfo;
		}
	}
}
