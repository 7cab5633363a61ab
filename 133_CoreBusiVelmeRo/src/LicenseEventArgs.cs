/*
 * Event payload carrying a single directory path for a license event.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class LicenseEventArgs: EventArgs
    {
        public LicenseEventArgs(string directory)
        {
            Directory = directory;
        }

        public string Directory { get; set; }
    }
}
