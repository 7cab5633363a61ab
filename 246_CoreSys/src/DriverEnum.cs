namespace Core.Sys {
    /// <summary>
    /// Unknown comes last, so it is not the zero default.
    /// </summary>
    public enum DriverEnum {
        Access,
        Codebase,
        FoxPro,
        FoxProForCodebase,
        DB2,
        SQLServer,
        SQLite,
        Oracle,
        PostgreSQL,
        OnlineEst,
        OnlineXact,
        Unknown,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        MySQL,
        Firebird,
        SQLSERVERCE,
        // Named by 115, which no version of the enum held; added at the end, no number moved.
        SqlCe3,
        SqlCe4,
        Ef
    }
}
