/*
 * Database driver kinds, numbered from Access at 0 to Unknown at 8.
 */
namespace Core.Sys
{
    public enum DriverEnum
    {
        Access,
        Codebase,
        FoxPro,
        FoxProForCodebase,
        DB2,
        SQLServer,
        SQLite,
        Oracle,
        Unknown,
    }
}
