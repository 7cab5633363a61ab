// Stand-in written for this project: the zip library's enumerations that the FenraTor code names
// but the tree lacks. Only the members the code names; the values are the ones of the zip file
// format (PKWARE APPNOTE) where the field is a format field.
using System;

namespace FenraTor
{
  /// <summary>
  /// General purpose bit flag of the local and central headers (16 bits).
  /// </summary>
  [Flags]
  internal enum ZipGeneralBitFlags : ushort
  {
    Encrypted = 0x0001,
    /// <summary>Deflate option bits 1-2 = 01: maximum compression.</summary>
    MaxCompLevel = 0x0002,
    /// <summary>Deflate option bits 1-2 = 10: fast compression.</summary>
    LowCompLevel = 0x0004,
    /// <summary>Deflate option bits 1-2 = 11: super fast; also the mask of both option bits.</summary>
    LowestCompLevel = 0x0006,
    /// <summary>CRC and sizes follow the data in a data descriptor.</summary>
    DescriptorHeader = 0x0008
  }

  /// <summary>
  /// MS-DOS attributes held in the low 16 bits of the external file attributes (32 bits).
  /// </summary>
  [Flags]
  internal enum ZipDOSAttributes : uint
  {
    Normal = 0x0000,
    ReadOnly = 0x0001,
    Hidden = 0x0002,
    System = 0x0004,
    Directory = 0x0010,
    Archive = 0x0020,
    Compressed = 0x0800
  }

  /// <summary>
  /// "Version needed to extract" / "version made by": the spec version times 10.
  /// </summary>
  internal enum ZipVersionField : ushort
  {
    /// <summary>1.0: stored entries and folders.</summary>
    VerAny = 10,
    /// <summary>2.0: deflated or encrypted entries.</summary>
    VerRecent = 20
  }

  /// <summary>
  /// Compression method field of the headers; same numbers as Xceed.Compression.CompressionMethod.
  /// </summary>
  internal enum ZipCompressionMethod : ushort
  {
    Stored = 0,
    Deflated = 8
  }

  /// <summary>
  /// Internal file attributes of the central header.
  /// </summary>
  [Flags]
  internal enum ZipInternalFlags : ushort
  {
    TextFile = 0x0001
  }

  /// <summary>
  /// Whether a ZipHandler holds changes not yet written to the archive. Clean is 0, as the code
  /// tests the value against 0.
  /// </summary>
  internal enum Dirtiness : ushort
  {
    Clean = 0,
    Dirty = 1
  }

  /// <summary>
  /// How the parts of a split archive are named. None (0) means a single file.
  /// </summary>
  public enum SplitNameFormat
  {
    None = 0,
    /// <summary>"name.zip.z01", "name.zip.z02"... the last part is "name.zip".</summary>
    PkZip = 1,
    /// <summary>"name.z01", "name.z02"... the last part is "name.zip".</summary>
    WinZip = 2,
    /// <summary>"name.zip", "name.z02", "name.z03"...</summary>
    FenraTorActiveX = 3
  }

  /// <summary>
  /// Why a DiskRequired event asks for another disk or part.
  /// </summary>
  public enum DiskRequiredReason
  {
    Reading,
    SplitSizeReached,
    DiskFull,
    Updating,
    Deleting
  }

  /// <summary>
  /// What a DiskRequired handler tells the library to do.
  /// </summary>
  public enum DiskRequiredAction
  {
    Fail,
    Continue,
    Retry,
    Cancel
  }
}
