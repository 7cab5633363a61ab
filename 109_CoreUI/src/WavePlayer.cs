/*
 * Static wrappers over WinMM.PlaySound that play wave files and stop playback.
 */
using System;
using System.Windows.Forms;
using Core.Win32;
using Core.Busi;

namespace Core.UI
{
    public class WavePlayer
    {

        public static void PlayFileAsync(string wfname)
        {
            // Sets the process-wide current directory to the application folder so relative file
            // names resolve there; the change stays after the call.
            Environment.CurrentDirectory = Application.StartupPath;
            // SND_FILENAME | SND_NOWAIT | SND_ASYNC
            WinMM.PlaySound(wfname, IntPtr.Zero, 0x00022001);
        }

        public static void Play(string wfname, int soundFlags)
        {
            Environment.CurrentDirectory = Application.StartupPath;
            WinMM.PlaySound(wfname, IntPtr.Zero, soundFlags);
        }


        public static void StopAll()
        {
            WinMM.PlaySound(null, IntPtr.Zero, WinMM.SND_PURGE);
        }
    }
}
