/*
 * Note kinds, with TextNote first so that it is the default value.
 */
namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public enum ItemNoteType
	{
		TextNote,
		VoiceNote
	}
}
