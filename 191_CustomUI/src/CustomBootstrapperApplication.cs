/*
 * Drives the bootstrapper's custom interface from start to finish. Run opens a logging session and
 * stops early when the installer-or-patcher check reports true. It then copies one command-line
 * switch into an engine variable and builds the model, the view model and, unless the display mode
 * is quiet, a window. After calling Engine.Detect it blocks in Dispatcher.Run on this thread until
 * something calls InvokeShutdown on the static Dispatcher, then hands the model's FinalResult to
 * Engine.Quit. The finally block releases the lock and ends the logging session however the try is
 * left.
 */
namespace CustomUI
{
    using System;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System.Windows;
    using System.Windows.Threading;
    using Gibraltar.Agent;
    using System.Reflection;
    using Ixrerio.Interface.ITables;
    using Core.UI;
    using Core.Sys.Windows;
    using CustomUI.Res;
    using XiWrapperShared;
    using System.Diagnostics;
    

    public class CustomBootstrapperApplication : BootstrapperApplication
    {
        /// <summary>
        /// Serves both as the engine string variable name and as the text looked for,
        /// case-insensitively, inside each command-line argument.
        /// </summary>
        private const string Ignore28AndLock="Ignore28AndLock";
    
        /// <summary>
        /// Set from the bootstrapper thread in Run; the view calls InvokeShutdown on it to end the
        /// message loop that Run blocks in.
        /// </summary>
        public static Dispatcher Dispatcher
        {
            get;
            set;
        }


        protected override void Run()
        {
            Log.Initializing += Log_Initializing;
            Log.StartSession();

            // Passive, None and Embedded all count as quiet, so no window is built and the checks
            // below skip their message boxes; only other display modes get the UI.
            var quietMode = Command.Display == Display.Passive ||
                            Command.Display == Display.None ||
                            Command.Display == Display.Embedded;

            string message;
            //don't let an install open if ixrerio is already open.
            if (!XiWrapperUtils.BlockJalterelUntilDone(out message) && !quietMode)
            {
                MessageBoxNew.Show(MessageType.Info, message);
            }

            // Taken before any window exists, because the view and the loop started by
            // Dispatcher.Run below both use this thread's dispatcher.
            Dispatcher = Dispatcher.CurrentDispatcher;

            //we cant close if ixrerio opens while we are in install mode, so remember this.
            var xm8IsOpen = XiWrapperUtils.IsJalterelRunning();

            //cannot lock, cannot modify.
            //close ixrerio or wait for it to unlock before continuing.
            if (XiWrapperUtils.IsInstallerOrPatcherRunning(quietMode))
            {
                // Exits the whole process with code 0 before the try block, so the finally cleanup
                // does not run on this path and the session is ended here by hand.
                Log.EndSession();
                Environment.Exit(0);
            }

            foreach (var commandLineArg in Command.GetCommandLineArgs())
            {
                // Matches as a substring after upper-casing both sides, so an argument such as
                // -ignore28andlock=true also sets the variable to "1"; only the first match
                // matters, hence the break.
                if (commandLineArg.ToUpper().Contains(Ignore28AndLock.ToUpper()))
                {
                    Engine.StringVariables[Ignore28AndLock]="1";
                    break;
                }
            }
        
            Engine.Log(LogLevel.Standard, $"Command.Display: {Command.Display} Command.Action: {Command.Action}");

            // WPF resolves XAML and pack resources against ResourceAssembly, which otherwise
            // defaults to the process's entry assembly; pointing it at the assembly holding
            // InstallView lets the view's resources load.
            if (Application.ResourceAssembly == null)
            {
                Application.ResourceAssembly = typeof(InstallView).Assembly;
            }

            try
            {
                var model = new BootstrapperApplicationModel(this);
                var viewModel = new InstallViewModel(model, Dispatcher, Command.Action);

                // A failed data load ends the bundle with -1 before any window is built or
                // detection starts.
                if (!viewModel.LoadData())
                {
                    Engine.Quit(-1);
                    return;
                }

                InstallView view = null;

                if (!quietMode) 
                {
                    view = new InstallView();
                    view.Initialize(viewModel);
                    model.SetWindowHandle(view);
                }
                else
                {
                    viewModel.Silent = true;
                }
  
                Engine.Detect();
                view?.Show();
          
                // xm8IsOpen was sampled before the installer check; with a visible UI the message
                // is picked by whether the action is Uninstall and is shown with shutDown set to
                // true.
                if (xm8IsOpen && !quietMode)
                {
                    var errorMessage = Command.Action == LaunchAction.Uninstall ? RC.GetStr("CLOSE_JALTEREL_TO_UNINSTALL") : RC.GetStr("CLOSE_JALTEREL_TO_INSTALL");
                    viewModel.OnShowErrorMessage(errorMessage, null, ErrorMessageBoxButtons.OK, true);
                }
                else if (xm8IsOpen && quietMode)
                {
                    Log.EndSession();
                    Engine.Quit(-3);
                }

                // After a reboot resume, planning starts at once with the original action instead
                // of waiting for input, and the forced-restart package name, when the engine has
                // one, is passed to the view model first.
                if (Command.Resume == ResumeType.Reboot)
                {
                    if (Engine.StringVariables.Contains("WixBundleForcedRestartPackage"))
                    {
                        viewModel.AfterForcedRestartPackage = Engine.StringVariables["WixBundleForcedRestartPackage"];
                    }
                    Engine.Log(LogLevel.Standard, "Resuming installation after rebooting");
                    Engine.Plan(Command.Action);
                    if (!quietMode)
                    {
                        viewModel.InstallingGridVisibility = true;
                    }
                }

                // Blocks until InvokeShutdown is called on Dispatcher, for example from the view's
                // Closed handler; only then is FinalResult reported to the engine.
                Dispatcher.Run();
                Engine.Quit(model.FinalResult);

            }
            catch (Exception ex)
            {
                // Any exception from model setup through the message loop is logged, shown with
                // its stack trace even in quiet mode, and turned into exit code -1.
                Log.RecordException(ex, "Exception", true);
                MessageBoxNew.Show(MessageType.Info, ex.Message + "\n\r\n\r" + ex.StackTrace);
                Engine.Quit(-1);
            }
            finally
            {
                XiWrapperUtils.EndLock();
                Log.EndSession();
                Log.Initializing -= Log_Initializing;
            }
        }

        /// <summary>
        /// Handler for the logging agent's Initializing event, subscribed before StartSession and
        /// removed in Run's finally block; it takes the reported version from the executing
        /// assembly and turns on automatic session upload over SSL.
        /// </summary>
        private static void Log_Initializing(object sender, LogInitializingEventArgs e)
        {
            //Don't show an error box that we crashed.
            e.Configuration.Listener.ReportErrorsToUser = false;
            //override the product and application values...
            e.Configuration.Publisher.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version;
            e.Configuration.Publisher.ProductName = "Jalterel Desktop";
            e.Configuration.Publisher.ApplicationName = "Install/Uninstall";
            e.Configuration.Server.Server = "sessions.example";
            e.Configuration.Server.UseSsl = true;
            e.Configuration.Server.UseGibraltarService = false;
            e.Configuration.Server.AutoSendSessions = true;
            e.Configuration.Server.SendAllApplications = true;
        }
    }
}
