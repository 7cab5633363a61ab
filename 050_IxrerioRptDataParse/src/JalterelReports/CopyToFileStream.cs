/*
 * Copies a stream, from its current position, into a file at a path, creating the file or
 * overwriting an existing one.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports {
  using System.IO;

  public class CopyToFileStream: ICopyToFile {
    public void CopyToFile(string path, Stream source) {
      using (var destination = new FileStream(path, FileMode.Create)) {
        source.CopyTo(destination);
      }
    }
  }
}
