/*
 * Code-behind for a note attachment pad: it adds, rotates, views and exports photos, and adds and
 * plays sound clips for the presenter's current note. Initialize wires the presenter's warning and
 * cleanup events and makes the presenter the data context; the CurrentNote dependency property
 * pushes its value into that presenter. Image and sound files are read on thread-pool threads, and
 * results go back to the UI thread through BeginInvoke, bracketed by the presenter's
 * IsAddingAttachments flag. Playback writes the sound to a temp file and tries it as mp3, then as
 * wav after a media failure, then offers to save it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.Converters;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    ///     Interaction logic for AttachmentPadView.xaml
    /// </summary>
    public partial class AttachmentPadView : IViewControl<AttachmentPadPresenter, AttachmentPadModel>
    {
        /// <summary>
        /// Open-dialog filters in the description|patterns form; the semicolon-separated patterns
        /// after the bar are what the dialog matches.
        /// </summary>
        public const string FILTER_IMAGES = "JPEG Images (.jpg,*.jpeg)|*.jpg;*.jpeg";
        public const string FILTER_SOUNDS = "Sound Files (.wav, *.mp3,)|*.wav;*.mp3";

        /// <summary>
        /// Holds the bytes of the last sound played; reused to write each temp file and for the
        /// save-to-disk stage.
        /// </summary>
        private Stream _mediaStream;
        /// <summary>
        /// Path of the one temp sound file in use, or null; its extension records which playback
        /// stage is under way.
        /// </summary>
        private string _mediaTempFile;
        private AttachmentPadPresenter _presenter;
        /// <summary>
        /// True until the media element reports a failure; while true, a play click first discards
        /// any existing temp file and starts again with mp3.
        /// </summary>
        private bool _reset = true;
        /// <summary>
        /// Defaults to true; the change callback mirrors the value onto the attached check box.
        /// </summary>
        public static readonly DependencyProperty IsAttachedEnabledProperty 
                    = DependencyProperty.Register("IsAttachedEnabled", typeof(bool), typeof(AttachmentPadView),
                        new PropertyMetadata(true, OnIsAttachedEnabledChanged));

        /// <summary>
        /// Bindable note; OnNoteChanged forwards each new value to the presenter.
        /// </summary>
        public static readonly DependencyProperty CurrentNoteProperty
                    = DependencyProperty.Register("CurrentNote", typeof(Note), typeof(AttachmentPadView),
                        new PropertyMetadata(null, OnNoteChanged));

        private static void OnIsAttachedEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var instance = d as AttachmentPadView;
            if (instance == null) return;
            instance._attachedCheckBox.IsEnabled = instance.IsAttachedEnabled;
        }

        public bool IsAttachedEnabled
        {
            get { return (bool) GetValue(IsAttachedEnabledProperty); }
            set { SetValue(IsAttachedEnabledProperty, value); }
        }

        public Note CurrentNote
        {
            get { return (Note) GetValue(CurrentNoteProperty); }
            set { SetValue(CurrentNoteProperty, value); }
        }

        public AttachmentPadView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These subscriptions are undone by RemoveHandlers when the presenter raises its
        /// RemoveHandlers event. The rich text box gets its own presenter before this presenter
        /// becomes the data context.
        /// </summary>
        public void Initialize(AttachmentPadPresenter presenter)
        {
            presenter.RemoveHandlers += RemoveHandlers;
            presenter.Warning += ShowWarningMessage;

            _descriptionRichTextBox.Initialize(presenter.RtfEditorPresenter);

            DataContext = presenter;
            _presenter = presenter;
        }

        /// <summary>
        /// Reads the presenter from DataContext rather than _presenter; while no data context is
        /// set, the new note is not forwarded.
        /// </summary>
        private static void OnNoteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = d as AttachmentPadView;
            if (ctl == null) return;

            var presenter = (AttachmentPadPresenter) ctl.DataContext;
            if (presenter != null)
                presenter.CurrentNote = ctl.CurrentNote;
        }

        /// <summary>
        /// Rotates by 90 degrees and replaces the note's image bytes with the result; a note
        /// without image data is left alone.
        /// </summary>
        private void _rotateRightButton_OnClick(object sender, RoutedEventArgs e)
        {
            var photo = _presenter.CurrentNote.ImageData;
            if (photo == null) return;

            _presenter.CurrentNote.ImageData = PhotoObjectToRotatedImageConverter.RotateImage(photo, 90);
        }

        /// <summary>
        /// Same as the right rotation, using -90 degrees.
        /// </summary>
        private void _rotateLeftButton_OnClick(object sender, RoutedEventArgs e)
        {
            var photo = _presenter.CurrentNote.ImageData;
            if (photo == null) return;

            _presenter.CurrentNote.ImageData = PhotoObjectToRotatedImageConverter.RotateImage(photo, -90);
        }

        /// <summary>
        /// Writes the raw image bytes to the stream the save dialog opens. The suggested name is
        /// the note's image name made legal for the file system, and the lambda closes the stream
        /// after writing.
        /// </summary>
        private void _exportButton_OnClick(object sender, RoutedEventArgs e)
        {
            byte[] bytes = _presenter.CurrentNote.ImageData;
            if (bytes == null) return;

            ShowSaveFileDialog(SysFile.MakeFileNameLegal(_presenter.CurrentNote.ImageName), stream =>
                                                                                         {
                                                                                             if (stream != null)
                                                                                             {
                                                                                                 stream.Write(bytes, 0,
                                                                                                              bytes.Length);
                                                                                                 stream.Close();
                                                                                             }
                                                                                         });
        }

        /// <summary>
        /// The callback runs only when the user confirms, and receives the stream opened on the
        /// chosen file. The filter offers .JPG files only.
        /// </summary>
        private static void ShowSaveFileDialog([CanBeNull] string fileName, [CanBeNull] Action<Stream> onComplete)
        {
            var dialog = new SaveFileDialog();
            dialog.Filter = Core.Data.Res.RS.IMAGE_FILES + " (*.JPG)|*.JPG";
            dialog.FilterIndex = 1;
            dialog.FileName = fileName;

            if (dialog.ShowDialog() == true)
                SysAction.RunAction(onComplete, dialog.OpenFile());
        }

        /// <summary>
        /// Moving the caret to the end first makes typing after focus append to the existing
        /// description.
        /// </summary>
        public void FocusRichTextBox()
        {
            _descriptionRichTextBox.MoveCaretToEnd();
            _descriptionRichTextBox.SetTextFocus();
        }

        /// <summary>
        /// Detaches both event handlers and removes any temp sound file; a null presenter is
        /// ignored.
        /// </summary>
        private void RemoveHandlers(AttachmentPadPresenter presenter)
        {
            if (presenter == null)
                return;

            presenter.RemoveHandlers -= RemoveHandlers;
            presenter.Warning -= ShowWarningMessage;
            CleanupMediaFile();
        }

        /// <summary>
        /// Decodes the image bytes into a bitmap and shows it in a 400 by 400 modal window centred
        /// on this view. ShowDialog runs inside the using block, so the memory stream stays open as
        /// long as the window is shown.
        /// </summary>
        private void _viewButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_presenter.CurrentNote.ImageData == null) return;
            UIWindowBase window = new UIWindowBase();
            using (MemoryStream ms = new MemoryStream(_presenter.CurrentNote.ImageData))
            {
                var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.EndInit();

                window.Title = RS.DIG_IMAGE;
                window.SetOwner(this);

                var image = new Image() {Source = bitmapImage};
                window.Content = image;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.Height = 400;
                window.Width = 400;

                window.ShowDialog();
            }
        }

        /// <summary>
        /// Images are read on a thread-pool thread. SetIsAddingAttachments(true) is called here on
        /// the UI thread, so it takes effect at once.
        /// </summary>
        private void _imageLoadButton_OnClick(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = FILTER_IMAGES;
            dlg.Multiselect = true;

            if (dlg.ShowDialog() == true)
            {
                // Deferred query: the FileInfo objects are built when the worker enumerates it.
                var fileList = from fileName in dlg.FileNames
                               select new FileInfo(fileName);

                SetIsAddingAttachments(true);

                ThreadPool.QueueUserWorkItem(state =>
                                             {
                                                 var photos = new List<PhotoObject>();
                                                 string errorMsg = null;

                                                 foreach (var file in fileList)
                                                 {
                                                     string fileName = Path.GetFileNameWithoutExtension(file.Name);

                                                     var fs = file.OpenRead();
                                                     var photo = new PhotoObject();
                                                     // Each file becomes a PhotoObject named by its file
                                                     // name without extension, and the photo is added to
                                                     // the list even when loading fails.
                                                     photo.Initialize(fs, out errorMsg);
                                                     photo.FileName = fileName;
                                                     photos.Add(photo);    
                                                     
                                                     // A missing or empty result marks the photo with
                                                     // HasError and raises the presenter's shared error
                                                     // message, which names no particular file.
                                                     if(photo.ImageBytes == null || photo.ImageBytes.Length == 0)
                                                     {
                                                         photo.HasError = true;
                                                         _presenter.ShowErrorAddingAttachment = true;
                                                         _presenter.AttachmentErrorMessage = RS.ONE_OR_MORE_IMAGES_FAILED_TO_LOAD;
                                                     }
                                                 }

                                                 // Both calls post to the dispatcher from the worker,
                                                 // so ProcessImages is queued before
                                                 // IsAddingAttachments is cleared.
                                                 BeginInvoke(() => _presenter.ProcessImages(photos));
                                                 SetIsAddingAttachments(false);
                                             });
            }
        }

        /// <summary>
        /// Goes through BeginInvoke so it can be called from either thread.
        /// </summary>
        private void SetIsAddingAttachments(bool val)
        {
            BeginInvoke(() => { _presenter.IsAddingAttachments = val; });
        }

        /// <summary>
        /// Runs the action inline when already on the UI thread or when there is no dispatcher.
        /// Otherwise it posts the action asynchronously, so the caller does not wait; a null action
        /// is not posted.
        /// </summary>
        private void BeginInvoke(Action action)
        {
            if (Dispatcher == null || Dispatcher.CheckAccess()) //should be invoking on the main thread
            {
                SysAction.RunAction(action);
                return;
            }

            if (action != null) Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Sound files are read on a thread-pool thread into a name-to-bytes map handed to
        /// ProcessSounds. Here the busy flag is set from the worker, so it is posted rather than
        /// applied at once.
        /// </summary>
        private void _soundLoadButton_OnClick(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = FILTER_SOUNDS;
            dlg.Multiselect = true;

            if (dlg.ShowDialog() == true)
            {
                var fileList = from fileName in dlg.FileNames
                               select new FileInfo(fileName);

                ThreadPool.QueueUserWorkItem(state =>
                {
                    SetIsAddingAttachments(true);
                    var fileNameAndBytesDictionary = new Dictionary<string, byte[]>();

                    foreach (var file in fileList)
                    {
                        // The key drops the extension, so a.wav and a.mp3 count as the same name;
                        // only the first in the dialog's list is kept.
                        string fileName = Path.GetFileNameWithoutExtension(file.Name);

                        using(FileStream fs = file.OpenRead())
                        {
                            //if there are two sound files with the same name only take the first
                            if(fileNameAndBytesDictionary.ContainsKey(fileName)) continue;

                            //Must be less than 30 MB
                            if (fs.Length > 1024*1024*30)
                            {
                                // 1024*1024*30 is 31,457,280 bytes; a larger file is skipped and
                                // only the error message is posted to the presenter.
                                BeginInvoke(() =>
                                {
                                    _presenter.ShowErrorAddingAttachment = true;
                                    _presenter.AttachmentErrorMessage = RS.ONE_OR_MORE_SOUND_FILES_WAS_TOO_LARGE;
                                });
                            }
                            else
                            {
                                using (var reader = new BinaryReader(fs))
                                {
                                    // Sizes are capped at 30 MB above, so the checked int cast
                                    // stays in range.
                                    fileNameAndBytesDictionary.Add(fileName, reader.ReadBytes(checked((int)fs.Length)));
                                }
                            }
                        }

                    }

                    // Queued before the busy flag is cleared, so the flag drops after the sounds
                    // are processed.
                    BeginInvoke(() => 
                    {_presenter.ProcessSounds(fileNameAndBytesDictionary);});
                    SetIsAddingAttachments(false);
                });
            }
        }

        /// <summary>
        /// Each click or media failure reloads the note's sound into _mediaStream and moves through
        /// three stages: play from an mp3 temp file, then from a wav temp file, then offer to save
        /// the sound to disk.
        /// </summary>
        private void OnPlayClicked(object sender, RoutedEventArgs e)
        {
            var sound = _presenter.CurrentNote.SoundData;
            if (sound == null) return;

            if (sound != null)
            {
                _mediaStream = new MemoryStream(sound);
            }

            //Note: _reset is cleared after MediaState failed to handle mp3s
            if (_reset) CleanupMediaFile();
            
            //Note: If there is no TempFile assume the loaded file is an mp3, save it to temp and play it
            if (_mediaTempFile == null)
            {
                // Manual lets Play be called directly on the media element.
                _soundMedia.LoadedBehavior = MediaState.Manual;
                SaveStreamToTempFile("mp3");
                _soundMedia.Source = new Uri(_mediaTempFile, UriKind.RelativeOrAbsolute);
                _soundMedia.Play();
            }
            else
            {
                //Note: If the tempfile has the extension of mp3 assume it failed to play, load wav
                if (_mediaTempFile.EndsWith("mp3"))
                {
                    // SaveStreamToTempFile removes the failed mp3 file before writing the same
                    // bytes under a wav extension.
                    SaveStreamToTempFile("wav");
                    _soundMedia.Source = new Uri(_mediaTempFile, UriKind.RelativeOrAbsolute);
                    _soundMedia.Play();
                }
                else
                {
                    //Note: After two MediaState failures, ask the user to save the file
                    try
                    {
                        // Any exception from the dialog or the copy is swallowed, so the click
                        // just ends.
                        SaveFileDialog saveDialog = new SaveFileDialog();
                        saveDialog.FileName = "sound";
                        if (saveDialog.ShowDialog() != true) return;

                        using (Stream stream = saveDialog.OpenFile())
                        {
                            // Rewinding makes the copy start at the first byte whatever the
                            // stream's position.
                            _mediaStream.Position = 0;
                            _mediaStream.CopyTo(stream);
                            stream.Close();
                        }
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Writes all of _mediaStream to a new GUID-named file under the temp path with the given
        /// extension, and records it in _mediaTempFile. Any previous temp file is removed first, so
        /// only one is tracked. With no stream, an empty file is created.
        /// </summary>
        private void SaveStreamToTempFile(string extension)
        {
            CleanupMediaFile();

            string file = System.IO.Path.Combine(Core.Data.Paths.TempPath, Guid.NewGuid() + "." + extension);

            using (var fileStream = File.Create(file))
            {
                if (_mediaStream != null)
                {
                    _mediaStream.Seek(0, SeekOrigin.Begin);
                    _mediaStream.CopyTo(fileStream);
                }
            }
            _mediaTempFile = file;
        }

        /// <summary>
        /// Stopping the player and clearing its source before the delete detaches the file from
        /// playback; with no temp file nothing happens.
        /// </summary>
        private void CleanupMediaFile()
        {
            if (_mediaTempFile != null)
            {
                _soundMedia.Stop();
                _soundMedia.Source = null;

                SafeDelete(_mediaTempFile);
                _mediaTempFile = null;
            }
        }

        /// <summary>
        /// Any exception from the delete is swallowed, so a file that cannot be removed stays
        /// behind without stopping cleanup.
        /// </summary>
        private void SafeDelete(string file)
        {
            try
            {
                File.Delete(file);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts playback as soon as the source opens.
        /// </summary>
        private void _soundMedia_OnMediaOpened(object sender, RoutedEventArgs e)
        {
            _soundMedia.Play();
        }

        /// <summary>
        /// Clearing _reset keeps the failed temp file, so the next pass through OnPlayClicked sees
        /// its extension and moves to the next stage. _reset is not set back to true here.
        /// </summary>
        private void _soundMedia_OnMediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            _reset = false;
            OnPlayClicked(new object(), new RoutedEventArgs());
        }

        /// <summary>
        /// Shows a warning box and runs onClosed whatever result the box closes with.
        /// </summary>
        private void ShowWarningMessage(string message, Action onClosed)
        {
            MessageBoxModel.MessageBoxDialogClosed selected = new MessageBoxModel.MessageBoxDialogClosed((result, m) =>
                                                                           {
                                                                               SysAction.RunAction(onClosed);
                                                                           });
            MessageBoxNew.Warning(this, message, selected);
        }
    }
}
