/*
 * Presents the control model to its dialog: the three strings are read from the model on each
 * access, and messages go through the model, with omitted data sent as null.
 */
using Sketch.Interface;
using System.Collections.Generic;

namespace Sketch.MP.Presenter
{
	public class ValbenixItemsProfileCtrlPresenter : Core.Sys.PresenterDialog<Model.ValbenixItemsProfileCtrlModel>
	{
		public ValbenixItemsProfileCtrlPresenter(Model.ValbenixItemsProfileCtrlModel model) : base(model) { }

		public override void Initialized() { }

		public string ScriptVersionStr { get { return _model.ScriptVersionStr; } }
		public string LongestQuestion { get { return _model.LongestQuestion; } }
		public string LongestAnswer { get { return _model.LongestAnswer; } }

		public void SendSketchMessage(MESSAGE_ID msg, List<object> data = null) { _model.SendSketchMessage(msg, data); }
	}
}
