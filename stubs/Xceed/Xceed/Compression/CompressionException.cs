// Stand-in written for this project: the exceptions of the zip library's compression component,
// which the tree lacks. Only the constructors its code calls.
using System;

namespace Xceed.Compression
{
  /// <summary>
  /// The compression engine failed, e.g. on data that is not a valid deflate stream.
  /// </summary>
  public class CompressionException : ApplicationException
  {
    public CompressionException( string message )
      : base( message )
    {
    }

    public CompressionException( string message, Exception inner )
      : base( message, inner )
    {
    }
  }

  /// <summary>
  /// An unexpected failure inside the compression component; the original exception, if any, is
  /// the inner exception.
  /// </summary>
  public class CompressionInternalException : CompressionException
  {
    public CompressionInternalException()
      : base( "An internal error occurred in the compression component." )
    {
    }

    public CompressionInternalException( Exception inner )
      : base( "An internal error occurred in the compression component.", inner )
    {
    }
  }
}
