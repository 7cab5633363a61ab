// Written for the build from its callers (109 Core.UI: WavePlayer plays and stops wave files): the winmm call
// and flag they use, declared as the Windows API defines them.
using System;
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public static class WinMM
	{
		public const int SND_PURGE = 0x0040;

		[DllImport("winmm.dll", CharSet = CharSet.Unicode, EntryPoint = "PlaySoundW")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool PlaySound(string pszSound, IntPtr hmod, int fdwSound);
	}
}
