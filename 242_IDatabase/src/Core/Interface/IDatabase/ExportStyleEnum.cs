namespace Core.Interface.IDatabase
{
/// <summary>
/// Database export styles
/// </summary>
public enum
    ExportStyleEnum
    {
    /// <summary>
    /// Native output may leave out blobs.
    /// </summary>
    Native, // write in native format (may exclude blobs )
    Xml, // write as XML data files clean (no blobs)
    /// <summary>
    /// Blobs are written as separate files next to the XML.
    /// </summary>
    XmlBlobsInFiles, // write as XML data plus blob files
    // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
    Auto = 3,
    OnlyOne = 4,
    SaveRaw = 5,
    WriteAlways = 6 
    } // ExportStyleEnum
}
