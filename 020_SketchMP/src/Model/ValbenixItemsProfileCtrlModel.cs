/*
 * Holds read-only values for a dialog (a script version number, the longest question and the
 * longest answer) and passes its messages on to the workspace given at construction.
 */
using Sketch.Interface;
using System.Collections.Generic;


namespace Sketch.MP.Model
{
	public class ValbenixItemsProfileCtrlModel : Core.Sys.IModel
	{
		public ValbenixItemsProfileCtrlModel(ISketchWorkspace wrksp, int scriptVersion, string longQuestion, string longAnswer)
		{
			_sketchWorkspace = wrksp;
			_scriptVersion   = scriptVersion;
			LongestQuestion  = longQuestion;
			LongestAnswer    = longAnswer;
		}

		public string ScriptVersionStr { get { return Sketch.Data.Res.RS.VALBENIX_ITEMS_SCRIPT_VERSION_STR(_scriptVersion); } }
		public string LongestQuestion { get; }
		public string LongestAnswer { get; }

		/// <summary>
		/// The ?. operator means a null workspace drops the message without error.
		/// </summary>
		public void SendSketchMessage(MESSAGE_ID msg, List<object> data) { _sketchWorkspace?.SendSketchMessage(msg, data); }

		private ISketchWorkspace _sketchWorkspace;
		private int _scriptVersion;
	}
}
