/*
 * Gives the code and data columns of a row by index number.
 */
namespace DataMigrationTool.Model.ColumnHelpers
{
    internal class GlobalDataColumns
    {
        public const int CODE_COLUMN = 1;
        public const int DATA_COLUMN = 3;
    }
}
