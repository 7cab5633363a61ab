using System.ServiceProcess;
using Core.Data;
using Core.Sys;

namespace Ixrerio.App.XCDownload
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Must be done first for all Dev/Prod/App/Service program entry points
            BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(IniFile.GetBaseRegFilename()));
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new XCDownload() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
