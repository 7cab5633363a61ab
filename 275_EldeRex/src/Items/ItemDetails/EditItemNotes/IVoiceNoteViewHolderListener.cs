/*
 * Voice note row callbacks by position for playback, expansion, delete, edit and seek percent,
 * plus a seek-start call that takes no position.
 */
namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public interface IVoiceNoteViewHolderListener
	{
		void ChangePlayBack(int position);
		void ToggleItemExpansionState(int position);
		void DeleteItemClick(int position);
		void EditItemClick(int position);
        void SeekBarChange(int position, float percent);
        void SeekStarted();
	}
}
