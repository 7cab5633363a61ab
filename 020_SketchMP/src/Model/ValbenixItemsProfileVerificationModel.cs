/*
 * Keeps the workspace and forwards each message to it; with no null check here, a null workspace
 * throws on send.
 */
using Sketch.Interface;
using System.Collections.Generic;

namespace Sketch.MP.Model
{
	public class ValbenixItemsProfileVerificationModel : Core.Sys.IModel
	{
		public ValbenixItemsProfileVerificationModel(ISketchWorkspace wrksp)
		{
			_wrksp = wrksp;
		}

		public void SendSketchMessage(MESSAGE_ID msg, List<object> data) { _wrksp.SendSketchMessage(msg, data); }

		private ISketchWorkspace _wrksp;
	}
}
