/*
 * Returns true when the exception is one of seven listed types or derives from one, such as
 * ArgumentNullException. A null exception matches no `is` check and gives false.
 */
using System;
using System.ComponentModel;

namespace Xceed.Utils.Exceptions
{
	/// <summary>
	/// This static object decides whether an exception is public.
	/// </summary>
	internal class ExceptionClassifier
	{
		public static bool IsPublicException( Exception exception )
		{
			return
				( exception is ExecutionEngineException ) ||
				( exception is LicenseException ) ||
				( exception is OutOfMemoryException ) ||
				( exception is System.Security.SecurityException ) ||
				( exception is UnauthorizedAccessException ) ||
				( exception is ArgumentException ) ||
				( exception is System.Reflection.TargetInvocationException );
		}
	}
}
