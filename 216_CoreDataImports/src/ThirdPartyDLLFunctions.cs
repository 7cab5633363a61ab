/*
 * Reads a machine identifier from a native DLL that sits next to this assembly, and calls into the
 * DLL only after its file CRC matches a fixed value. Failures come back as a localized reason
 * instead of an exception.
 */
using System.Runtime.InteropServices;
using System;
using System.IO;

using Core.Data.Res;
using Core.Sys;

namespace Core.Data.Imports
{
	public class ThirdPartyDLLFunctions
	{
        #region HardwareID

        [DllImport("HardwareID.DLL", EntryPoint="GetHardwareID", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi)]
		private static extern unsafe sbyte* GetHardwareID(bool HDD, bool NIC, bool CPU, bool BIOS);
		public static unsafe bool GetHardwareIDString(out string hardwareID, out string reason)
		{
			try
			{
				string path = Path.Combine(
                    SysFile.GetAssemblyFile(typeof(ThirdPartyDLLFunctions).Assembly).DirectoryName,
					"HardwareID.dll" );
				byte[] data = File.ReadAllBytes( path );
				uint crc = CRCClass.GetCRC( data );
				// A mismatched checksum skips the native call entirely.
				if ( crc == 2240627460 )
				{
					// Passes NIC as false and removes every hyphen.
					hardwareID = new string( GetHardwareID( true, false, true, true ) ).Replace( "-", string.Empty );
					reason = null;
					return true;
				}
				else
				{
					reason = RC.GetStr( "COULD_NOT_DETERMINE_MACHINE_ID" );
				}
			}
			catch ( Exception ex )
			{
				// Exceptions, such as a missing DLL, append their message to the same text.
				reason = string.Format( "{0} ({1})", RC.GetStr( "COULD_NOT_DETERMINE_MACHINE_ID" ), ex.Message );
			}

			hardwareID = null;
			return false;
		}
        #endregion HardwareID

    }
}
