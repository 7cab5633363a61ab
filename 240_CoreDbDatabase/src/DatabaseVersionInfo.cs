/*
 * Holds optional layout and data version numbers. ToString prints <null> for each one that has no
 * value.
 */
namespace Core.Db.Database
{
	public class DatabaseVersionInfo
	{
		public int? LayoutVersion;
		public int? DataVersion;

		public override string ToString()
		{
			return string.Format("LayoutVersion={0}; DataVersion={1}", 
				!LayoutVersion.HasValue ? "<null>" : LayoutVersion.ToString(), 
				!DataVersion.HasValue ? "<null>" : DataVersion.ToString());
		}
	}
}
