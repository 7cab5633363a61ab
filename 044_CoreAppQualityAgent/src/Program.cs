/*
 * Starts the quality agent. It registers a proxy-credentials prompt and sets up product and
 * application info, then exits quietly if that setup fails or another instance is already running.
 * Otherwise it starts MainTask through the MVCSharp task manager and runs the message loop on the
 * first form that task opened.
 */
using System;
using System.Windows.Forms;
using MVCSharp.Core.Configuration;
using MVCSharp.Core.Tasks;
using MVCSharp.Winforms;
using Core.Data;
using Core.App.QualityAgent.ApplicationLogic;
using Core.Sys;
using Core.MP.Presenter.UI;
using Core.MP.Model.UI;
using Core.UI.WPF;
using Core.MP.Model;


namespace Core.App.QualityAgent
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// This is registered before anything else runs, so any later HTTP call that meets a
			// proxy challenge can prompt the user.
			HttpUtils.AuthenticateProxy += new ProxyServerCredentialsHandler(HttpUtils_AuthenticateProxy);

			BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(IniFile.GetBaseRegFilename()));
			string errorMessage;
			if (!ApplicationData.SetApplicationInfo(ApplicationEnum.QualityAgent, ApplicationData.ComputerName, out errorMessage))
			{
				return;
			}

			if (!SingleInstance.IsFirstInstance())
			{
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			MVCConfiguration mvcConfiguration = WinformsViewsManager.GetDefaultConfig();
			TasksManager tasksManager = new TasksManager(mvcConfiguration);
			tasksManager.StartTask(typeof(MainTask));
			// StartTask must have opened at least one form by this point; when that form closes,
			// the message loop ends.
			Application.Run(Application.OpenForms[0]);
		}

		private static void HttpUtils_AuthenticateProxy(ProxyServerEventArgs args)
		{
			ProxyAuthenticationModel proxyAuthenticationModel = new ProxyAuthenticationModel();
			ProxyAuthenticationPresenter proxyAuthenticationPresenter = new ProxyAuthenticationPresenter(proxyAuthenticationModel);
			ProxyAuthenticationView proxyAuthenticationView = new ProxyAuthenticationView();
			proxyAuthenticationView.Initialize(proxyAuthenticationPresenter);
			proxyAuthenticationView.ShowDialog();

			// Any result other than OK cancels the proxy request instead of supplying credentials.
			if (proxyAuthenticationModel.DialogResult == Result.OK)
			{
				args.UserName = proxyAuthenticationModel.Username;
				args.Password = proxyAuthenticationModel.Password;
			}
			else
			{
				args.Cancel = true;
			}
		}
	}
}
