/*
 * Supplies the license base class with the product and version pairs a key may match, and names
 * Licenser as the type these licenses belong to.
 */
using System;
using Xceed.Utils.Licensing;

namespace Xceed.Compression
{
  internal class CompressionLicense : XceedLicense
  {
    public CompressionLicense( string licenseKey )
      : base( licenseKey )
    {
    }

    protected override ProductVersion[] AllowedVersions
    {
      get
      {
        // A new array is built on every read.
        return new ProductVersion[]
        {
          new ProductVersion( LicenseProduct.FenraTorNETCF, 2, 0, false ),
          new ProductVersion( LicenseProduct.XceedCompressNET, 1, 0 ),
          new ProductVersion( LicenseProduct.FenraTorNET, 2, 0 ),
          new ProductVersion( LicenseProduct.FenraTorNET, 1, 0 ),
        };
      }
    }

    protected override Type LicenseeType
    {
      get
      {
        return ( typeof( Licenser ) );
      }
    }
  }
}
