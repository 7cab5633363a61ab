// Stand-in for the TWAIN scanner library's TwainScan and the identity, message and code types 149's image pad
// (LinImagePadView) gives it: a plain device stand-in, as no TWAIN data source is on this machine. The scanner reports
// no device, selecting a source ends as cancelled, and acquiring brings no images; the window messages it is passed
// are not for it. Values are TWAIN's.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Twain
{
    /// <summary>TWAIN's return codes.</summary>
    public enum ReturnCode
    {
        Success = 0,
        Failure = 1,
        CheckStatus = 2,
        Cancel = 3,
    }

    /// <summary>TWAIN's language codes.</summary>
    public enum TWLG : short
    {
        USA = 13,
    }

    /// <summary>TWAIN's country codes.</summary>
    public enum TWCY : short
    {
        USA = 1,
    }

    /// <summary>TWAIN's data groups.</summary>
    [Flags]
    public enum TWDG
    {
        Control = 1,
        Image = 2,
    }

    /// <summary>The version part of an application's identity.</summary>
    public class TwVersion
    {
        public short MajorNum { get; set; }
        public short MinorNum { get; set; }
        public short Language { get; set; }
        public short Country { get; set; }
        public string Info { get; set; }
    }

    /// <summary>The identity an application gives the TWAIN source manager.</summary>
    public class Identity
    {
        public TwVersion Version { get; } = new TwVersion();
        public short ProtocolMajor { get; set; }
        public short ProtocolMinor { get; set; }
        public int SupportedGroups { get; set; }
        public string Manufacturer { get; set; }
        public string ProductFamily { get; set; }
        public string ProductName { get; set; }
    }

    /// <summary>A window message handed on to the source.</summary>
    public struct WinMsg
    {
        public WinMsg(IntPtr lParam, IntPtr wParam, int message, IntPtr hwnd)
        {
            LParam = lParam;
            WParam = wParam;
            Message = message;
            Hwnd = hwnd;
        }

        public IntPtr LParam { get; }
        public IntPtr WParam { get; }
        public int Message { get; }
        public IntPtr Hwnd { get; }
    }

    /// <summary>A scanner session for a window: no TWAIN source is on this machine.</summary>
    public class TwainScan
    {
        public delegate void ImageReadyEventHandler();

        public TwainScan(IntPtr parentHandle, Identity identity)
        {
        }

        /// <summary>Raised when acquired images are ready (never: no device).</summary>
        public event ImageReadyEventHandler ImageReady;

        /// <summary>The images acquired last.</summary>
        public List<Image> Images { get; } = new List<Image>();

        /// <summary>Whether a scanner is there to acquire from.</summary>
        public bool AvailableDevice { get { return false; } }

        /// <summary>Lets the user pick a source: with none here, the choice ends as cancelled.</summary>
        public ReturnCode Select() { return ReturnCode.Cancel; }

        /// <summary>Starts acquiring from the selected source: none, so no images come.</summary>
        public void Acquire() { }

        /// <summary>Hands a window message to the source; none is open.</summary>
        public bool PassMessage(ref WinMsg message) { return false; }
    }
}
