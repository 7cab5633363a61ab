using System;
using Core.Sys;

namespace Core.Data
{
	public class InstalledVersionInfo
	{	// this class encapsulates the definition and behavior for creating, storing and retrieving an installed version record in an install provider store
		private readonly string _version;
		private readonly bool _isHistorical;
		private readonly string _baseRegistryKey;
		private const string HISTORICAL_SUFFIX = "h";

		public InstalledVersionInfo( string version, bool isHistorical, string baseRegistryKey )
		{
			_version = version;
			_isHistorical = isHistorical;
			_baseRegistryKey = baseRegistryKey;
		}

		// public, simplified API to hide the underlying structure and make it easier to use in the 4mula
		public string Version
		{
			get { return _version; }
		}
		public bool IsHistorical
		{
			get { return _isHistorical; }
		}
		public string BaseRegistryKey
		{
			get { return _baseRegistryKey; }
		}

		// property that reads or constructs a valid registry key based on this versions definition
		public string Key
		{
			get { return ComposeKey( _version, _isHistorical ); }
		}

		// simplified "major" and "minor" property accessors
		public string Major
		{
			get
			{
				string major;
				string minor;
				bool isHistorical;
                return VersionData.SplitVersionStoredValue(_version, out major, out minor, out isHistorical) ? major : null;
			}
		}

		public string Minor
		{
			get
			{
				string major;
				string minor;
				bool isHistorical;
                return VersionData.SplitVersionStoredValue(_version, out major, out minor, out isHistorical) ? minor : null;
			}
		}

		public static string ComposeKey( string version, bool isHistorical )
		{	// compose a registry-friendly object key/name from the incoming params
			var sKey = version;
			if ( isHistorical )
			{
				sKey += HISTORICAL_SUFFIX;
			}
		    return sKey;
		}

		public static void SplitKey( string key, out string version, out bool isHistorical)
		{	// parse an incoming long/downloaded version name into the basic version type and a boolean indicating if or not its a historical version
			// Any key ending in "h" counts as historical. For example "12.3h" gives version "12.3"
			// and historical true, while a version that itself ends in "h" cannot round-trip
			// through ComposeKey. A null key throws.
			isHistorical = IsHistoricalVersion(key);
			version = isHistorical ? key.Substring(0, key.Length - HISTORICAL_SUFFIX.Length) : key;
		}

		public static bool IsHistoricalVersion( string key )
		{	// determine from the incoming version name if this is a historical version or not, the rest of the function is designed to be reusable so this just abstracts away the hardcoded constant
			return key.EndsWith(HISTORICAL_SUFFIX);
		}


		// version name value key - designed to identif the original storage/download location of a valid version for this product/version
		private static int GetValueCrc( string key, string value )
		{	// reuses the CRC logic over the value followed by the key
			// The CRC is reduced modulo 0x7fffffff so the result fits a non-negative int before it
			// is written as text.
			return (int)(CRCClass.GetCRC( value + key, 0 ) % 0x7fffffff );
		}
		public static string ComposeValue( string key, string baseRegistryKey )
		{
			// Produces "base|crc", for example "Soft\X|12345". The CRC covers base plus key, so
			// the value checks only under the key it was composed for.
			return baseRegistryKey + "|" + GetValueCrc( key, baseRegistryKey );
		}
		public static void SplitValue( string key, string value, out string baseRegistryKey, out bool isValid )
		{
			baseRegistryKey = null;
			isValid = false;

			// A base key containing '|' splits into more than two parts and is reported as
			// invalid. A non-numeric CRC part throws from Convert.ToInt32 rather than giving
			// isValid false.
			var values = value.Split( new[] { '|' } );
			if ( values.Length == 2 )
			{
				var crcInt = Convert.ToInt32( values[1] );
				isValid = crcInt == GetValueCrc( key, values[0] );
				if ( isValid )
				{
					baseRegistryKey = values[0];
				}
			}
		}

	}
}
