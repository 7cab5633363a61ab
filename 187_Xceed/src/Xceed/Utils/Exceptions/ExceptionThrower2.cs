/*
 * Static helpers that each build and throw one exception type, giving callers a single place to
 * raise argument and license errors; none of them returns normally.
 */
using System;
using System.ComponentModel;

namespace Xceed.Utils.Exceptions
{
  internal class ThrowException
  {
    private ThrowException()
    {
    }

    public static void ThrowArgumentException( string message, string paramName, Exception innerExcept )
    {
      throw new ArgumentException( message, paramName, innerExcept );
    }

    /// <summary>
    /// Arguments follow ArgumentOutOfRangeException's own order: parameter name, offending value,
    /// message.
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
