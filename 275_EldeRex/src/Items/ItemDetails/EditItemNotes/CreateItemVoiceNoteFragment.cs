/*
 * Records a voice note for the loaded item and adds it to the item's notes. The edit view model
 * supplies the item, and once it arrives the temp file path and clock format are set. The record
 * button then drives a single MediaRecorder through start, pause and resume, while a Handler polls
 * every 100 ms to feed the amplitude view and advance the on-screen clock. Saving stops the poll,
 * releases the recorder and creates a voice note that points at the recorded file, then asks the
 * provider manager to go back. Pause and resume depend on the API level: below Android N, a pause
 * stops the recorder and a resume starts the recording again from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Media;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Sketch;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class CreateItemVoiceNoteFragment : EditItemFragment, View.IOnClickListener
    {
        public new const string FragmentTag = "com.fendanex.jalterel.EditItemDetails.EditItemNotes.AddVoiceNoteFragment";

        /// <summary>
        /// Bundle keys that carry two values across recreation: whether recording was active, and
        /// the elapsed milliseconds shown on the clock.
        /// </summary>
        private const string IsRecordingKey = FragmentTag + ".IsRecordingKey";
        private const string CurrentTimeBundleKey = FragmentTag + ".CurrentTimeBundleKey";
        /// <summary>
        /// Poll interval in milliseconds. Each tick samples the amplitude and adds exactly this
        /// amount to the clock, so the clock counts ticks rather than reading time from the
        /// recorder.
        /// </summary>
        private const int RecordingUpdateTime = 100;

        private ItemNotesViewModel _itemNotesViewModel;

        private ItemDetailModel _item;
        private ItemNotesModel _itemNotes;

        /// <summary>
        /// Created on the first record press and set back to null by ReleaseRecording. A null
        /// recorder is what ends the polling loop.
        /// </summary>
        private MediaRecorder _recorder;
        private bool _isRecording;
        /// <summary>
        /// Elapsed time shown on the clock. It grows by 100 ms per tick while recording and is
        /// reset to zero when a resume below Android N restarts the file.
        /// </summary>
        private int _timeInMilliseconds;
        private string _fileName;
        private string _timeFormat;

        private Handler _recordingHandler;

        private XactEditText _editTextTitle;
        private TextView _timeClock;
        private ImageButton _btnCancelRecording;
        private ImageButton _btnSaveRecording;
        private FloatingActionButton _fabRecord;

        private AudioVisualizationView _audioView;

        /// <summary>
        /// The sketch selections seen last, compared in order against each new selection to decide
        /// whether to save and leave.
        /// </summary>
        private List<int> _previousSketchSelections;

        public override void OnStart()
        {
            base.OnStart();

            EditViewModel = Activity.GetViewModel<EditItemViewModel>();
            EditViewModel.ItemModel.Observe(this, item => { OnItemLoaded(item); });
            _itemNotesViewModel = EditViewModel.NotesViewModel;

            // Takes the host's current selections as the baseline; the cast requires the hosting
            // activity to be a SketchActivity.
            _previousSketchSelections = ((SketchActivity)Activity).CurrentSelections;
        }

        private void OnItemLoaded(AbstractItemDetailModel detailModel)
        {
            if (detailModel is ItemDetailModel item)
            {
                _item = item;
                _itemNotes = _item.ItemNotesModel;
                // Every recording goes to this one fixed path in the external cache, so a new
                // recording overwrites the previous temp file.
                _fileName = Context.ExternalCacheDir.AbsolutePath + "/temp-voice-note.3gp";
                // Builds a minutes/seconds pattern with the culture's time separator. For a colon
                // this is "{0:D2}:{1:D2}", so 5 minutes 7 seconds renders as "05:07".
                _timeFormat = "{0:D2}" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator + "{1:D2}";
                // Shows any elapsed time restored from the saved state instead of leaving the
                // clock blank.
                UpdateTimeClock(_timeInMilliseconds);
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
            var layout = inflater.Inflate(Resource.Layout.fragment_record_voice_notes, container, false);

            _editTextTitle = layout.FindViewById<XactEditText>(Resource.Id.notes_edit_text_title);
            _editTextTitle.Title = Shared.Res.RS.TITLE;

            _timeClock = layout.FindViewById<TextView>(Resource.Id.notes_record_time_clock);

            _btnCancelRecording = layout.FindViewById<ImageButton>(Resource.Id.notes_delete_btn);
            _btnCancelRecording.SetOnClickListener(this);

            _btnSaveRecording = layout.FindViewById<ImageButton>(Resource.Id.notes_save_btn);
            _btnSaveRecording.SetOnClickListener(this);

            _fabRecord = layout.FindViewById<FloatingActionButton>(Resource.Id.notes_record_fab);
            _fabRecord.SetOnClickListener(this);

            _audioView = layout.FindViewById<AudioVisualizationView>(Resource.Id.audio_view);

            return layout;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            if (savedInstanceState != null)
            {
                // The saved flag only counts if a recorder object still exists on this instance;
                // otherwise the fragment starts idle and the icon shows the record image.
                _isRecording = savedInstanceState.GetBoolean(IsRecordingKey) && _recorder != null;
                _timeInMilliseconds = savedInstanceState.GetInt(CurrentTimeBundleKey);
            }

            UpdateRecordIcon();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean(IsRecordingKey, _isRecording);
            outState.PutInt(CurrentTimeBundleKey, _timeInMilliseconds);
            base.OnSaveInstanceState(outState);
        }

        public override void OnSketchSelectionChanged(List<int> newSelections)
        {
            // SequenceEqual is order-sensitive. A baseline of [1, 2] against [2, 1] counts as
            // changed, while [1, 2] against [1, 2] does not.
            var selectionsChanged = _previousSketchSelections == null || newSelections == null || !_previousSketchSelections.SequenceEqual(newSelections);

            // When either list is null, nothing happens, not even the base handling.
            if (_previousSketchSelections == null || newSelections == null)
            {
                return;
            }

            _previousSketchSelections = newSelections;
            base.OnSketchSelectionChanged(newSelections);

            // Outside add mode, a different selection ends the screen: recording stops, a note is
            // saved and the activity handles back.
            if (!EditViewModel.IsAdding && selectionsChanged)
            {
                StopRecording();
                SaveRecording();
                ((SketchActivity)Activity).OnBackPressed();
            }
        }

        public override bool OnBackButton()
        {
            // Data is saved before the recorder is released, and FinishVoiceNotes is called on the
            // manager last.
            SaveData();
            ReleaseRecording();
            _provider?.ProvideManager()?.FinishVoiceNotes();
            return false;
        }

        public override int ContentDescriptionResId => Resource.String.add_voice_notes_description;

        public override string Tag => FragmentTag;

        public override string Title => Shared.Res.RS.NO_TITLE_ADDED;

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Releasing here frees the microphone if the fragment is destroyed mid-recording.
            ReleaseRecording();
        }

        private void OnRecord()
        {
            if (!_isRecording)
            {
                StartRecording();
            }
            else
            {
                PauseRecording();
            }
        }

        /// <summary>
        /// The first press builds and starts a new recorder; later presses resume the existing one.
        /// The poll loop is started again either way.
        /// </summary>
        private void StartRecording()
        {
            if (_recorder == null)
            {
                _recorder = new MediaRecorder();
                ConfigureMediaRecorder();
            }
            else
            {
                ResumeCompat();
            }

            _isRecording = true;
            UpdateRecordIcon();
            CreateHandler();
        }

        private void ConfigureMediaRecorder()
        {
            // MediaRecorder needs this order: audio source, then output format, then file and
            // encoder, then Prepare before Start. Calling these out of order throws.
            _recorder.SetAudioSource(AudioSource.Mic);
            _recorder.SetOutputFormat(OutputFormat.ThreeGpp);
            _recorder.SetOutputFile(_fileName);
            _recorder.SetAudioEncoder(AudioEncoder.AmrNb);
            // The limit is in milliseconds: 3540000 ms is 59 minutes, which keeps the clock's
            // minutes field within two digits.
            _recorder.SetMaxDuration(3540000);
            _recorder.Prepare();
            _recorder.Start();
        }

        private void PauseRecording()
        {
            // Pending ticks are cancelled first, so the clock freezes at the paused time.
            _recordingHandler?.RemoveCallbacksAndMessages(null);
            PauseCompat();
            _isRecording = false;
            UpdateRecordIcon();
            UpdateTimeClock(_timeInMilliseconds);
        }

        private void PauseCompat()
        {
            // MediaRecorder.Pause exists from Android N. On older versions the recorder is stopped
            // instead, and the file cannot be continued.
            if ((int) Build.VERSION.SdkInt >= (int) BuildVersionCodes.N)
            {
                _recorder?.Pause();
            }
            else
            {
                _recorder?.Stop();
            }
        }

        private void ResumeCompat()
        {
            if ((int) Build.VERSION.SdkInt >= (int) BuildVersionCodes.N)
            {
                _recorder.Resume();
            }
            else
            {
                _audioView?.ClearAmplitudes(); // The visualization isn't accurate because the file has cleared
                // Below N, the stopped recorder is reset, the clock is zeroed, and the recorder is
                // configured and started again on the same path, replacing the earlier audio.
                _recorder?.Reset();
                _timeInMilliseconds = 0;
                UpdateTimeClock(_timeInMilliseconds);
                ConfigureMediaRecorder();
            }
        }

        private void StopRecording()
        {
            // Stop is only called while actively recording. A paused recorder is left for
            // ReleaseRecording to free.
            _recordingHandler?.RemoveCallbacksAndMessages(null);
            if (_isRecording)
            {
                _recorder?.Stop();
            }

            _isRecording = false;
            UpdateRecordIcon();
        }

        private void ReleaseRecording()
        {
            if (_isRecording)
            {
                _recorder?.Stop();
            }

            // Release frees the recorder whatever its state. Setting it to null makes the next
            // record press build a fresh recorder and ends the poll loop at its next tick.
            _recorder?.Release();
            _recorder = null;
            _isRecording = false;
        }

        private void UpdateTimeClock(int milliseconds)
        {
            // Integer division truncates: 75300 ms gives 75 s, which is 1 minute and 15 seconds,
            // shown as "01:15".
            var totalSeconds = milliseconds / 1000;
            var minutes = totalSeconds / 60;
            var seconds = totalSeconds % 60;

            var timeString = string.Format(_timeFormat, minutes, seconds);
            _timeClock.Text = timeString;
        }

        private void UpdateRecordIcon()
        {
            _fabRecord.SetImageResource(GetRecordIconCompat());
        }

        private int GetRecordIconCompat()
        {
            int iconRes;
            if ((int) Build.VERSION.SdkInt >= (int) BuildVersionCodes.N)
            {
                // While recording, N and later show the square icon and older versions the pause
                // icon; when idle, both show the red filled icon.
                iconRes = _isRecording ? Resource.Drawable.record_notes_square_vector : Resource.Drawable.ic_radio_button_red_filled;
            }
            else
            {
                iconRes = _isRecording ? Resource.Drawable.pause_record : Resource.Drawable.ic_radio_button_red_filled;
            }

            return iconRes;
        }

        private void SaveRecording()
        {
            var newTitle = _editTextTitle?.Text;
            // An empty title falls back to NO_TITLE_ADDED, which is used both for the toolbar and
            // for the note.
            var title = string.IsNullOrEmpty(newTitle) ? Shared.Res.RS.NO_TITLE_ADDED : newTitle;
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(title);

            // The recorder is released before the note is created, so it no longer holds the file
            // when the note refers to it.
            ReleaseRecording();

            // The note is stamped with the current local time and points at the shared temp path.
            var note = _itemNotes.CreateVoiceNote(DateTime.Now, title, _fileName);
            _itemNotes.AddNote(note);
            _itemNotesViewModel.RefreshNotes();
        }

        private void CreateHandler()
        {
            // Clearing pending callbacks first ensures at most one polling chain runs, even if
            // record is pressed repeatedly.
            _recordingHandler?.RemoveCallbacksAndMessages(null);
            if (_recordingHandler == null)
            {
                _recordingHandler = new Handler();
            }

            // Waits one interval before the first tick, so the clock first moves 100 ms after
            // recording starts.
            _recordingHandler.PostDelayed(UpdateRecordingPlayTimeAndAmplitude, RecordingUpdateTime);
        }

        private void UpdateRecordingPlayTimeAndAmplitude()
        {
            // Each tick reschedules itself only while a recorder exists; ReleaseRecording ends the
            // chain by setting it to null.
            if (_recorder != null)
            {
                UpdateAmplitude();
                UpdateTimeForClock();
                _recordingHandler.PostDelayed(UpdateRecordingPlayTimeAndAmplitude, RecordingUpdateTime);
            }
        }

#pragma warning disable RECS0165
        private void UpdateAmplitude()
        {
            // MaxAmplitude reports the peak sampled since the previous read, so each tick passes
            // on the peak of the last 100 ms.
            var amplitude = _recorder.MaxAmplitude;
            _audioView?.UpdateAmplitude(amplitude);
        }

#pragma warning restore RECS0165

        private void UpdateTimeForClock()
        {
            _timeInMilliseconds += RecordingUpdateTime;
            UpdateTimeClock(_timeInMilliseconds);
        }

        protected override bool ItemHasChanges()
        {
            // Always reports changes, whether or not anything was recorded.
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

        /// <summary>
        /// The three buttons share this listener and are told apart by view id.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.notes_delete_btn:
                    // Cancel stops the recorder and adds no note before asking the manager to go
                    // back.
                    StopRecording();
                    _provider?.ProvideManager()?.OnBackButton();
                    break;
                case Resource.Id.notes_save_btn:
                    // Save stops recording first, then adds the note, then asks the manager to go
                    // back.
                    StopRecording();
                    SaveRecording();
                    _provider?.ProvideManager()?.OnBackButton();
                    break;
                case Resource.Id.notes_record_fab:
                    OnRecord();
                    break;
            }
        }
    }
}
