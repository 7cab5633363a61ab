/*
 * Returns a value for a named column, typed as object.
 */
namespace Jalterel.Core.Project
{
    public interface IExcelExportable
    {
        object GetColumnValue(string columnName);
    }
}
