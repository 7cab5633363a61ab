/*
 * A modal WPF dialog that forwards its send buttons to its presenter and lets that presenter call
 * back into the window to show warnings or open the connection client. The presenter receives both
 * callbacks during initialization. The window then closes with a DialogResult set either by Cancel
 * or by the outcome of the client dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Core.UI;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.Model;
using Core.MP.Model;
using sS = Core.Busi.SmartObjects;  // SmartObjects
using cS = Core.Busi.XactNet;       // Connectivity
using uI = Core.UI.Extended;
using Core.Busi.XactNet;
using Core.Busi.VelmeRo;
using Ixrerio.MP.Proj.Presenter.DataTransfer;
using T = Ixrerio.Interface.ITables;
using Core.MP.XactNet.Presenter;
using Core.MP.VelmeRo.Presenter;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using Core.UI.WPF;


namespace Ixrerio.UI.DataTransfer
{
	/// <summary>
	/// Interaction logic for XICollaborationDialogView.xaml
	/// </summary>
	public class XICollaborationDialogViewWrapper : Core.UI.WindowBase<XICollaborationDialogPresenter, XICollaborationDialogModel>
	{
	}
	public partial class XICollaborationDialogView : XICollaborationDialogViewWrapper
	{
		public XICollaborationDialogView()
		{
			this.InitializeComponent();
			SizeToContent = SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize([NotNull] XICollaborationDialogPresenter presenter)
		{
			base.OnInitialize(presenter);
			// The callbacks are assigned before Initialized is called, so they are already in
			// place when the presenter starts its work.
			_presenter.ShowStandardClient = ShowStandardClient;
			_presenter.ShowWarning = ShowWarning;
			_presenter.Initialized();
		}

		void SendNowClick([NotNull] Object sender, [NotNull] RoutedEventArgs e)
		{
			_presenter.SendNowClick();
		}

		void SendClick([NotNull] Object sender, [NotNull] RoutedEventArgs e)
		{
			_presenter.SendClick();
		}

		void CancelClick([NotNull] Object sender, [NotNull] RoutedEventArgs e)
		{
			// A false result tells the code that opened this dialog that it was cancelled.
			this.DialogResult = false;
			Close();
		}

		void ShowWarning([NotNull] String msg)
		{
			MessageBoxOld.Info(this, msg);
		}

		/// <summary>
		/// Opens the connection client modally with the given stamps queued for sending, then
		/// closes this dialog. The result is false only when the client did not return true and its
		/// presenter reports a shutdown; every other outcome closes with true.
		/// </summary>
		void ShowStandardClient([NotNull] T.IXm8State xm8State, [NotNull] ConnectionParams connectionParams, [NotNull] ConnectionResults connectionResults, [NotNull] IEnumerable<string> sendStamp)
		{
			XfrXactNet cnXactNet = new XfrXactNet(xm8State);
			StandardClientPresenter presenterClient = cnXactNet.GetClient(connectionParams, connectionResults);
			StandardClientView clientForm = new StandardClientView();
			clientForm.Initialize(presenterClient);
			// The stamps are queued after Initialize and before ShowDialog, so they are already in
			// the send list when the client window opens.
			presenterClient.SmartObjectLists.NeedToSend.AddRange(sendStamp);
			// ShowDialog returns a nullable bool here, and a null result counts the same as false.
			if (!clientForm.ShowDialog(false).GetValueOrDefault())
				if (presenterClient.CheckForShutdown())
				{
					DialogResult = false;
					Close();
					return;
				}
			DialogResult = true;
			Close();
		}

	}
}
