// Stand-in written for this project: the licence-key reader behind the Licenser classes of the
// zip library (FenraTor, Xceed.Compression, Xceed.FileSystem), which the tree lacks. It is written
// from what the library's code expects of a licence: a key names a product, a version and an
// origin (trial or bought, LicenseOrigin), it carries a checksum, and a licence class accepts it
// only for the product versions it lists (AllowedVersions); the reasons a key is refused are the
// LicenseErrorCode values. A refused key leaves a licence of no product, which every CheckLicense
// refuses. No licence key is made or held anywhere in this project.
using System;

using Xceed.Utils.Streams;

namespace Xceed.Utils.Licensing
{
  /// <summary>
  /// The products a licence key can name. A licence whose key was refused has no product (0).
  /// </summary>
  internal enum LicenseProduct
  {
    FenraTorNET = 1,
    FenraTorNETCF = 2,
    XceedCompressNET = 3,
    XceedFtpNET = 4,
    XceedFtpNETCF = 5
  }

  /// <summary>
  /// One licence key, read when the licence is built.
  /// </summary>
  /// <remarks>
  /// A key is 25 characters in groups that may be separated by dashes; it carries the product,
  /// the origin, the version, a serial number and a checksum over them.
  /// </remarks>
  internal abstract class XceedLicense
  {
    protected XceedLicense( string licenseKey )
    {
      try
      {
        this.ReadKey( licenseKey );
      }
      catch( LicenseKeyException )
      {
        // The key is refused: the licence stays one of no product, version 0, not bought.
        m_product = 0;
        m_versionMajor = 0;
        m_versionMinor = 0;
        m_origin = LicenseOrigin.InvalidOrigin;
      }
    }

    /// <summary>
    /// The product versions this licence accepts, checked in order.
    /// </summary>
    protected abstract ProductVersion[] AllowedVersions
    {
      get;
    }

    /// <summary>
    /// The class whose LicenseKey property the key was given to.
    /// </summary>
    protected abstract Type LicenseeType
    {
      get;
    }

    public LicenseProduct Product
    {
      get
      {
        return m_product;
      }
    }

    public int VersionMajor
    {
      get
      {
        return m_versionMajor;
      }
    }

    public int VersionMinor
    {
      get
      {
        return m_versionMinor;
      }
    }

    /// <summary>
    /// True unless an accepted key was bought (an origin above the trial values).
    /// </summary>
    public bool IsTrial
    {
      get
      {
        return m_origin <= LicenseOrigin.LastTrialValue || m_origin > LicenseOrigin.LastOrigin;
      }
    }

    /// <summary>
    /// A product version a licence class accepts. With checkVersion false, any version of the
    /// product is recognised (and the Licenser then decides on the product alone).
    /// </summary>
    internal class ProductVersion
    {
      public ProductVersion( LicenseProduct product, int major, int minor )
        : this( product, major, minor, true )
      {
      }

      public ProductVersion( LicenseProduct product, int major, int minor, bool checkVersion )
      {
        m_product = product;
        m_major = major;
        m_minor = minor;
        m_checkVersion = checkVersion;
      }

      public LicenseProduct Product
      {
        get
        {
          return m_product;
        }
      }

      public int Major
      {
        get
        {
          return m_major;
        }
      }

      public int Minor
      {
        get
        {
          return m_minor;
        }
      }

      internal bool Accepts( int major, int minor )
      {
        return !m_checkVersion || ( major == m_major && minor >= m_minor );
      }

      private LicenseProduct m_product;
      private int m_major;
      private int m_minor;
      private bool m_checkVersion;
    }

    private void ReadKey( string licenseKey )
    {
      if( licenseKey == null )
        throw new LicenseKeyException( LicenseErrorCode.InvalidKeyLength );

      string key = licenseKey.Trim().Replace( "-", string.Empty ).ToUpperInvariant();

      if( key.Length != KeyLength )
        throw new LicenseKeyException( LicenseErrorCode.InvalidKeyLength );

      byte[] data = new byte[ DataLength ];
      int bitCount = 0;

      foreach( char c in key )
      {
        int digit = Alphabet.IndexOf( c );

        if( digit == -1 )
          throw new LicenseKeyException( LicenseErrorCode.UnsupportedKey );

        for( int bit = 4; bit >= 0; bit-- )
        {
          if( ( ( digit >> bit ) & 1 ) != 0 )
            data[ bitCount / 8 ] |= ( byte )( 0x80 >> ( bitCount % 8 ) );

          bitCount++;
        }
      }

      uint crc = ChecksumStream.CalculateCrc32( data, 0, ChecksumOffset, 0 );
      ushort checksum = ( ushort )( ( data[ ChecksumOffset ] << 8 ) | data[ ChecksumOffset + 1 ] );

      if( checksum != ( ushort )( crc & 0xFFFF ) || data[ DataLength - 1 ] != 0 )
        throw new LicenseKeyException( LicenseErrorCode.ChecksumFailed );

      LicenseProduct product = ( LicenseProduct )data[ 0 ];

      if( !Enum.IsDefined( typeof( LicenseProduct ), product ) )
        throw new LicenseKeyException( LicenseErrorCode.InvalidProductCode );

      LicenseOrigin origin = ( LicenseOrigin )data[ 1 ];

      if( origin < LicenseOrigin.FirstOrigin || origin > LicenseOrigin.LastOrigin )
        throw new LicenseKeyException( LicenseErrorCode.InvalidOriginCode );

      int major = data[ 2 ] >> 4;
      int minor = data[ 2 ] & 0x0F;

      if( major == 0 )
        throw new LicenseKeyException( LicenseErrorCode.InvalidVersion );

      bool productFound = false;

      foreach( ProductVersion version in this.AllowedVersions )
      {
        if( version.Product != product )
          continue;

        productFound = true;

        if( version.Accepts( major, minor ) )
        {
          m_product = product;
          m_versionMajor = major;
          m_versionMinor = minor;
          m_origin = origin;
          return;
        }
      }

      throw new LicenseKeyException( productFound ? LicenseErrorCode.VersionMismatch : LicenseErrorCode.ProductMismatch );
    }

    private const string Alphabet = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
    private const int KeyLength = 25;
    private const int DataLength = 16;
    private const int ChecksumOffset = 13;

    private LicenseProduct m_product = 0;
    private int m_versionMajor = 0;
    private int m_versionMinor = 0;
    private LicenseOrigin m_origin = LicenseOrigin.InvalidOrigin;
  }

  /// <summary>
  /// The licence base the Xceed.FileSystem licence derives from.
  /// </summary>
  internal abstract class License : XceedLicense
  {
    protected License( string licenseKey )
      : base( licenseKey )
    {
    }
  }

  /// <summary>
  /// The licence base the FenraTor licence derives from.
  /// </summary>
  internal abstract class AbstractLicense : XceedLicense
  {
    protected AbstractLicense( string licenseKey )
      : base( licenseKey )
    {
    }
  }
}
