/*
 * Holds the section name and instructions for the add or edit narrative section dialog. The
 * one-argument constructor starts empty, for adding. The other constructor copies the item's name
 * and instructions into editable fields and keeps the item itself in NarrativeSecItem.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.MP.ClaimManager.Model {
	public class NarrativeSectionAddEditModel: IModel {
		public NarrativeSectionAddEditModel([NotNull] IXm8State state) {
			XState = state;
		}

		public NarrativeSectionAddEditModel([NotNull] IXm8State state, [CanBeNull] NarrativeSectionItem narrativeEditItem) {
			XState = state;
			NarrativeSecItem = narrativeEditItem;
			Section = narrativeEditItem.Name;
			Instructions = narrativeEditItem.Instructions;
		}

		public IXm8State XState { get; set; }

		public string Section { get; set; }
		public string Instructions { get; set; }
		public NarrativeSectionItem NarrativeSecItem { get; set; }
		public bool DialogResult { get; set; }
	}

}
