namespace Core.Sys {
    /// <summary>
    /// This enumeration constant required because DataRow and CustomRow provide different versions
    /// </summary>
    public enum ServerStyle {
        // ReSharper disable InconsistentNaming
        Container,
        Files,
        DBMS
        // ReSharper restore InconsistentNaming
    }
}
