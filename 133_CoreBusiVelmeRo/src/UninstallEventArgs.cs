/*
 * Event payload for an uninstall with a key and an InstallDataPlus; the constructor does not set
 * Codes, so it starts as null.
 */
using System;

namespace Core.Busi.VelmeRo
{
  public class UninstallEventArgs: EventArgs
  {
    public UninstallEventArgs(string key, InstallDataPlus installDataPlus)
    {
      Key = key;
      InstallDataPlus = installDataPlus;
    }

    public string Codes { get; set; }
    public string Key { get; set; }
    public InstallDataPlus InstallDataPlus { get; set; } 
  }
}
