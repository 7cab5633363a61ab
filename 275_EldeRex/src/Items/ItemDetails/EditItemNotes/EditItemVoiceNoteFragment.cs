/*
 * Plays back an existing voice note and lets the user edit its title. Once the edit view model
 * delivers the item, the note is found from the fragment arguments (a reference id and a
 * timestamp), and a MediaPlayer is opened on the note's file. One button toggles playback, while a
 * Handler ticks every 100 ms to advance an elapsed counter that drives both the clock and a 0–100
 * seek bar. Dragging the seek bar pauses, seeks and resumes. Leaving through back writes a changed
 * title to the note and releases the player.
 */
using System;
using System.Linq;
using Android.Media;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Java.IO;
using Shared.Project.ItemEntry;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Items.ItemDetails.ViewModels;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class EditItemVoiceNoteFragment : EditItemFragment, View.IOnClickListener, IBundleStorage,
            MediaPlayer.IOnCompletionListener, SeekBar.IOnSeekBarChangeListener
    {
        public new const string FragmentTag = "com.fendanex.jalterel.EditItemDetails.EditItemNotes.EditVoiceNoteFragment";

        private const string TitleKey = FragmentTag + ".TitleKey";
        /// <summary>
        /// Argument keys for the note's reference id and its timestamp in ticks; together these
        /// identify the note.
        /// </summary>
        private const string RefIdBundleKey = FragmentTag + "RefIdBundleKey";
        private const string NoteItemDocDateBundleKey = FragmentTag + "NoteItemDocDateBundleKey";
        /// <summary>
        /// Tick interval in milliseconds. Each tick adds this much to the played time, so the
        /// counter measures ticks rather than the player position.
        /// </summary>
        private const int PlayBackUpdateTimeScale = 100;

        private ItemNotesViewModel _itemNotesViewModel;

        private ItemDetailModel _item;
        private TransferItemDoc _noteDoc;
        private MediaPlayer _player;
        /// <summary>
        /// Milliseconds played. It is reset to 0 on completion and when the handler is first
        /// created, and set directly when the user seeks.
        /// </summary>
        private int _timePlayed;
        private Handler _timeHandler;
        private string _timeFormat;

        private XactEditText _editTextTitle;
        private TextView _timeClock;
        private FloatingActionButton _fabPlay;
        private SeekBar _playBackProgress;

        /// <summary>
        /// Static, so it is shared by every instance and holds the last doc passed to
        /// CreateArguments.
        /// </summary>
        private static TransferItemDoc _itemDoc;

        public static Bundle CreateArguments(TransferItemDoc itemDoc)
        {
            var args = new Bundle();
            // A null doc stores -1 as the id and no date, which then matches no note.
            args.PutInt(RefIdBundleKey, itemDoc?.RefItemID ?? -1);

            if (itemDoc != null)
            {
                args.PutLong(NoteItemDocDateBundleKey, itemDoc.DateTimeStamp.Ticks);
                // Keeps the doc itself as a fallback for when the id read back from the arguments
                // is 0.
                _itemDoc = itemDoc;
            }

            return args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Builds a minutes/seconds pattern with the culture's time separator, such as
            // "{0:D2}:{1:D2}".
            _timeFormat = "{0:D2}" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator + "{1:D2}";
        }

        public override void OnStart()
        {
            base.OnStart();
            var viewModel = Activity.GetViewModel<EditItemViewModel>();
            viewModel.ItemModel.Observe(this, OnItemLoaded);
            _itemNotesViewModel = viewModel.NotesViewModel;
        }

        private void OnItemLoaded(AbstractItemDetailModel itemModel)
        {
            if (itemModel is ItemDetailModel item)
            {
                _item = item;

                var refId = Arguments.GetInt(RefIdBundleKey, -1);
                // An id of 0 is replaced by the stored doc's id when one is available.
                if (refId == 0 && _itemDoc != null)
                {
                    refId = _itemDoc.RefItemID;
                }

                // A missing date reads as -1, and DateTime ticks are never negative, so no note
                // matches it.
                var date = Arguments.GetLong(NoteItemDocDateBundleKey, -1);
                // The first result found is kept. A note matches when its RefItemID equals the id
                // or is one greater, and its timestamp ticks are equal; for example, id 4 matches
                // notes with RefItemID 4 or 5.
                _noteDoc = _noteDoc ??
                        _item.ItemNotesModel.NoteDocs.FirstOrDefault(doc
                                => (doc.RefItemID == refId || doc.RefItemID - 1 == refId) && doc.DateTimeStamp.Ticks == date);

                // Filled only when empty, so a title restored in OnViewCreated, which runs
                // earlier, is not overwritten by the stored description.
                if (string.IsNullOrEmpty(_editTextTitle.Text))
                {
                    _editTextTitle.Text = _noteDoc?.ItemSound?.Desc ?? string.Empty;
                }

                // The player is built only once; later item updates reuse it and just refresh the
                // progress and clock.
                CreatePlayer();
                UpdateProgress();
                UpdateTimeClock(_timePlayed);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            _provider?.ProvideManager()?.View?.SetDetailsToolbarIcon(null);
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Title);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var layout = inflater.Inflate(Resource.Layout.fragment_edit_voice_notes, container, false);
            _editTextTitle = layout.FindViewById<XactEditText>(Resource.Id.notes_edit_text_title);
            _editTextTitle.Title = Shared.Res.RS.TITLE;
            _timeClock = layout.FindViewById<TextView>(Resource.Id.notes_record_time_clock);
            _fabPlay = layout.FindViewById<FloatingActionButton>(Resource.Id.notes_play_fab);
            _fabPlay.SetOnClickListener(this);
            _playBackProgress = layout.FindViewById<SeekBar>(Resource.Id.playback_progress);
            _playBackProgress.SetOnSeekBarChangeListener(this);
            return layout;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            if (savedInstanceState != null)
            {
                // Restores text typed before recreation; OnItemLoaded then leaves it in place.
                _editTextTitle.Text = savedInstanceState.GetString(TitleKey);
            }

            UpdateRecordIcon();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString(TitleKey, _editTextTitle.Text);
            base.OnSaveInstanceState(outState);
        }

        public override bool OnBackButton()
        {
            // The title is written back after SaveData and before the player is released.
            SaveData();
            SaveTitle();
            ReleasePlayer();
            _provider?.ProvideManager()?.FinishVoiceNotes();
            return false;
        }

        public override int ContentDescriptionResId => Resource.String.add_voice_notes_description;

        public override string Tag => FragmentTag;

        public override string Title
        {
            get
            {
                // The note title is used when the sound has a description; otherwise
                // NO_TITLE_ADDED is shown.
                if (!string.IsNullOrEmpty(_noteDoc?.ItemSound?.Desc))
                {
                    return _noteDoc?.Desc;
                }

                return Shared.Res.RS.NO_TITLE_ADDED;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ReleasePlayer();
        }

        private void CreatePlayer()
        {
            // Runs only when no player exists. If the path is not a valid file, the player stays
            // null, and play, pause and seeking do nothing through their null checks.
            if (_player == null)
            {
                var path = _item.ItemNotesModel.GetVoiceNoteXssPath(_noteDoc);
                if (ItemNotesModel.IsValidFile(path))
                {
                    _player?.Release();

                    // The player reads from the file descriptor of an open stream. Prepare runs
                    // synchronously, so Duration can be used for the progress math right away.
                    var file = new FileInputStream(path);
                    _player = new MediaPlayer();
                    _player.SetDataSource(file.FD);
                    _player.Prepare();
                    // The completion listener rewinds to the start when playback ends.
                    _player.SetOnCompletionListener(this);
                }
            }
        }

        private void SaveTitle()
        {
            var title = _editTextTitle?.Text;

            // Writes only when the note has a sound and the text differs. An empty title is stored
            // as NO_TITLE_ADDED, and the note is marked updated.
            if (_noteDoc?.ItemSound != null && title != _noteDoc.ItemSound.Desc)
            {
                _noteDoc.ItemSound.Desc = string.IsNullOrEmpty(title) ? Shared.Res.RS.NO_TITLE_ADDED : _editTextTitle.Text;
                _item.ItemNotesModel.MarkAttachmentUpdated(_noteDoc);
            }
        }

        private void ToggleNotesPlayback()
        {
            if (_player?.IsPlaying ?? false)
            {
                Pause();
            }
            else
            {
                Play();
            }
        }

        private void Pause()
        {
            // Does nothing when not playing, so both the touch-start pause and the toggle can call
            // it.
            if (_player?.IsPlaying ?? false)
            {
                _timeHandler?.RemoveCallbacksAndMessages(null);
                _player?.Pause();
                UpdateRecordIcon();
            }
        }

        private void Play()
        {
            // After starting, the first tick is scheduled one interval later;
            // CreateHandlerIfNeeded clears pending ticks, so only one chain runs.
            _player?.Start();
            CreateHandlerIfNeeded();
            _timeHandler.PostDelayed(UpdateTimeAndProgress, PlayBackUpdateTimeScale);
            UpdateRecordIcon();
        }

        private void UpdateTimeAndProgress()
        {
            // The chain reschedules itself while a player exists; ReleasePlayer ends it by setting
            // the player to null.
            if (_player != null)
            {
                _timePlayed += PlayBackUpdateTimeScale;
                UpdateProgress();
                UpdateTimeClock(_timePlayed);
                _timeHandler.PostDelayed(UpdateTimeAndProgress, PlayBackUpdateTimeScale);
            }
        }

        private void UpdateProgress()
        {
            //max progress is 100
            var progress = (int) ((_player?.Duration > 0 ? _timePlayed / (double) _player.Duration : 0) * 100);
            // Progress is a percentage of the duration: 3000 ms played of a 12000 ms note gives
            // 25. A missing player or a zero duration gives 0.
            _playBackProgress.Progress = progress;
        }

        private void CreateHandlerIfNeeded()
        {
            _timeHandler?.RemoveCallbacksAndMessages(null);

            if (_timeHandler == null)
            {
                _timeHandler = new Handler();
                // Played time is reset only when the handler is first created, so resuming after a
                // pause continues the count.
                _timePlayed = 0;
            }
        }

        private void ReleasePlayer()
        {
            _timeHandler?.RemoveCallbacksAndMessages(null);

            // Stop is called only while playing; Release then frees the player whatever its state.
            if (_player?.IsPlaying ?? false)
            {
                _player?.Stop();
            }

            _player?.Release();
            _player = null;
        }

        private void UpdateTimeClock(int milliseconds)
        {
            // Integer division truncates: 75300 ms is 75 s, shown as "01:15".
            var totalSeconds = milliseconds / 1000;
            var minutes = totalSeconds / 60;
            var seconds = totalSeconds % 60;

            var timeString = string.Format(_timeFormat, minutes, seconds);
            _timeClock.Text = timeString;
        }

        private void UpdateRecordIcon()
        {
            var iconRes = GetIconRes();
            _fabPlay.SetImageResource(iconRes);
        }

        private int GetIconRes()
        {
            // The icon shows pause while playing and play otherwise, so it must be refreshed after
            // each start, pause and completion.
            return (_player?.IsPlaying ?? false) ? Resource.Drawable.ic_pause_48dp : Resource.Drawable.ic_play_48;
        }

        protected override bool ItemHasChanges()
        {
            return true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        protected override void LoadItemData()
        {
        }

        protected override void SaveItemData()
        {
        }

        public void OnClick(View v)
        {
            ToggleNotesPlayback();
        }

        public void Store(Bundle bundle, string uniqueKey)
        {
            // Stores the fragment arguments under its tag so the note id and date go with the
            // bundle; Retrieve reads nothing back.
            bundle.PutParcelable(FragmentTag, Arguments);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
        }

        public void OnCompletion(MediaPlayer mp)
        {
            // Ticks stop first, then the player is rewound to 0, and the clock, seek bar and icon
            // are reset.
            _timeHandler.RemoveCallbacksAndMessages(null);
            if (_player?.IsPlaying ?? false)
            {
                _player?.Pause();
            }

            _player?.SeekTo(0);
            _timePlayed = 0;
            UpdateProgress();
            UpdateTimeClock(_timePlayed);
            UpdateRecordIcon();
        }

        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Only user drags seek. Progress set by UpdateProgress arrives with fromUser false and
            // is ignored.
            if (fromUser && _player != null)
            {
                //max progress is 100
                var time = (progress / 100f) * _player.Duration;
                // Maps the percentage back to milliseconds: progress 40 on a 12000 ms note seeks
                // to 4800 ms.
                _timePlayed = (int) time;
                _player.SeekTo(_timePlayed);
                UpdateTimeClock(_timePlayed);
            }
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            // Dragging pauses playback. Releasing the bar calls Play, so playback resumes from the
            // new position even if it was paused before.
            Pause();
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            Play();
        }
    }
}
