using System;

namespace Core.Sys {
    /// <summary>
    /// Controls what is written: the date only, date and time, or date and time with a 'Z' marking
    /// UTC.
    /// </summary>
    public enum SaveFormat {
        Date,
        DateTime,
        TimeZone,
        English
    }
}
