/*
 * Note list actions: a text note click gets the item doc, while the voice note delete, edit,
 * playback change and progress calls also get the list position, with progress given as a float.
 */
using Java.Nio.FileNio;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public interface INoteItemListener
	{
		void TextNoteClicked(TransferItemDoc itemDoc);
		void DeleteVoiceNote(int position, TransferItemDoc voiceNote);
		void EditVoiceNote(int position, TransferItemDoc voiceNote);
		void ChangePlayBackVoiceNote(int position, TransferItemDoc voiceNote);
		void ChangePlayBackProgress(int position, TransferItemDoc voiceNote, float progress);
	}
}
