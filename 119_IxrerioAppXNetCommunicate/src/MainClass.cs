/*
 * A Windows Forms utility that reads its command-line arguments, sets up application info and
 * language, connects to and initializes the database, and then shows a modal client dialog for an
 * XactNet transfer. Main calls ParseArgs and then Connect, and Connect runs Config before it
 * builds the presenter and view. Config fills _xm8State, which Connect hands to XfrXactNet.
 * ApplicationData.Exit sits in a finally block around all of this.
 */
using System;
using System.Windows.Forms;
using Core.Busi.XactNet;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.XactNet.Model;
using Core.MP.VelmeRo.Model;
using Core.MP.XactNet.Presenter;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using Ixrerio.App.FieldApp;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.DataTransfer;

namespace Ixrerio.App.XNetCommunicate
{
	public class MainClass
	{
		#region Private Data

		/// <summary>
		/// Set by ParseArgs from the optional second argument; it defaults to Normal.
		/// </summary>
		private ClientStyleEnum _style;
		private ConnectionParams _connectionParams;
		/// <summary>
		/// Comes from the optional third argument and stays null when that argument is absent.
		/// </summary>
		private string _user;

		private string _dataPath = "";

		private IXm8State _xm8State;

		#endregion

		#region Main

		private bool Config()
		{
			string reason;
			if (!ApplicationData.SetApplicationInfo(ApplicationEnum.XNetCommunicate, SystemInformation.ComputerName, out reason)) {
				MessageBoxOld.SeriousErrorNoParent(reason);
				return false;
			}

			Language.RestoreLanguage();
			_dataPath = Paths.DataPath;

			AppDatabase database = new AppDatabase();
			bool retry = true;
			// Connecting repeats for as long as the user picks Retry; `continue` re-tests the loop
			// with retry set to true. Cancel ends Config with false.
			while (retry) {
				retry = false;
				if (!database.Connect(false, null, AppDatabase.GenericDynamicProgressDelegates, out reason)) {
					if (MessageBoxOld.RetryCancelNoParent(reason) == DialogResult.Retry) {
						retry = true;
						continue;
					}
					return false;
				}
			}

			if (!database.Initialize(false, _dataPath, false, AppDatabase.GenericDynamicProgressDelegates, out reason)) {
				MessageBoxOld.SeriousErrorNoParent(reason);
				return false;
			}

			_xm8State = (IXm8State)database.Xm8State;
			_xm8State.LanguageMethods.ValidateCurrentLanguage(true);
			// The user and profile are set only when a third argument was given.
			if (!String.IsNullOrEmpty(_user)) {
				_xm8State.SetUserAndProfile(_user, null, out reason);
			}

			return true;
		}

		[STAThread]
		static void Main(string[] args)
		{
			BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(IniFile.GetBaseRegFilename()));

			try {
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
				MainClass main = new MainClass();
				string reason;
				if (!main.ParseArgs(args, out reason)) {
					MessageBoxOld.SeriousErrorNoParent(reason);
					return;
				}
				main.Connect();
			} finally {
				ApplicationData.Exit();
			}
		}

		private bool ParseArgs(string[] args, out string reason)
		{
			reason = null;

			// Expected arguments are:
			// XNetCommunicate.exe <flags> [style] [user]

			try {
				// Flags
				if (args.Length < 1) {
					reason = "Usage: XNetCommunicate.exe <flags> [style] [user]";
					return false;
				}
				// The first argument must deserialize into connection parameters; a null result is
				// reported as invalid flags.
				_connectionParams = ConnectionParams.Deserialize(args[0]);
				if (_connectionParams == null) {
					reason = "Invalid Parameter: <flags> is not a valid value";
					return false;
				}

				// Style
				// The other XactNet version's Import style; Normal is this version's plain transfer style.
				_style = ClientStyleEnum.Normal;
				int styleNumeric;
				// A non-numeric second argument leaves Normal. A numeric one, such as "1", is cast
				// straight to the enum.
				if (args.Length > 1 && int.TryParse(args[1], out styleNumeric)) {
					_style = (ClientStyleEnum)styleNumeric;
				}

				// User
				if (args.Length > 2) {
					_user = args[2];
				}
				
			} catch (Exception ex) {
				reason = ex.Message;
				return false;
			}

			return true;
		}

		#endregion

		#region Connection

		void Connect()
		{
			// Config has already shown its own message on failure, so Connect just returns.
			if (!Config()) { return; }
			XfrXactNet xfr = new XfrXactNet(_xm8State);

			ConnectionResults results = new ConnectionResults();
			results.ConnectionDelegates.NeedToShutdownFunction = NeedToShutdown;
			StandardClientPresenter presenter = xfr.GetClient(_style, _connectionParams, results);

			StandardClientView view = new StandardClientView();
			view.Initialize(presenter);
			// Blocks until the dialog closes, after which control returns through Main's finally.
			view.ShowDialog(false);
		}

		#endregion

		#region Utilities

		private static void NeedToShutdown(ShutdownInfo shutdownInfo)
		{
			// The exit is deferred until the message loop next goes idle, so the calling code can
			// return first.
			Environment.ExitCode = shutdownInfo.GetShutdownExitCode();
			System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle_Shutdown);
		}

		private static void Application_Idle_Shutdown(object sender, EventArgs e)
		{
			// Unsubscribing first makes the handler run once. A new delegate instance still
			// removes the earlier one because they share the same method.
			System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle_Shutdown);
			Environment.Exit(Environment.ExitCode);
		}

		#endregion
	}
}
