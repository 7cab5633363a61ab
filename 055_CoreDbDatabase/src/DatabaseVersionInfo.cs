/*
 * Holds an optional layout version and an optional data version, where null means the version is
 * unavailable. ToString prints each as its number or as <null>, for example LayoutVersion=3;
 * DataVersion=<null>.
 */
using System;


namespace Core.Db.Database
{
	public class DatabaseVersionInfo
	{
		public const string LAYOUT_VERSION = "Layout";
		public const string DATA_VERSION = "Data";

		public int? LayoutVersion;  // null=unavailable
		public int? DataVersion;    // null=unavailable

		public override string ToString()
		{
			return String.Format("LayoutVersion={0}; DataVersion={1}",
				!LayoutVersion.HasValue ? "<null>" : LayoutVersion.Value.ToString(),
				!DataVersion.HasValue ? "<null>" : DataVersion.Value.ToString()
			);
		}
	};
}
