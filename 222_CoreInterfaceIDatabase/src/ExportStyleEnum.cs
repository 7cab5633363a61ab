/*
 * Formats a table export can use, passed to ITable.Export.
 */
namespace Core.Interface.IDatabase
{
	public enum ExportStyleEnum
	{
		Native,
		Xml,
		XmlBlobsInFiles,
	}
}
