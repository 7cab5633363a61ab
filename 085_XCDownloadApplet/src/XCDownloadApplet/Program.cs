/*
 * Entry point of the applet. It applies the product override from the base install settings and
 * hooks both unhandled-exception events. It then initializes an AppletModel named
 * "XCDownloadApplet" from the command line. Only if that succeeds does it restore the language and
 * run Form_Config bound to the model. Afterwards it disposes the model and unhooks the handlers.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;

namespace XCDownloadApplet {
  internal static class Program {
    private static AppletModel _appletModel;

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main([NotNull] string[] args) {
      BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(IniFile.GetBaseRegFilename()));
      Application.ThreadException += Application_ThreadException;
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

      _appletModel = new AppletModel();
      // GetFileNameWithoutExtension turns the literal into "XCDownloadApplet".
      if (_appletModel.Initialize(Path.GetFileNameWithoutExtension("XCDownloadApplet.exe"), args)) {
        Language.RestoreLanguage();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        var v = new Form_Config();
        v.Initialize(_appletModel);

        Application.Run(v);
      }

      // The exception handler may already have disposed the model and set it to null.
      if (null != _appletModel) {
        _appletModel.Dispose();
        _appletModel = null;
      }

      Application.ThreadException -= Application_ThreadException;
      AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
    }

    /// <summary>
    /// Disposes the model and calls Application.Exit. This ends Application.Run, so Main resumes
    /// and unhooks the handlers.
    /// </summary>
    private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
      if (null != _appletModel) {
        _appletModel.Dispose();
        _appletModel = null;
      }

      Application.Exit();
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
      // Passes nulls because the thread handler ignores its arguments.
      Application_ThreadException(null, null);
    }
  }
}
