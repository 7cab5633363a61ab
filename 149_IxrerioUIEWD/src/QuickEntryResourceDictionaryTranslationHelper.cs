/*
 * Exposes two translated resource strings as instance properties for binding.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryResourceDictionaryTranslationHelper
    {
        public string AttachedNotes { get { return RS.ATTACHED_NOTES; } }
        public string AddNoteHint { get { return RS.ATTACHED_NOTE_ADD_NOTE_TOOLTIP; } }
    }
}
