/*
 * Reports whether an exception belongs to a fixed set of types.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Security;

namespace Xceed.Utils.Exceptions
{
	internal class ExceptionFilter
	{
		public static bool IsPublicException( Exception exception )
		{
			// The is tests also accept subclasses, so ArgumentNullException and
			// ArgumentOutOfRangeException count through ArgumentException.
			return  ( ( exception is ExecutionEngineException ) ||
					( exception is LicenseException ) ||
					( exception is OutOfMemoryException ) ||
					( exception is SecurityException ) ||
					( exception is UnauthorizedAccessException ) ||
					( exception is ArgumentException ) ||
					( exception is TargetInvocationException ) );
		}
	}
}
