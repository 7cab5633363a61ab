/*
 * Defines an application exception for license key errors, with constructors that mirror the base
 * ones.
 */
using System;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Licensing
{
	internal class LicenseKeyException : ApplicationException
	{
		public LicenseKeyException()
			: base( "Error reading the license key" )
		{
		}

		public LicenseKeyException( string message )
			: base( message )
		{
		}

		public LicenseKeyException( string message, Exception inner )
			: base( message, inner )
		{
		}

		/// <summary>
		/// The message is the enum member's name, or its number if the value has no defined name.
		/// </summary>
		public LicenseKeyException( LicenseErrorCode errorCode )
			: base( errorCode.ToString() )
		{
		}
	}
}
