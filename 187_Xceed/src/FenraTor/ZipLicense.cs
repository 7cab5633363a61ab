/*
 * Defines which product versions a license key is accepted for, by overriding two members of the
 * base license class. The licensee type points the check at FenraTor.Licenser.
 */
using System;

using Xceed.Utils.Licensing;

namespace FenraTor
{
	internal class ZipLicense : AbstractLicense
	{
		#region CONSTRUCTOR

		public ZipLicense( string licenseKey ) : base( licenseKey )
		{
		}

		#endregion

		#region PROTECTED

		protected override AbstractLicense.ProductVersion [] AllowedVersions
		{
			get
			{
				// Builds three entries. Only the .NET CF 2.x entry passes the extra false
				// argument.
				AbstractLicense.ProductVersion[] aProductVersion = new AbstractLicense.ProductVersion[ 3 ];

                // FenraTorForNetCF v2.x - interface must be checked before product
                aProductVersion[0] = new AbstractLicense.ProductVersion(LicenseProduct.FenraTorNETCF, 2, 0, false);

                // FenraTorForNET v2.x
				aProductVersion[ 1 ] = new AbstractLicense.ProductVersion( LicenseProduct.FenraTorNET, 2, 0 );

				// FenraTorForNET v1.x
				aProductVersion[ 2 ] = new AbstractLicense.ProductVersion( LicenseProduct.FenraTorNET, 1, 0 );

				return aProductVersion;
			}
		}

		protected override Type LicenseeType
		{
			get
			{
				return typeof( FenraTor.Licenser );
			}
		}

		#endregion
	}
}
