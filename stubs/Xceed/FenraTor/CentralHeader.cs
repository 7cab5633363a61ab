// Stand-in written for this project: the constructor of the zip library's CentralHeader that the
// FenraTor code calls but the tree's CentralHeader.cs lacks (the header of a new item). The two
// flag getters it also lacked are added in place to CentralHeader.cs.
using System.IO;

using Xceed.Compression;
using Xceed.Utils;

namespace FenraTor
{
  internal sealed partial class CentralHeader
  {
    /// <summary>
    /// The header of an item not yet in the archive: stored, no data, dated 1 January 1980 (the
    /// date ZipItemHandler.Create replaces with the current time). A name ending with the
    /// separator is a folder.
    /// </summary>
    public CentralHeader( string fullName )
    {
      this.FileName = fullName;
      this.FileComment = string.Empty;

      m_versionMadeBy = ZipVersionField.VerRecent;
      this.CompressionMethod = CompressionMethod.Stored;

      m_lastModFileDate = Dates.DosDateMinValue;
      m_lastModFileTime = Dates.DosTimeMinValue;
      m_originalLastModFileTime = m_lastModFileTime;

      if( fullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
        this.IsFolder = true;
    }
  }
}
