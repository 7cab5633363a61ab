namespace xiwrapper
{
  using System;
  using System.Runtime.InteropServices;

  internal static class User32
  {
    /// <summary>
    /// Field order and sizes must match the native struct; cbSize must hold its size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FLASHWINFO
    {
      public UInt32 cbSize;
      public IntPtr hwnd;
      public Int32 dwFlags;
      public UInt32 uCount;
      public Int32 dwTimeout;
    }

    [Flags()]
    public enum FlashWindowFlags : int
    {
      FLASHW_STOP  = 0x0,   // Stop flashing. The system restores the window to its original stae.
      FLASHW_CAPTION = 0x1, // Flash the window caption.
      FLASHW_TRAY = 0x2, // Flash the taskbar button.
      FLASHW_ALL = 0x3, // Flash both the window caption and taskbar button.
      /// <summary>
      /// Combine with a location flag, for example 0x4 | 0x3 is 0x7.
      /// </summary>
      FLASHW_TIMER = 0x4, // Flash continuously, until the FLASHW_STOP flag is set.
      FLASHW_TIMERNOFG = 0xC  // Flash continuously until the window comes to the foreground.
    }

    /// <summary>
    /// Returns nonzero if the window was active before the call.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int FlashWindowEx(ref FLASHWINFO pwfi);

  }
}
