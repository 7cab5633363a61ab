/*
 * Sends a code string to the workspace through the model, wrapped as the only element of a new
 * list under one fixed message ID.
 */
using System.Collections.Generic;
using Sketch.Interface;


namespace Sketch.MP.Presenter
{
	public class ValbenixItemsProfileVerificationPresenter : Core.Sys.PresenterDialog<Model.ValbenixItemsProfileVerificationModel>
	{
		public ValbenixItemsProfileVerificationPresenter(Model.ValbenixItemsProfileVerificationModel model) : base(model) { }

		public override void Initialized() { }

		public void SendCodeToWorkspace(string code) { _model.SendSketchMessage(MESSAGE_ID.Msg_PAGECMD_THEMECMD_LOADSTRCS_AS_SHORTCUTS, new List<object> { code }); }
	}
}
