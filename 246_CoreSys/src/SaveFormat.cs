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
        English,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        ExportExternal = 4,
        ISO8601_NoMsec = 5,
        LongWithMilliSeconds = 6,
        PathAndProfileOnly = 7,
        Utc = 8,
        Xm8Interface = 9,
        // Named by 221 (Ixrerio.Busi.Windows: the ECS import), which no version of the enum held; added at the end, no number moved.
        OXML = 10,
        // Named by 256 (Shared.Forms: a form template's publish date), which no version of the enum held; added at the end, no number moved.
        ClaimXML = 11,
        // Named by 281 (Shared's notifications: a notification's created and sent dates), which no version of the enum held; added at the end, no number moved.
        ExternalJSON = 12,
        UserFormat = 13,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        TwoDigitsMilliseconds = 14,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        XML = 15,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        NORMALSQLFORMAT = 16,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        Compressed = 17,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        ZuluXml = 18
    }
}
