// Stand-in written for this project: the part of the partial class ZipArchive that the tree lacks,
// the constructor that ZipArchive( AbstractFile ) chains to.
namespace FenraTor
{
  using Xceed.FileSystem;

  public partial class ZipArchive
  {
    /// <summary>
    /// The archive is the root folder of the zip file.
    /// </summary>
    public ZipArchive( FileSystemEvents events, object userData, AbstractFile zipFile )
      : base( events, userData, zipFile, System.IO.Path.DirectorySeparatorChar.ToString() )
    {
    }
  }
}
