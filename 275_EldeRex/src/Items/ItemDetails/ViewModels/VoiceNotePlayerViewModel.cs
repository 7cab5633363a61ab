/*
 * Plays one voice note at a time and reports its progress to observers. PlaySoundNote replaces any
 * current MediaPlayer with one prepared from the note's file and starts it at a given fraction.
 * While playing, a Handler posts a TimeChangeData every 500 ms through OnTimeAtPositionChanged,
 * and completion posts the note's list position through OnPlayAtPositionCompleted. NoteDeleted
 * keeps that position in step with deletions, and the player is released when the note is
 * replaced, deleted or finished, or when the ViewModel is cleared.
 */
using Android.Arch.Lifecycle;
using Android.Media;
using Android.OS;
using Java.IO;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using EldeRex.Items.ItemDetails.EditItemNotes;
using Ixrerio.Busi.Transfer;
using Shared.Project.ItemEntry;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class VoiceNotePlayerViewModel : ViewModel, MediaPlayer.IOnCompletionListener
    {
        readonly SingleLiveEvent<int> _onPlayCompleted = new SingleLiveEvent<int>();
        readonly SingleLiveEvent<ITimeChangeData> _onTimeChanged = new SingleLiveEvent<ITimeChangeData>();
        
        public ILiveData<int> OnPlayAtPositionCompleted => _onPlayCompleted;
        public ILiveData<ITimeChangeData> OnTimeAtPositionChanged => _onTimeChanged;
        public int ActiveVoiceNotePosition => _activeNotePosition;
        /// <summary>
        /// A player with a zero duration counts as inactive, so pause, resume and seek calls do
        /// nothing for it.
        /// </summary>
        public bool IsVoiceNoteActive => _player != null && _player.Duration > 0;
        public bool IsPlaying => _player?.IsPlaying == true;
        public float Progress => CurrentVoiceNotePlayerPosition();

        private MediaPlayer _player;
        private TransferItemDoc _activeNote;
        private int _activeNotePosition = 0;
        private Handler _handler;

        /// <summary>
        /// Releases any current note first, so only one player exists, and an invalid file leaves
        /// nothing playing. The stream is closed once its descriptor is handed to the player.
        /// Prepare runs synchronously before the seek, which also starts playback.
        /// </summary>
        public void PlaySoundNote(int position, TransferItemDoc voiceNote, string noteFilePath, float initialProgress = 0f) {
            RemoveActiveVoiceNote();
            if(ItemNotesModel.IsValidFile(noteFilePath)) {
                _activeNote = voiceNote;
                _activeNotePosition = position;
                FileInputStream stream = new FileInputStream(noteFilePath);

                _player = new MediaPlayer();
                _player.SetDataSource(stream.FD);
                stream.Close();
                _player.Prepare();
                _player.SetOnCompletionListener(this);
                UpdatePlayerPercent(initialProgress);
            }
        }

        /// <summary>
        /// percent is a fraction of the duration. Playback is paused around the seek and then
        /// resumed, which also restarts the 500 ms time updates.
        /// </summary>
        public void UpdatePlayerPercent(float percent) {
            if(!IsVoiceNoteActive) {
                return;
            }

            if(_player.IsPlaying) {
                PauseVoiceNote();
            }

           _player.SeekTo(SeekPositionFromPercentage(percent, _player.Duration));
            ResumeVoiceNote();
        }

        /// <summary>
        /// Rounds to the nearest millisecond: 0.5 of a 1001 ms duration gives 500.5 + 0.5,
        /// truncated to 501.
        /// </summary>
        private int SeekPositionFromPercentage(float percent, int duration) {
            return (int)(duration * percent + .5f);
        }

        /// <summary>
        /// Removing all handler callbacks stops the periodic time updates along with the sound.
        /// </summary>
        public void PauseVoiceNote() {
            if(!IsVoiceNoteActive) {
                return;
            }
            _handler?.RemoveCallbacksAndMessages(null);
            _player?.Pause();
        }

        /// <summary>
        /// Only an idle player is started and gets a new update posted, so resuming while already
        /// playing does not add a second update chain.
        /// </summary>
        public void ResumeVoiceNote() {
            if(!IsVoiceNoteActive) {
                return;
            }
            if(!_player.IsPlaying) {
                _player.Start();
                _handler = _handler ?? new Handler();
                _handler.PostDelayed(UpdateTime, 500);
            }
        }

        /// <summary>
        /// Leaves _activeNotePosition unchanged. Any pending UpdateTime stops by itself because
        /// IsVoiceNoteActive is now false.
        /// </summary>
        public void RemoveActiveVoiceNote() {
            if(_player != null) {
                if(_player.IsPlaying) {
                    _player.Stop();
                }
                _player.Release();
            }

            _player = null;
            _activeNote = null;
        }

        /// <summary>
        /// Notes match on RefItemID and on the sound's Desc.
        /// </summary>
        public bool IsEqualToActiveVoiceNote(TransferItemDoc voiceNote) {
            return _activeNote?.RefItemID == voiceNote.RefItemID && _activeNote?.ItemSound.Desc == voiceNote.ItemSound?.Desc;
        }

        /// <summary>
        /// Keeps the active position pointing at the same note: with position 4 active, deleting
        /// position 1 makes it 3. Deleting the active note stops it instead.
        /// </summary>
        public void NoteDeleted(int position, TransferItemDoc noteDeleted) {
            if(IsEqualToActiveVoiceNote(noteDeleted)) {
                RemoveActiveVoiceNote();
            } else if(position < _activeNotePosition) {
                _activeNotePosition--;
            }
        }

        /// <summary>
        /// Returns the played fraction, for example 3000 of 12000 ms gives 0.25, or 0 when no note
        /// is active.
        /// </summary>
        private float CurrentVoiceNotePlayerPosition() {
            if(_player == null || _activeNote == null) {
                return 0;
            }
            return _player.CurrentPosition / (_player.Duration * 1f);
        }

        /// <summary>
        /// Reschedules itself every 500 ms while a note is active.
        /// </summary>
        private void UpdateTime() {
            if(IsVoiceNoteActive) {
                _onTimeChanged.PostValue(new TimeChangeData() {Position = ActiveVoiceNotePosition, Progress = Progress });
                _handler?.PostDelayed(UpdateTime, 500);
            }
        }

        /// <summary>
        /// The position is read before removal and then posted, so observers learn which row
        /// finished.
        /// </summary>
        public void OnCompletion(MediaPlayer mp) {
            if(IsVoiceNoteActive) {
                var position = ActiveVoiceNotePosition;
                RemoveActiveVoiceNote();
                _onPlayCompleted.PostValue(position);
            }
        }

        protected override void OnCleared() {
            base.OnCleared();
            RemoveActiveVoiceNote();
        }
    }
}
