/*
 * Plain data holders for file validation: run options, and a result carrying the comparison
 * context, per-file name, CRC, size and modified time, and error strings.
 */
#region Using directives
using System;
#endregion


namespace GarroNia {
  public class FVOpts {
    public bool Baseline = false;
    public bool Compare = true;
    public string Files;
    public string BaseFolder;
    public string BaseFile;
    public string BaseFile2;
    /// <summary>
    /// Taken from the current directory when an FVOpts is created.
    /// </summary>
    public string CompFile = Environment.CurrentDirectory;
    public bool UseFile = false;
  }

  public class ValidatorFile {
    public CompInfo ComparisonInfo;
    public VFileInfo[] Files;
    public string[] Errors;
  }
  public class CompInfo {
    public string FileTypes;
    public string Folder;
    public string UserName;
    public string MachineName;
    public DateTime Date;
  }
  public class VFileInfo {
    public override string ToString() {
      return string.Format( "{0}  CRC:{1}  Size:{2}  Modified:{3}", Name, CRC, Size, Modified );
    }
    public string Name;
    public uint CRC;
    public long Size;
    /// <summary>
    /// Holds the object's creation time until it is assigned.
    /// </summary>
    public DateTime Modified = DateTime.Now;
  }
}
