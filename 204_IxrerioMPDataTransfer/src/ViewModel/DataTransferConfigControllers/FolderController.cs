/*
 * Configures a transfer whose destination is a folder: the constructor stores the address, path,
 * action and an optional yes/no prompt callback, Title picks a resource string by action, and
 * Validate hands the path to the asynchronous path check in XfrData.
 */
using System;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
	public class FolderController : DataTransferConfigurationController
	{
		private readonly Action<string, Action<bool>> _askYesNoQuestion;

		public FolderController(string address, string path, Action<string, Action<bool>> askYesNoQuestion = null, XfrAction action = XfrAction.Retrieve)
			: base(XfrDestinationType.Folder, action)
		{
			Address = address;
			_askYesNoQuestion = askYesNoQuestion;
			Path = path;
			Action = action;
		}

		public XfrAction Action { get; private set; }
		public string Address { get; private set; }
		public string Path { get; set; }

		public override string Title
		{
			get
			{
				switch (Action)
				{
					case XfrAction.Send:
						return RS.XFR_SEND_DATA;
					case XfrAction.Retrieve:
						return RS.XFR_RETRIEVE_DATA;
					case XfrAction.Delete:
						return RS.XFR_DELETE_DATA;
				}

				return string.Empty;
			}
		}

		public override string GetTarget()
		{
			return Path;
		}

		public override void Validate(Action<bool, string, System.Collections.Generic.Dictionary<int, string>> onComplete)
		{
			// A null Path is passed as empty text, the flag is true only for Send, and the prompt
			// callback may be null.
			XfrData.ValidatePathAsync(Path ?? string.Empty, Action == XfrAction.Send, _askYesNoQuestion, onComplete);
		}
	}
}
