/*
 * Sets up a smart list of note templates that allows multiple selection and keeps the state and a
 * path. The one-argument constructor passes an empty path.
 */
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Sys.Windows.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public class XfrNoteTemplateSLModel : SmartListModel
	{
		[NotNull]
		internal IXm8State Xm8State { get; set; }

		public XfrNoteTemplateSLModel([NotNull] IXm8State xm8State) : this(xm8State, string.Empty) { }

		[NotNull]
		internal string Path { get; set; }

		public XfrNoteTemplateSLModel([NotNull] IXm8State xm8State, [NotNull] string path)
			: base(SmartListIDEnum.XM8XfrNoteTemplateID)
		{
			Xm8State = xm8State;
			Path = path;

			Setup();
		}

		private void Setup()
		{
			// Flags is then assigned outright rather than combined, so any flags the base set are
			// replaced by SL_OK_MULTIPLE.
			RemoveButtons(new[] { OkButton, EditButton, CancelButton });
			RemoveOptions(new List<Core.Sys.ContextMenuController>{CopyMni, CutMni, PasteMni, DuplicateMni});
			// DontAutoClose, DontAskToDelete, DontInstallSearch, CustomLists: no such flags in 196, nothing reads them.
			Flags = SLFlags.SL_OK_MULTIPLE;
		}
	}
}
