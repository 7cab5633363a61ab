/*
 * Pairs each public placeholder name with the short %-code used for it in self-extractor text; for
 * example, DestinationFolder maps to %d.
 */
namespace FenraTor.Sfx
{
  /// <summary>
  /// Only constants are declared; the public constructor builds an instance with no state.
  /// </summary>
  public sealed class Variables
  {
    public const string ErrorNumber = "<ErrorNumber>";
    // (first character always %)
    internal const string ErrorNumberForSfx = "%e";

    public const string DiskNumber = "<DiskNumber>";
    internal const string DiskNumberForSfx = "%n";

    /// <summary>
    /// Public names are written as tokens in angle brackets, while the internal codes are two
    /// characters long.
    /// </summary>
    public const string DestinationFile = "<DestinationFile>";
    internal const string DestinationFileForSfx = "%f";

    public const string DestinationFolder = "<DestinationFolder>";
    internal const string DestinationFolderForSfx = "%d";

    public const string SfxFolder = "<SfxFolder>";
    internal const string SfxFolderForSfx = "%e"; // (meaning "exe")

    public const string WindowsFolder = "<WindowsFolder>";
    internal const string WindowsFolderForSfx = "%w";

    public const string SystemFolder = "<SystemFolder>";
    internal const string SystemFolderForSfx = "%s";

    public const string TempFolder = "<TempFolder>";
    internal const string TempFolderForSfx = "%t";

    public const string RandomFolder = "<RandomFolder>";
    internal const string RandomFolderForSfx = "%r";

    public const string ProgramFilesFolder = "<ProgramFilesFolder>";
    internal const string ProgramFilesFolderForSfx = "%p";

    public const string SystemDrive = "<SystemDrive>";
    internal const string SystemDriveForSfx = "%v";

    public Variables()
    {
    }
  }
}
