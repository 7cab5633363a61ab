/*
 * Application exception for license key errors, with a default message and an overload whose
 * message is the ToString text of a LicenseValidationError value.
 */
using System;

namespace Xceed.Utils.Licensing
{
	internal class LicenseKeyException2 : ApplicationException
	{
		public LicenseKeyException2() : base( "Error reading the license key" )
		{
		}

		public LicenseKeyException2( string message ) : base( message )
		{
		}

		public LicenseKeyException2( string message, Exception inner ) : base( message, inner )
		{
		}

		public LicenseKeyException2( LicenseValidationError errorCode ) : base( errorCode.ToString() )
		{
		}
	}
}
