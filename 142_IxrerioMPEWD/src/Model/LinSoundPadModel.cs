/*
 * Drives a pad that attaches a sound clip, a taken date and a rich-text description to a transfer
 * item. SetPadData loads the item and keeps a snapshot of its sound doc, which IsChanged later
 * compares against. FileClicked loads a file's bytes into the item. PlaySoundClicked plays those
 * bytes through a temporary .WAV file. OkClicked validates the date, then SaveData writes the date
 * and description into a new sound doc that replaces the item's. Every bound property setter
 * reports its name through PropertyChanged.
 */
using System;
using System.IO;
using System.Media;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.MP.EWD.Model
{
    public class LinSoundPadModel : IModel, IAttachPadModel
    {
        #region Fields

        /// <summary>
        /// Shared with the description editor model and supplies the profile code for the usage
        /// count in OkClicked.
        /// </summary>
        private IXm8State _xm8State;

        private TransferItemDoc _trItem;
        /// <summary>
        /// Baseline taken by SetPadData; IsChanged dereferences it, so SetPadData must run before
        /// IsChanged is read.
        /// </summary>
        private ItemSoundDoc _initSoundDoc;

        private RtfEditorModel _soundDescriptionModel;
        private RtfEditorPresenter _soundDescriptionPresenter;

        /// <summary>
        /// Edited description text; SaveData writes it back only when it is non-null and differs
        /// from the stored description.
        /// </summary>
        private String _rtfContent;
        private Boolean _playButtonEnabled;
        private Boolean _okButtonEnabled;

        private XWDateTime _selectedDate;

        #endregion

        #region Public properties

        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        public Action CancelItem { get; set; }

        public Action<Boolean, TransferItemDoc> AcceptItem { get; set; }

        /// <summary>
        /// Optional; when null, OkClicked skips date validation entirely.
        /// </summary>
        public ValidateDateDelegate ValidateDate;

        public Action<String> ShowWarning;
        public Action<String> ShowSeriousError;
        #endregion

        #region Constructors

        public LinSoundPadModel(IXm8State xm8State, TransferItemDoc trItem, Boolean readOnly)
        {
            _xm8State = xm8State;
            _trItem = trItem;

            this.IsReadOnly = readOnly;

            // Play starts enabled only if the item already holds sound bytes; FileClicked enables
            // it after loading a file.
            this.PlayButtonEnabled = (_trItem.ItemSound.Sound != null);

            this.SoundDescriptionModel = new RtfEditorModel(_xm8State);
            this.SoundDescriptionPresenter = new RtfEditorPresenter(this.SoundDescriptionModel);

        }

        #endregion

        #region Public properties

        public RtfEditorModel SoundDescriptionModel
        {
            get { return _soundDescriptionModel; }
            private set { _soundDescriptionModel = value; }
        }

        public RtfEditorPresenter SoundDescriptionPresenter
        {
            get { return _soundDescriptionPresenter; }
            private set { _soundDescriptionPresenter = value; }
        }

        internal Boolean IsReadOnly { get; private set; }

        internal String RtfContent { get { return _rtfContent; } set { _rtfContent = value; OnChange("RtfContent"); } }
        internal Boolean PlayButtonEnabled { get { return _playButtonEnabled; } set { _playButtonEnabled = value; OnChange("PlayButtonEnabled"); } }
        internal Boolean OkButtonEnabled { get { return _okButtonEnabled; } set { _okButtonEnabled = value; OnChange("OkButtonEnabled"); } }
        public XWDateTime SelectedDate
        {
            get { return _selectedDate; }
            set { _selectedDate = value; OnChange("SelectedDate"); }
        }

        #endregion

        private void OnChange(string prop)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot produce a null invocation.
            OnPropertyChangedDelegate handler = PropertyChanged;
            if (handler != null)
                handler(prop);

        }

        private void SafeWarningMessageCall(String warning)
        {
            Action<String> warn = ShowWarning;
            if (warn != null)
                warn(warning);
        }

        /// <summary>
        /// Builds the name from the current tick count in hex and bumps the count until no such
        /// file exists; if "1A.WAV" is taken, "1B.WAV" is tried next.
        /// </summary>
        private static String GetTempFilename()
        {
            String dirName = Paths.TempPath;
            long ticks = DateTime.Now.Ticks;
            String filename;

            // Make sure the file does not exist in the directory
            while (true)
            {
                filename = Path.Combine(dirName, ticks.ToString("X") + ".WAV");
                if (!File.Exists(filename)) break;

                ticks++;
            }

            return filename;
        }

        /// <summary>
        /// Starts from an empty doc and copies the existing one only for Sound-type items, so data
        /// from other item types is not carried over.
        /// </summary>
        void SaveData()
        {
            // Take a strong local copy of sound doc
            ItemSoundDoc itemSoundDoc = new ItemSoundDoc();

            // Copy the existing sound doc
            if (_trItem.Type == Jalterel.Core.Project.TransferItemType.Sound)
                itemSoundDoc.Assign(_trItem.ItemSound);
               
            // Just file date back in
            itemSoundDoc.DateTaken = SelectedDate;

            if (RtfContent != null && RtfContent != itemSoundDoc.Desc)
            {
                itemSoundDoc.Desc = RtfContent;
            }

            // now set copy to live object
            _trItem.ItemSound = itemSoundDoc;
        }

        public void SetPadData(TransferItemDoc trItem)
        {
            _trItem = trItem;

            ItemSoundDoc itemSoundDoc = _trItem.ItemSound;

            // A non-positive tick count leaves SelectedDate at whatever it held before.
            if (itemSoundDoc.DateTaken.Ticks > 0)
            {
                SelectedDate = itemSoundDoc.DateTaken;
            }

            // Description
            RtfContent = itemSoundDoc.Desc;

            // The snapshot is taken after RtfContent and SelectedDate are set from the same doc,
            // so a freshly loaded pad reports no change.
            _initSoundDoc = new ItemSoundDoc(itemSoundDoc);
        }

        /// <summary>
        /// Callbacks are cleared before saving, so no accept or cancel can fire once the pad has
        /// been flushed.
        /// </summary>
        public void FlushData()
        {
            AcceptItem = null;
            CancelItem = null;
            SaveData();
        }

        public Boolean IsChanged
        {
            get
            {
                // A MinValue snapshot date is compared as null, to match a SelectedDate that
                // SetPadData never assigned.
                XWDateTime maxValue = (this._initSoundDoc.DateTaken == XWDateTime.MinValue) ? null : this._initSoundDoc.DateTaken;

                return ((RtfContent != _initSoundDoc.Desc)
                     || (_selectedDate != maxValue));
            }
        }

        public void CancelClicked()
        {
            Action act = CancelItem;
            if (act != null)
                act();
        }

        public void OkClicked()
        {
            ((ImageDoc)_trItem.ItemImage).DateTaken = SelectedDate; 
            // A failed validation shows its message and returns before anything is saved.
            if (ValidateDate != null)
            {
                string errMsg;
                if (!ValidateDate(RS.DATE_TAKEN, out errMsg))
                {
                    SafeWarningMessageCall(errMsg);
                    return;
                }
            }

            // Without sound bytes the item is not accepted, and a warning is shown instead.
            if (_trItem.ItemSound.Sound != null)
            {
                SaveData();

                Action<Boolean, TransferItemDoc> act = AcceptItem;
                // AcceptItem receives false and the updated item, and the feature usage is counted
                // only on this path.
                if (act != null)
                    act(false, _trItem);

                Core.Data.UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.LinAttachmentSound, _xm8State.ProfileCode);
            }
            else
            {
                SafeWarningMessageCall(RS.LIN_PAD_SOUND_WARNING);
            }

        }

        /// <summary>
        /// Errors from reading the file propagate. For Sound-type items only the bytes are replaced
        /// and the rest of the existing doc is kept.
        /// </summary>
        internal void FileClicked(string filename)
        {
            byte[] sound;
            GetSound(filename, out sound);

            ItemSoundDoc itemSoundDoc = new ItemSoundDoc();

            // Copy the existing sound doc
            if (_trItem.Type == Jalterel.Core.Project.TransferItemType.Sound)
                itemSoundDoc.Assign(_trItem.ItemSound);

            itemSoundDoc.Sound = sound;


            _trItem.ItemSound = itemSoundDoc;
            PlayButtonEnabled = true;
        }

        internal void GetSound(string filename, out byte[] sound)
        {
            //read in the file contents
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader binaryReader = new BinaryReader(fileStream))
                {
                    // Reads the whole stream in one call, sized from its length.
                    sound = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);

                }
            }
        }

        /// <summary>
        /// PlaySync blocks until the clip ends. The finally block deletes the temp file even if
        /// playback throws, and the play count is incremented only when playback returns normally.
        /// </summary>
        internal void PlaySoundClicked()
        {
            ItemSoundDoc itemSoundDoc = _trItem.ItemSound;
            if (itemSoundDoc.Sound != null)
            {
                String filename = GetTempFilename();
                // CreateNew throws if a file with that name appeared after GetTempFilename checked
                // for it.
                FileStream fs = new FileStream(filename, FileMode.CreateNew);
                fs.Write(itemSoundDoc.Sound, 0, itemSoundDoc.Sound.Length);
                fs.Close();
                try
                {
                    using (SoundPlayer player = new SoundPlayer(filename))
                    {
                        player.PlaySync();
                    }
                }
                finally
                {
                    File.Delete(filename);
                }
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.LinAttachmentSoundPlay);
            }
            else
                SafeWarningMessageCall(RS.EWD2_NO_SOUND);
        }

        #region Delegate function types

        internal delegate void OnPropertyChangedDelegate(string propertyName);

        /// <summary>
        /// Returns false together with a message to stop OkClicked from accepting the item.
        /// </summary>
        public delegate bool ValidateDateDelegate(string dateDesc, out string errorMessage);
        #endregion

    }
}
