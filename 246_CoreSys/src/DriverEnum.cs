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
        Unknown
    }
}
