/*
 * Lets install tools find this installer, which registers XCDownload as an automatic LocalSystem
 * service.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace Ixrerio.App.XCDownload
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
