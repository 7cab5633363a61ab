/*
 * Event payload for an install, carrying whether zero licenses are allowed and the InstallDataPlus
 * to use; handlers can change both.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class InstallEventArgs : EventArgs
    {
        public InstallEventArgs(bool allowZeroLicenses, InstallDataPlus installDataPlus)
        {
            AllowZeroLicenses = allowZeroLicenses;
            InstallDataPlus = installDataPlus;
        }

        public bool AllowZeroLicenses { get; set; }
        public InstallDataPlus InstallDataPlus { get; set; }
    }
}
