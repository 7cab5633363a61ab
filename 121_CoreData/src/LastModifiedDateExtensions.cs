using System;
using Core.Sys;

/// <summary>
/// These extension methods are used to simplify the use and conversion of last modified dates as they relate
/// to Mobile Sync documents.
/// </summary>
public static class LastModifiedDateExtensions
{
    /// <summary>
    /// Returns an XWDateTime that represents the LastModifiedTicks in the given document.
    /// </summary>
    /// <param name="sync">A deserialized MobileSyncDataDoc</param>
    /// <param name="convertToLocalTime">Optional; not used.</param>
    /// <returns>An XWDateTime for the given document</returns>
    public static XWDateTime GetLastModifiedDate(this IMobileSyncDoc sync, bool convertToLocalTime = false)
    {
			// The stored ticks are read as a DateTime with an unspecified kind, and
			// convertToLocalTime is not applied.
			return new XWDateTime(new DateTime(sync.LastModifiedTicks), SaveFormat.DateTime);
    }

    /// <summary>
    /// Sets the LastModifiedTicks on the given document from the given time.
    /// </summary>
    /// <param name="sync">A deserialized MobileSyncDataDoc</param>
    /// <param name="currentDateTime">The current DateTime; usually DateTime.UTCNow</param>
    /// <param name="isUtcTime">Optional; not used.</param>
    public static void SetLastModifiedDate(this IMobileSyncDoc sync, XWDateTime currentDateTime, bool isUtcTime = false)
    {
        // Only the ticks are stored, so the kind of the given time is lost and isUtcTime has no
        // effect.
        sync.LastModifiedTicks = currentDateTime.DateTime.Ticks;
    }
}
