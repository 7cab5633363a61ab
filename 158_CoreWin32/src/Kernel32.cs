// Written for the build from its callers (078 Ixrerio.Busi.DataTransfer: XfrData's and SmartObjectManagerBusi's
// removable-drive checks, XfrUtils.DiskInDrive): the kernel32 calls they make, declared as the Windows API
// defines them (GetDriveTypeW, GetDiskFreeSpaceExW) with the drive types' Win32 numbers. Only the members the
// callers use.
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public static class Kernel32
	{
		/// <summary>The DRIVE_* values GetDriveType returns.</summary>
		public enum DriveType : uint
		{
			UNKNOWN = 0,
			NO_ROOT_DIR = 1,
			REMOVABLE = 2,
			FIXED = 3,
			REMOTE = 4,
			CDROM = 5,
			RAMDISK = 6
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetDriveTypeW")]
		public static extern DriveType GetDriveType(string lpRootPathName);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetDiskFreeSpaceExW", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailableToCaller,
			out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

		// Written for the build from its caller (044's ErrorReport: total and available physical memory).
		/// <summary>The MEMORYSTATUSEX structure GlobalMemoryStatusEx fills (a class, so it is passed by reference).</summary>
		[StructLayout(LayoutKind.Sequential)]
		public class MEMORYSTATUSEX
		{
			public uint Length = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
			public uint MemoryLoad;
			public ulong TotalPhys;
			public ulong AvailPhys;
			public ulong TotalPageFile;
			public ulong AvailPageFile;
			public ulong TotalVirtual;
			public ulong AvailVirtual;
			public ulong AvailExtendedVirtual;
		}

		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);

		// Written for the build from its caller (217's PrinterProperties: the printer's DEVMODE block).
		[DllImport("kernel32.dll")]
		public static extern System.IntPtr GlobalLock(System.IntPtr hMem);

		[DllImport("kernel32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GlobalUnlock(System.IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern System.IntPtr GlobalFree(System.IntPtr hMem);

		// Written for the build from its caller (089's XactNetConnect: the EXPORT location in a profile's config.ini).
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "WritePrivateProfileStringW", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
	}
}
