/*
 * Builds and throws argument, out-of-range and license exceptions from static methods, so callers
 * raise each one with a single call. The private constructor stops instances.
 */
using System;
using System.ComponentModel;

namespace Xceed.Utils.Exceptions
{
  internal class ExceptionThrower
  {
    private ExceptionThrower()
    {
    }

    public static void ThrowArgumentException( string message, string paramName, Exception innerExcept )
    {
      throw new ArgumentException( message, paramName, innerExcept );
    }

    /// <summary>
    /// The arguments are passed in the order the exception constructor takes them: paramName, then
    /// value, then message.
    /// </summary>
    public static void ThrowArgumentOutOfRangeException( string paramName, object value, string message )
    {
      throw new ArgumentOutOfRangeException( paramName, value, message );
    }

    public static void ThrowLicenseException( Type type, object instance, string message )
    {
      throw new LicenseException( type, instance, message );
    }
  }
}
