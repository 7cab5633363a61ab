using Xceed.FileSystem;

namespace FenraTor.Sfx
{
  /// <summary>
  /// This exception is thrown if a binary is not recognized as an SFX module.
  /// </summary>
  public class InvalidSfxModuleException
    : ZipException
  {
    private const string m_defaultMessage = "The binary could was not recognized as an Xceed SFX binary.";

    public InvalidSfxModuleException()
      : base( m_defaultMessage )
    {
    }

    public InvalidSfxModuleException( string message )
      : base( message )
    {
    }
  }
}
