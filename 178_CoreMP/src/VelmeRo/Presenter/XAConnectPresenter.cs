/*
 * Runs a connection dialog that shows its progress as a status line and a grid of items. Connect
 * takes one of two client calls, chosen by InstallNewProfiles, and both report back through
 * UpdateConnectionStatus. Each report sets the status text and merges item messages into the grid
 * by Id. The final report stores the error log, clears the busy flag and runs the caller's
 * completion action. The client's SendWarning handler is attached in the constructor and detached
 * in CloseWindow.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using System.Windows.Input;

namespace Core.MP.VelmeRo.Presenter
{
	public class XAConnectPresenter : PresenterDialog<XAConnectModel>
	{

		/// <summary>
		///  Show ErrorLog
		/// </summary>
		public Action<string, string, string> EventShowLog;

		public XAConnectPresenter([NotNull] XAConnectModel model) : base(model)
		{
			// Assigned through the property setter, so the model's list is replaced with a fresh
			// empty collection and a change is raised.
			GridItems = new ObservableCollection<XnPlItem>();
			ViewLogCommand = new RelayCommand(OpenLogAction);
			DoneCommand = new RelayCommand(DoneBtnAction); 
			
			if (_model.XactNetClient != null)
			{
				_model.XactNetClient.SendWarning += SendWarning;
			}
		}

		[CanBeNull]
		public ICommand ViewLogCommand { get; private set; }


		[CanBeNull]
		public ICommand DoneCommand { get; private set; }

		[NotNull]
		public String DownloadStatus
		{
			get { return _model.DownloadStatus; }
			set { _model.DownloadStatus = value;
				OnChange("DownloadStatus");
			}
		}

		[NotNull]
		public ObservableCollection<XnPlItem> GridItems
		{
			get { return _model.GridItems; }
			set
			{
				_model.GridItems = value;
				OnChange("GridItems");
			}
		}

		[NotNull]
		public bool StatusOnly
		{
			// Reports the same model flag that Connect uses to choose profile installation over a
			// normal connection.
			get { return _model.InstallNewProfiles; }
		}

		public bool IsBusy
		{
			get { return _model.IsBusy; }
			set
			{
				_model.IsBusy = value;
				OnChange("IsBusy");
				// ErrorLogEnabled is computed from IsBusy, so its binding has to be told to
				// re-read whenever IsBusy changes.
				OnChange("ErrorLogEnabled");
			}
		}

		public void DoneBtnAction()
		{
			CloseWindow();
		}
	
		public void OpenLogAction()
		{
			EventShowLog(ErrorLog, RS.ERROR_LOG, RS.OK);
		}

		public void SetErrorLog([NotNull] String log)
		{
			_model.ErrorLog = log;
		}
		
		public void UpdateGrid([CanBeNull] IEnumerable<XnItemMessage> messages)
		{
			if (messages == null)
			{
				return;
			}
			foreach (var message in messages)
			{
				if (!UpdateGridItem(message))
				{
					GridItems.Add(new XnPlItem
					              	{
					              		Id = message.Id,
					              		Name = message.Name,
					              		Size = message.Size,
					              		Status = message.Status,
					              		Type = message.Type
					              	});
				}
			}
		}

		private bool UpdateGridItem([NotNull] XnItemMessage message)
		{
			if (!String.IsNullOrEmpty(message.Id))
			{
				// A message with a null or empty Id never matches a row, so each such message is
				// added as a new row by UpdateGrid.
				var item = GridItems.FirstOrDefault(rec => rec.Id == message.Id);
				if (item != null)
				{
					item.Name = message.Name;
					item.Size = message.Size;
					item.Status = message.Status;
					item.Type = message.Type;
					return true;
				}
			}
			return false;
		}

		public void Connect(string culture, [CanBeNull] Action onComplete)
		{
			IsBusy = true;
			// Profile installation has no item messages, so its callback passes null and the grid
			// stays as it is.
			if (_model.InstallNewProfiles)
			{
				_model.XactNetClient.InstallNewProfiles(_model.SerializedSelectionList,
				                                        (status, errorLog, complete) =>
				                                        UpdateConnectionStatus(status, errorLog, null, complete, onComplete));
			}
			else
			{
				_model.XactNetClient.ConnectToXN(_model.IncludeInventory, _model.RequestForUsers, culture,
				                                 (status, errorLog, messages, complete) =>
				                                 UpdateConnectionStatus(status, errorLog, messages, complete, onComplete));
			}
		}

	
		/// <summary>
		/// Called for each progress report and once more with complete set to true, when the
		/// operation has finished.
		/// </summary>
		public void UpdateConnectionStatus([NotNull]String status, [NotNull] String errorLog, [CanBeNull] IEnumerable<XnItemMessage> messages, bool complete, [CanBeNull] Action onComplete)
		{
			DownloadStatus = status;
			UpdateGrid(messages);
			if (complete)
			{
				// The log is stored before IsBusy is cleared, because the ErrorLogEnabled change
				// raised by IsBusy must already see the new log.
				SetErrorLog(errorLog);
				IsBusy = false;
				SysAction.RunAction(onComplete);
			}
		}

		public override void Initialized()
		{
			DownloadStatus = RS.XACTNET_CONNECTING;
		}

		public override void CloseWindow()
		{
			if (_model != null && _model.XactNetClient != null)
			{
				_model.XactNetClient.SendWarning -= SendWarning;
			}
			base.CloseWindow();
		}
		[NotNull]
		public string ErrorLog
		{
			get { return _model.ErrorLog; }
			set
			{
				_model.ErrorLog = value;
				OnChange("ErrorLogEnabled");
			}
		}
		public bool ErrorLogEnabled
		{
			get
			{
				// The log button is enabled only when there is text to show and no connection is
				// running.
				return !String.IsNullOrEmpty(_model.ErrorLog) && !IsBusy;
			}
		}

	}
}
