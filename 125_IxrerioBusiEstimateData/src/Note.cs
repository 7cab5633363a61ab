/*
 * Wraps one stored project item of note, image or sound type as a bindable model, then loads it,
 * tracks edits and writes it back. The constructor that takes an ItemDoc copies the fields for the
 * item's type, while the CreateNote that takes a group ID starts a blank note. Setters mark
 * HasChanges and report through OnChange, which goes through BeginInvoke, so when a Dispatcher is
 * set, notices raised off its thread are posted to it. Image and sound bytes are fetched lazily
 * from EstData on first read, and SaveNoteToTransferItem copies the state into a TransferItemDoc,
 * storing attachment bytes again when needed.
 */
namespace Ixrerio.Busi.EstimateData
{
    using System;
    using System.ComponentModel;
    using System.Windows.Threading;

    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.SystemDoc;
    using Res = Ixrerio.Data.Res;
    using Core.Data;
    using Core.Sys;

    public class Note : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Names passed to OnChange, telling listeners which property to read again.
        /// </summary>
        private const string PROPERTY_HAS_CHANGES = "HasChanges";
        private const string PROPERTY_RTF_DESCRIPTION = "RtfDescription";
        private const string PROPERTY_SUMMARY = "SummaryDescription";
        private const string PROPERTY_SUMMARY_FONT = "SummaryFontStyle";
        private const string PROPERTY_IMAGE_DATA = "ImageData";
        private const string PROPERTY_IMAGE_DATA_LOADING = "ImageDataLoading";
        private const string PROPERTY_SOUND_DATA = "SoundData";
        private const string PROPERTY_SOUND_DATA_LOADING = "SoundDataLoading";
        private const string PROPERTY_PLAY_SOUND_ENABLED = "PlaySoundEnabled";
        private const string PROPERTY_COVERAGE = "Coverage";
        private const string PROPERTY_TAKEN_BY = "TakenBy";
        private const string PROPERTY_IMAGE_NAME = "ImageName";
        private const string PROPERTY_SELECTED_DATE = "SelectedDate";
        private const string PROPERTY_HAS_IMAGE = "HasImage";
        private const string PROPERTY_HAS_ERROR = "HasError";

        /// <summary>
        /// SummaryDescription sets the summary font to italic when it falls back to a placeholder
        /// text, and to normal otherwise.
        /// </summary>
        private const string NORMAL_FONT_STYLE = "Normal";
        private const string ITALIC_FONT_STYLE = "Italic";

        /// <summary>
        /// Holds RTF text. For a line-break note it holds the stored text with its line-break
        /// formatting removed.
        /// </summary>
        private string _description = String.Empty;
        private Core.Data.AttachmentTypeEnum _noteType;
        /// <summary>
        /// Used for lazy attachment loads, for saving attachments and for expanding attached note
        /// text. EmptyNote leaves it null.
        /// </summary>
        private readonly EstData _estData;
        /// <summary>
        /// Written back as RefGrpID when the note is saved.
        /// </summary>
        private readonly int _groupId;
        private bool _isAttached;
        private bool _isInternal;
        private bool _hasChanges;
        private string _imagePath;                          // path of image binary file.
        private byte[] _imageData;                          // binary data of image.
        private string _summaryFontStyle = NORMAL_FONT_STYLE;
        private bool _hasError;
        private string _takenBy = string.Empty;
        private string _imageName = string.Empty;
        private Core.Sys.XWDateTime _selectedDate;
        private string _soundPath;
        private byte[] _soundData;
        /// <summary>
        /// Starts null. The constructor fills only CoverageID and SublimitCoverageID, and the
        /// Coverage setter keeps those IDs matched to this row.
        /// </summary>
        private CoverageDataRow _coverage;

        #endregion

        #region Accessors

        /// <summary>
        /// When set, BeginInvoke posts change notices raised on another thread to this dispatcher
        /// instead of running them at once.
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher { get; set; }

        #endregion

        /// <summary>
        /// Shared placeholder built by the parameterless constructor, so it has no EstData, ID 0
        /// and the default note type.
        /// </summary>
        public static readonly Note EmptyNote = new Note();

        #region Constructors

        private Note()
        {
        }

        /// <summary>
        /// Sets identity only. Type and content stay at defaults until a caller or the ItemDoc
        /// constructor fills them.
        /// </summary>
        private Note(EstData estData, int id, int previousId, int groupId)
        {
            _estData = estData;
            this.ID = id;
            this.PreviousID = previousId;
            _groupId = groupId;
        }

        /// <summary>
        /// If the GetNote, GetImage or GetSound call returns false, the type-specific fields stay
        /// at defaults, but the common fields at the end are still copied.
        /// </summary>
        private Note(EstData estData, ItemDoc noteItem, int id, int previousID) : this(estData, id, previousID, noteItem.GrpID)
        {
            switch (noteItem.Type)
            {
                case Ixrerio.Data.ProjDoc.ItemType.Note:
                    ItemNoteDoc noteItemDoc;
                    if (noteItem.GetNote(out noteItemDoc))
                    {
                        this.ItemNoteDoc = noteItemDoc;
                        _noteType = noteItemDoc.IsUsedAsLineBreak ? AttachmentTypeEnum.LineBreak : AttachmentTypeEnum.Note;
                        // The line-break case keeps the text without its line-break formatting. On
                        // save, the IsUsedAsLineBreak flag is rebuilt from NoteType.
                        _description = noteItemDoc.IsUsedAsLineBreak ? ItemNoteDoc.RemoveLineBreakFormattingFromText(noteItemDoc.Text) : noteItemDoc.Text;
                        this.CoverageID = noteItemDoc.CoverageID;
                        this.SublimitCoverageID = noteItemDoc.SublimitCoverage;
                        // The field is set directly, so loading does not mark the note changed.
                        _isInternal = noteItemDoc.InternalNote;
                    }
                    break;

                case Ixrerio.Data.ProjDoc.ItemType.Image:
                    ItemImageDoc imageItemDoc;
                    if (noteItem.GetImage(out imageItemDoc))
                    {
                        _noteType = AttachmentTypeEnum.Image;
                        _description = imageItemDoc.Desc;
                        _imagePath = imageItemDoc.GetImageFile(false);     // keep path only. binary data populated on-demand.
                        _selectedDate = imageItemDoc.DateTaken;
                        _takenBy = imageItemDoc.TakenBy;
                        // The image's display name is kept in the document's Type field, and
                        // SaveNoteToTransferItem writes it back there.
                        _imageName = imageItemDoc.Type;
                        this.CoverageID = imageItemDoc.CoverageID;
                        // Image and sound items carry no sublimit coverage, so it is forced to 0.
                        this.SublimitCoverageID = 0;
                    }
                    break;

                case Ixrerio.Data.ProjDoc.ItemType.Sound:
                    ItemSoundDoc soundItemDoc;
                    if (noteItem.GetSound(out soundItemDoc))
                    {
                        _noteType = AttachmentTypeEnum.Sound;
                        _description = soundItemDoc.Desc;
                        _soundPath = soundItemDoc.GetSoundFile(false);     // keep path only. binary data populated on-demand.
                        _selectedDate = soundItemDoc.DateTaken;
                        this.CoverageID = soundItemDoc.CoverageID;
                        this.SublimitCoverageID = 0;
                    }
                    break;
            }

            // These fields are copied for all three item types.
            _isAttached = noteItem.Attached;
            this.ItemAutoCreated = noteItem.ItemAutoCreated;
            this.SketchAlgorithmType = noteItem.SketchAlgorithmType;
            this.Availability = noteItem.Availability;
        }

        /// <summary>
        /// Returns null for any item type other than note, image or sound, so callers must check
        /// the result.
        /// </summary>
        [CanBeNull]
        public static Note CreateNote(EstData estData, ItemDoc item, int id, int previousID)
        {
            switch (item.Type)
            {
                case Ixrerio.Data.ProjDoc.ItemType.Note:
                case Ixrerio.Data.ProjDoc.ItemType.Image:
                case Ixrerio.Data.ProjDoc.ItemType.Sound:
                    // The note takes its ID from the item itself.
                    return new Note(estData, item, item.ID, previousID);

                default:
                    return null; // we want nothing to do with any other note type
            }
        }

        #endregion

        #region BeginInvoke

        /// <summary>
        /// Runs the action at once through SysAction.RunAction when there is no dispatcher or the
        /// caller is already on its thread. Otherwise it queues the action asynchronously, so the
        /// notice arrives after this call returns.
        /// </summary>
        private void BeginInvoke(Action action) {
            if (action == null) {
                return;
            }

            if (this.Dispatcher == null || this.Dispatcher.CheckAccess()) {
                SysAction.RunAction(action);
            }
            else {
                this.Dispatcher.BeginInvoke(action);
            }
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Setting IsAttached in the initializer runs its setter, so every note created here starts
        /// with HasChanges true. For example, previousId 5 gives IsAttached true, and previousId 0
        /// gives IsAttached false, with HasChanges true in both cases.
        /// </summary>
        public static Note CreateNote(EstData estData, int id, int previousId, int groupId)
        {
            Note newNote = new Note(estData, id, previousId, groupId)
            {
                IsNewNote = true,
                IsAttached = previousId > 0,
            };

            return newNote;
        }

        #endregion

        #region Accessors

        public Core.Data.AttachmentTypeEnum NoteType
        {
            get { return _noteType; }
            set
            {
                _noteType = value;
                this.HasChanges = true;
                // An empty property name tells PropertyChanged listeners that all properties may
                // have changed, because the summary, the type string and the save path all depend
                // on the type.
                this.OnChange(String.Empty);
            }
        }

        /// <summary>
        /// Maps the type to and from localized resource strings. The getter returns an empty string
        /// for unlisted types, and the setter ignores any string that matches none of the four
        /// resources.
        /// </summary>
        public string NoteTypeString
        {
            get
            {
                switch (this.NoteType)
                {
                    case AttachmentTypeEnum.Note:
                        return Res.RS.EDPL_NOTE;
                    case AttachmentTypeEnum.Image:
                        return Res.RS.REP_UI_PROP_IMAGE;
                    case AttachmentTypeEnum.Sound:
                        return Res.RS.NOTE_TYPE_SOUND;
                    case AttachmentTypeEnum.LineBreak:
                        return Res.RS.LINE_BREAK;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                if (value == Res.RS.EDPL_NOTE)
                {
                    this.NoteType = AttachmentTypeEnum.Note;
                }
                else if (value == Res.RS.REP_UI_PROP_IMAGE)
                {
                    this.NoteType = AttachmentTypeEnum.Image;
                }
                else if (value == Res.RS.NOTE_TYPE_SOUND)
                {
                    this.NoteType = AttachmentTypeEnum.Sound;
                }
                else if (value == Res.RS.LINE_BREAK)
                {
                    this.NoteType = AttachmentTypeEnum.LineBreak;
                }
            }
        }

        public bool IsNewNote { get; set; }
        public int ID { get; private set; }
        public ItemNoteDoc ItemNoteDoc { get; set; }
        public int PreviousID { get; private set; }

        /// <summary>
        /// Marks the note changed but raises no IsAttached notice of its own. HasChanges raises
        /// only its own notice.
        /// </summary>
        public bool IsAttached
        {
            get { return _isAttached; }
            set
            {
                _isAttached = value;
                this.HasChanges = true;
            }
        }

        public bool IsInternal
        {
            get { return _isInternal; }
            set
            {
                _isInternal = value;
                this.HasChanges = true;
            }
        }

        /// <summary>
        /// Raises its notice on every assignment, even when the value is the same.
        /// </summary>
        public bool HasChanges
        {
            get { return _hasChanges; }
            set
            {
                _hasChanges = value;
                this.OnChange(PROPERTY_HAS_CHANGES);
            }
        }

        /// <summary>
        /// SummaryDescription is derived from this text, so both notices are raised, and only when
        /// the text really differs.
        /// </summary>
        public string RtfDescription
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    this.HasChanges = true;
                    this.OnChange(PROPERTY_RTF_DESCRIPTION);
                    this.OnChange(PROPERTY_SUMMARY);
                }
            }
        }

        public ItemAutoCreatedType ItemAutoCreated { get; set; }

        public Core.Data.Estimation.ItemAvailabilityType Availability { get; set; }

        public int SketchAlgorithmType { get; set; }

        public string PlainText
        {
            get
            {
                return RtfParser.PlainTextFromRtf(this.RtfDescription);
            }
        }

        /// <summary>
        /// Takes the first non-empty line of the plain text, expanding it from the previous line
        /// item when the note is attached to one. For example, "\n\nRoof leak\nSee photo" splits
        /// into ["Roof leak", "See photo"] and gives "Roof leak". Text made only of whitespace,
        /// such as "   ", stays whitespace and falls back to a placeholder.
        /// </summary>
        public string SummaryDescription
        {
            get
            {
                var originalNoteText = RtfParser.PlainTextFromRtf(this.RtfDescription);
                string noteText;
                if (_estData != null && this.PreviousID != 0 && this.IsAttached) {
                    // sub data in.
                    noteText = _estData.ExpandNoteFromLineItem(originalNoteText, this.PreviousID);
                } else {
                    noteText = originalNoteText;
                }
                // Splitting on both "\r\n" and "\n" handles either line ending. RemoveEmptyEntries
                // skips leading blank lines.
                var lines = noteText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // The font is reset on every read, so a placeholder's italic style does not carry
                // over once real text exists.
                _summaryFontStyle = NORMAL_FONT_STYLE;
                var value = lines.Length > 0 ? lines[0] : noteText;

                if (string.IsNullOrWhiteSpace(value))
                {
                    switch (this.NoteType)
                    {
                        case (AttachmentTypeEnum.Note):
                            value = Res.RS.NOTE_EMPTY_NOTE;
                            break;
                        case (AttachmentTypeEnum.Image):
                            // Prefers the image name, then an attached-image label when bytes
                            // exist, then an empty-image label. Reading ImageData here can start
                            // its lazy load.
                            value = !String.IsNullOrEmpty(this.ImageName) ? this.ImageName :
                                this.ImageData != null ? Res.RS.NOTE_ATTACHED_IMAGE : Res.RS.NOTE_EMPTY_IMAGE_NOTE;
                            break;
                        case (AttachmentTypeEnum.Sound):
                            // Reading SoundData can start its lazy load. The load's callback
                            // raises a SummaryDescription notice, so this placeholder is computed
                            // again once the bytes arrive.
                            value = this.SoundData != null ? Res.RS.NOTE_ATTACHED_SOUND : Res.RS.NOTE_EMPTY_SOUND_NOTE;
                            break;
                    }
                    _summaryFontStyle = ITALIC_FONT_STYLE;
                }
                // Raised on every read because the font style is only recalculated inside this
                // getter.
                this.OnChange(PROPERTY_SUMMARY_FONT);
                return value;
            }
        }

        public string SummaryFontStyle
        {
            get
            {
                return _summaryFontStyle;
            }
        }

        public string TakenBy
        {
            get { return _takenBy; }
            set
            {
                _takenBy = value;
                this.HasChanges = true;
                this.OnChange(PROPERTY_TAKEN_BY);
            }
        }

        public string ImageName
        {
            get { return _imageName; }
            set
            {
                _imageName = value;
                this.HasChanges = true;
                this.OnChange(PROPERTY_SUMMARY);
                this.OnChange(PROPERTY_IMAGE_NAME);
            }
        }

        /// <summary>
        /// Returns null while a load is pending. Completion is reported through the ImageData,
        /// ImageDataLoading and HasImage notices, not through this return value.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                // if path exists but data does not, create data and notify UI when ready.
                if (_imageData == null && !String.IsNullOrEmpty(_imagePath))
                {
                    _estData.GetAttachment(_imagePath, bytes =>
                    {
                        // A missing result becomes an empty array, so ImageDataLoading turns false
                        // while HasImage stays false.
                        _imageData = bytes ?? new byte[] { };
                        this.OnChange(PROPERTY_IMAGE_DATA);
                        this.OnChange(PROPERTY_IMAGE_DATA_LOADING);
                        this.OnChange(PROPERTY_HAS_IMAGE);
                    });
                }
                return _imageData;
            }
            // Leaves _imagePath unchanged. Because HasChanges is set, the next save writes these
            // bytes to a new image file.
            set
            {
                _imageData = value;
                this.HasChanges = true;
                this.OnChange(PROPERTY_IMAGE_DATA);
                this.OnChange(PROPERTY_IMAGE_DATA_LOADING);
                this.OnChange(PROPERTY_HAS_IMAGE);
            }
        }

        public bool HasError {
            get { return _hasError; }
            set {
                _hasError = value;
                this.OnChange(PROPERTY_HAS_ERROR);
            }
        }

         /// <summary>
         /// Reads the field directly, so checking for an image never starts a load.
         /// </summary>
         public bool HasImage {
             get { return _imageData != null && _imageData.Length > 0; }
         }

        /// <summary>
        /// True when an image path exists but no bytes have arrived yet. It reads the field, so it
        /// never starts a load.
        /// </summary>
        public bool ImageDataLoading { get { return !string.IsNullOrEmpty(_imagePath) && _imageData == null; } }

        public XWDateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                this.HasChanges = true;
                this.OnChange(PROPERTY_SELECTED_DATE);
            }
        }

        public byte[] SoundData
        {
            get
            {
                // if path exists but data does not, create data and notify UI when ready.
                if (_soundData == null && !String.IsNullOrEmpty(_soundPath)) {
                    _estData.GetAttachment(_soundPath, bytes =>
                    {
                        // A missing result is stored as an empty array, not null, so SoundDataLoading
                        // reports false and the next read of SoundData does not start another load.
                        _soundData = bytes ?? new byte[] { };
                        this.OnChange(PROPERTY_SOUND_DATA);
                        this.OnChange(PROPERTY_SOUND_DATA_LOADING);
                        this.OnChange(PROPERTY_SUMMARY);
                        this.OnChange(PROPERTY_PLAY_SOUND_ENABLED);
                    });
                }
                return _soundData;
            }
            set
            {
                _soundData = value;
                this.HasChanges = true;
                this.OnChange(PROPERTY_SOUND_DATA);
                this.OnChange(PROPERTY_SOUND_DATA_LOADING);
                this.OnChange(PROPERTY_SUMMARY);
            }
        }

        /// <summary>
        /// Unlike ImageDataLoading, this reads the SoundData property, so asking whether sound is
        /// loading can itself start the load.
        /// </summary>
        public bool SoundDataLoading { get { return !string.IsNullOrEmpty(_soundPath) && this.SoundData == null; } }

        /// <summary>
        /// Filled from the stored document on load and reset by the Coverage setter. A null
        /// coverage gives 0.
        /// </summary>
        public int CoverageID { get; internal set; }
        public int SublimitCoverageID { get; internal set; }
        public CoverageDataRow Coverage
        {
            get { return _coverage; }
            set
            {
                // The same reference leaves the state unchanged, with no change mark and no
                // notice.
                if (_coverage == value)
                {
                    return;
                }

                // Marks a change unless this assignment sets a coverage where there was none
                // before. That case is the initial lookup of the stored coverage, not a user edit.
                // For example, null to a row leaves HasChanges as it was, a row to another row sets
                // it true, and a row to null sets it true.
                this.HasChanges = this.HasChanges || (_coverage != null) || (value == null);

                _coverage = value;
                // For example, a row with CoverageID 7 and SubCoverageID 3 sets the IDs to 7 and
                // 3, while null sets both to 0.
                this.CoverageID = _coverage != null ? _coverage.CoverageID : 0;
                this.SublimitCoverageID = _coverage != null ? _coverage.SubCoverageID : 0;

                OnChange(PROPERTY_COVERAGE);
            }
        }

        #endregion

        /// <summary>
        /// Writes the fields shared by every type first, then fills only the sub-document that
        /// matches NoteType and sets the transfer item's type to match.
        /// </summary>
        public void SaveNoteToTransferItem([NotNull]TransferItemDoc transferItemDoc)
        {
            transferItemDoc.Attached = this.IsAttached;
            transferItemDoc.ItemAutoCreated = this.ItemAutoCreated;
            transferItemDoc.SketchAlgorithmType = this.SketchAlgorithmType;
            transferItemDoc.Availability = this.Availability;
            transferItemDoc.RefGrpID = _groupId;
            // For Note and LineBreak this flag is overwritten below from NoteType. For image and
            // sound types, this line is the only place it is set.
            if (this.ItemNoteDoc != null && this.ItemNoteDoc.IsUsedAsLineBreak) {
                transferItemDoc.ItemNote.IsUsedAsLineBreak = true;
            }
            switch (this.NoteType)
            {
                case AttachmentTypeEnum.Note:
                case AttachmentTypeEnum.LineBreak:
                    transferItemDoc.ItemNote.Text = this.RtfDescription;
                    transferItemDoc.ItemNote.InternalNote = this.IsInternal;
                    // With no coverage row, the note's coverage IDs are not written here.
                    if (this.Coverage != null) {
                        transferItemDoc.ItemNote.CoverageID = this.Coverage.CoverageID;
                        transferItemDoc.ItemNote.SublimitCoverage = this.Coverage.SubCoverageID;
                    }
                    transferItemDoc.Type = Jalterel.Core.Project.TransferItemType.Note;
                    transferItemDoc.ItemNote.IsUsedAsLineBreak = this.NoteType == AttachmentTypeEnum.LineBreak;
                    break;
                case AttachmentTypeEnum.Image:
                    var itemImage = transferItemDoc.ItemImage;
                    itemImage.Desc = this.RtfDescription;
                    itemImage.TakenBy = this.TakenBy;
                    itemImage.DateTaken = this.SelectedDate;

                    // if there is a newly added image, or it is updated, need to set new image file.
                    if (this.ImageData != null)
                    {
                        // Any edit, even to TakenBy alone, sets HasChanges and causes the image to
                        // be stored again. The new path is kept so that later saves refer to it.
                        if (String.IsNullOrEmpty(_imagePath) || this.HasChanges)
                        {
                            _imagePath = itemImage.GetImageFile(true);
                            _estData.SetAttachment(_imagePath, this.ImageData);
                        }
                        else
                        {
                            // keep original image.
                            itemImage.SetImageFile(_imagePath);
                        }
                    }
                    // The image name goes back into the document's Type field, mirroring how the
                    // constructor read it.
                    itemImage.Type = this.ImageName;
                    transferItemDoc.Type = Jalterel.Core.Project.TransferItemType.Image;
                    break;
                case AttachmentTypeEnum.Sound:
                    var itemSound = transferItemDoc.ItemSound;
                    itemSound.Desc = this.RtfDescription;
                    itemSound.DateTaken = this.SelectedDate;

                    // if there is a newly added sound, or it is updated, need to set new sound file.
                    if (this.SoundData != null)
                    {
                        // As with images, the sound is rewritten when there is no stored path or
                        // any edit was made. Otherwise the record keeps pointing at the existing file.
                        if (String.IsNullOrEmpty(_soundPath) || this.HasChanges)
                        {
                            _soundPath = (itemSound).GetSoundFile(true);
                            _estData.SetAttachment(_soundPath, this.SoundData);
                        }
                        else
                        {
                            // keep original sound.
                            (itemSound).SetSoundFile(_soundPath);
                        }
                    }
                    transferItemDoc.Type = Jalterel.Core.Project.TransferItemType.Sound;
                    break;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each call queues its own notice through BeginInvoke, so several notices from one setter
        /// arrive in the order they were raised.
        /// </summary>
        private void OnChange(string name)
        {
            BeginInvoke(() =>
            {
                // The handler is read inside the action, so the notice reaches whoever is
                // subscribed when the action runs, not when OnChange was called.
                var eh = this.PropertyChanged;
                if (eh != null)
                {
                    eh(this, new PropertyChangedEventArgs(name));
                }
            });
        }

        #endregion
    }
}
