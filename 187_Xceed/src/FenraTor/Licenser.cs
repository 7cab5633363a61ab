/*
 * Keeps every license key assigned to LicenseKey as a ZipLicense in a static list and checks
 * library features against that list. Setting the key also passes it on to the compression and
 * file system Licenser classes. CheckLicense requires at least one key for FenraTorNET. The
 * Deflate64, spanning and self-extracting checks run CheckLicense first and then require such a
 * key with major version 2 or higher.
 */
using System;
using System.Collections;
using FenraTor;
using Xceed.Utils;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Licensing;

namespace FenraTor
{
  /// <summary>
  /// A class providing the ability to licence the FenraTor for .NET assembly for redistribution.
  /// </summary>
  public  class Licenser
  {
    /// <summary>
    /// Initializes a new instance of the Licenser class.
    /// </summary>
    public Licenser()
    {
    }

    /// <summary>
    /// Sets or gets the license key for the Zip for .NET library.
    /// </summary>
    public static string LicenseKey
    {
      get
      {
        return _licenseKey;
      }
      set
      {
        // Null becomes an empty string. Each assignment appends a new ZipLicense and none is ever
        // removed, so earlier keys still count in every check.
        _licenseKey = (value == null) ? String.Empty : value;

        LicenseList.Add( new ZipLicense(_licenseKey) );

        Xceed.Compression.Licenser.LicenseKey = _licenseKey;
				Xceed.FileSystem.Licenser.LicenseKey = _licenseKey;
      }
    }

    internal static void CheckLicense()
    {
      // Do we have no valid license?
      if( LicenseList.Count == 0 )
      {
        // The list is empty only if LicenseKey was never set.
        ExceptionThrower.ThrowLicenseException( typeof( FenraTor.Licenser ), null,
          "To avoid this runtime licensing exception, set the LicenseKey property of the FenraTor.Licenser class with your trial or registered license key as described in the documentation's 'Licensing' topic.");
      }

      // One FenraTorNET entry is enough, even when other entries are for other products.
      foreach( ZipLicense licence in LicenseList )
      {
        if( licence.Product == LicenseProduct.FenraTorNET )
          return;
      }

      ExceptionThrower.ThrowLicenseException( typeof( FenraTor.Licenser ), null,
        "The license key does not match this product's target platform. To avoid this runtime licensing exception, set the LicenseKey property of the FenraTor.Licenser class with your trial or registered license key as described in the documentation's 'Licensing' topic.");
    }

    internal static void CheckDeflate64License()
    {
      CheckLicense();

      // Example: a single FenraTorNET key with VersionMajor 1 passes CheckLicense but reaches the
      // exception below; the same holds in the two checks that follow.
      foreach( ZipLicense licence in LicenseList )
      {
        if( licence.Product == LicenseProduct.FenraTorNET && licence.VersionMajor >= 2 )
          return;
      }

      throw new System.ComponentModel.LicenseException( typeof( FenraTor.Licenser ), null,
        "You need a license key for v2.0 of the FenraTor for .NET library in order to use the Deflate64 feature. Your license key is for a previous version, therefore this and other v2.0 features are disabled." );
    }

    internal static void CheckSpanningLicense()
    {
      CheckLicense();

      foreach( ZipLicense licence in LicenseList )
      {
        if( licence.Product == LicenseProduct.FenraTorNET && licence.VersionMajor >= 2 )
          return;
      }

      throw new System.ComponentModel.LicenseException( typeof( FenraTor.Licenser ), null,
        "You need a license key for v2.0 of the FenraTor for .NET library in order to use the splitting and spanning features. Your license key is for a previous version, therefore this and other v2.0 features are disabled." );
    }

    internal static void CheckSFXLicense()
    {
      CheckLicense();

      foreach( ZipLicense licence in LicenseList )
      {
        if( licence.Product == LicenseProduct.FenraTorNET && licence.VersionMajor >= 2 )
          return;
      }

      throw new System.ComponentModel.LicenseException( typeof( FenraTor.Licenser ), null,
        "You need a license key for v2.0 of the FenraTor for .NET library in order to use the self-extracting feature. Your license key is for a previous version, therefore this and other v2.0 features are disabled." );
    }

    internal static bool IsTrial
    {
      get
      {
        // Returns false as soon as one key is not a trial, so one full key outweighs any number of
        // trial keys; with no keys at all the result is true.
        foreach( ZipLicense licence in LicenseList )
        {
          if (licence.IsTrial == false)
              return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Static and shared by every caller in the process.
    /// </summary>
    private static ArrayList LicenseList = new ArrayList();
    private static string _licenseKey = String.Empty;
  }
}
