/*
 * Holds the state behind an attachment pad for an estimate item: a transfer item that is a note,
 * image or sound, plus the bindable flags for the type picker, the attach box, the internal-note
 * box and the coverage picker, each reported through PropertyChanged. The constructor fills the
 * coverage list, calls SetPadData, reruns the type-change logic and then fills the type list.
 * SetPadData is the central step: it builds or refreshes a sub-model matching the item type and
 * wires that sub-model's accept and cancel events to this model's actions. It then decides whether
 * the item may attach to an earlier pricing item, and syncs availability and coverage. Picking
 * another type while a different pad holds unsaved changes raises ShowYesNoQuestion, and
 * YesNoQuestionClosed either runs the process hook for the new type or restores the earlier
 * selection.
 */
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using ProjItemType = Ixrerio.Data.ProjDoc.ItemType;

namespace Ixrerio.MP.EWD.Model
{
    public class LinAttachPadModel : IModel
    {
        #region Enums

        /// <summary>
        /// The values follow the order in which SetAttachmentTypeList adds its display strings, so
        /// the position of a string in AttachmentTypes equals its enum value: "Sound File" is at
        /// index 2, which is Sound.
        /// </summary>
        public enum AttachmentTypeEnum
        {
            Note = 0,
            Image = 1,
            Sound = 2,
            LineBreak = 3
        }

        #endregion Enums

        #region Delegates

        /// <summary>
        /// Receives the name of the property that changed; OnChange is the only caller.
        /// </summary>
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        #endregion Delegates

        #region Public Constructors

        public LinAttachPadModel(Ixrerio.Busi.EDPL.EDPL edpl, TransferItemDoc trItem, bool insertMode, bool isModal, int prevItemID)
        {
            // While _initializing is true, the ReadOnly setter applies its dependent flags even
            // when the value does not change; it is cleared once construction ends.
            _initializing = true;
            _estDataPriceList = edpl;
            _trItem = trItem;
            _insertMode = insertMode;
            _isModal = isModal;
            _prevItemID = prevItemID;
            _parentHandleSet = false;
            // The pad starts read-only, so the attach box and the internal-note box are disabled
            // until a caller clears this.
            ReadOnly = true;
            Visible = true;
            // The coverage list is filled before SetPadData, so any coverage change it makes
            // during construction searches the estimate's coverages.
            SetCoverageList();
            // _trItem already equals trItem here, but _currentModel is still null, so SetPadData
            // takes its first branch and builds a sub-model. The hooks below are not yet assigned
            // at this point, so the new sub-model is wired with whatever values they hold now.
            SetPadData(_trItem, _prevItemID, false);
            SelectedAttachmentTypeChanged();
            // The attachment-type list is filled after SetPadData.
            SetAttachmentTypeList();
            _initializing = false;
        }

        #endregion Public Constructors

        #region Actions

        /// <summary>
        /// Hooks the owning presenter fills in; this model only invokes them or forwards them to
        /// sub-models. AddMultipleImages, AcceptItem and CancelItem are subscribed by value when a
        /// sub-model is built, so a handler assigned later reaches only sub-models built after it.
        /// </summary>
        public LinImagePadModel.AddMultipleImagesDelegate AddMultipleImages;
        public Func<TransferItemDoc> ProcessImage;
        public Action ProcessNote;
        public Action ProcessSound;
        public Action ClearPresenters;
        internal Action InitSubPresenter;
        public Action<string> ShowYesNoQuestion;
        internal Action<bool, TransferItemDoc> AcceptItem;
        internal Action CancelItem;

        #endregion Actions

        #region Properties

        /// <summary>
        /// Each setter passes its own property name here through OnChange.
        /// </summary>
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        private EstData EstData
        {
            get
            {
                return _estDataPriceList.ED;
            }
        }

        private Ixrerio.Interface.ITables.IXm8State Xm8State
        {
            get
            {
                return EstData.Xm8State;
            }
        }

        internal LinNotePadModel NotePadModel { get; set; }

        internal LinImagePadModel ImagePadModel { get; set; }

        internal LinSoundPadModel SoundPadModel { get; set; }

        /// <summary>
        /// _parentHandleSet records that a handle was assigned, so SetPadData passes it to a new
        /// image sub-model only after the presenter has set it.
        /// </summary>
        public IntPtr ParentHandle
        {
            get
            {
                return _parentHandle;
            }
            set
            {
                _parentHandle = value;
                _parentHandleSet = true;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                // Skips a repeated value, except during construction, so that the dependent flags
                // are set once at the start.
                if (_readOnly == value && !_initializing)
                {
                    return;
                }

                _readOnly = value;
                // The type picker follows ReadOnly; the attach box and the internal-note box follow
                // its inverse; the attach text goes back to the plain label with no item code.
                TypeReadOnly = _readOnly;
                AttachEnabled = !_readOnly;
                AttachText = RS.EWD2_ATTACH_TO_PREV_ITEM;
                InternalEnabled = !_readOnly;
                OnChange("ReadOnly");
            }
        }

        /// <summary>
        /// These three flags come from the selected type, not from the item type; selecting
        /// LineBreak makes all three false.
        /// </summary>
        internal bool NotePadVisible
        {
            get
            {
                return _selectedAttachmentTypeIndex == AttachmentTypeEnum.Note;
            }
        }

        internal bool ImagePadVisible
        {
            get
            {
                return _selectedAttachmentTypeIndex == AttachmentTypeEnum.Image;
            }
        }

        internal bool SoundPadVisible
        {
            get
            {
                return _selectedAttachmentTypeIndex == AttachmentTypeEnum.Sound;
            }
        }

        internal bool CoverageTypeVisible
        {
            get
            {
                return _coverageTypeVisible;
            }
            set
            {
                _coverageTypeVisible = value;
                OnChange("CoverageTypeVisible");
            }
        }

        internal bool CheckInternalVisible
        {
            get
            {
                return _checkInternalVisible;
            }
            set
            {
                _checkInternalVisible = value;
                OnChange("CheckInternalVisible");
            }
        }

        public ObservableCollection<string> AttachmentTypes { get; set; }

        /// <summary>
        /// The setter always reruns SelectedAttachmentTypeChanged, even for an unchanged value, so
        /// assigning it can prompt the user or run a process hook.
        /// </summary>
        public AttachmentTypeEnum SelectedAttachmentTypeIndex
        {
            get
            {
                return _selectedAttachmentTypeIndex;
            }
            set
            {
                _selectedAttachmentTypeIndex = value;
                SelectedAttachmentTypeChanged();
                OnChange("SelectedAttachmentTypeIndex");
            }
        }

        public List<CoverageDataRow> CoverageTypes { get; set; }

        public string CoverageDisplayMember { get; set; }

        public int SelectedCoverageTypeIndex
        {
            get
            {
                return _selectedCoverageTypeIndex;
            }
            set
            {
                _selectedCoverageTypeIndex = value;
                OnChange("SelectedCoverageTypeIndex");
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                OnChange("Visible");
            }
        }

        /// <summary>
        /// Setting this writes the flag into _trItem.Attached through SetupCoverage, may copy the
        /// parent's coverage, and recomputes the item's availability.
        /// </summary>
        public bool AttachChecked
        {
            get
            {
                return _attachChecked;
            }
            set
            {
                _attachChecked = value;
                SetupCoverage();
                SetNoteAvailability(value);
                OnChange("AttachChecked");
            }
        }

        /// <summary>
        /// Alias for InternalChecked.
        /// </summary>
        public bool InternalNote
        {
            get
            {
                return InternalChecked;
            }
            set
            {
                InternalChecked = value;
            }
        }

        /// <summary>
        /// Writes straight through to the item's note, so the flag is stored on _trItem as soon as
        /// it is set.
        /// </summary>
        public bool InternalChecked
        {
            get
            {
                return _internalChecked;
            }
            set
            {
                _internalChecked = value;
                _trItem.ItemNote.InternalNote = _internalChecked;
                OnChange("InternalChecked");
            }
        }

        public bool InternalEnabled
        {
            get
            {
                return _internalEnabled;
            }
            set
            {
                _internalEnabled = value;
                OnChange("InternalEnabled");
            }
        }

        public bool TypeReadOnly
        {
            get
            {
                return _typeReadOnly;
            }
            set
            {
                _typeReadOnly = value;
                OnChange("TypeReadOnly");
            }
        }

        public bool AttachEnabled
        {
            get
            {
                return _attachEnabled;
            }
            set
            {
                _attachEnabled = value;
                OnChange("AttachEnabled");
            }
        }

        public string AttachText
        {
            get
            {
                return _attachText;
            }
            set
            {
                _attachText = value;
                OnChange("AttachText");
            }
        }

        public bool CoverageEnabled
        {
            get
            {
                return _coverageEnabled;
            }
            set
            {
                _coverageEnabled = value;
                OnChange("CoverageEnabled");
            }
        }

        #endregion Properties

        #region Internal Methods

        /// <summary>
        /// Because += subscribes the delegate value of that moment, these four methods let the
        /// presenter attach or detach its current AcceptItem and CancelItem handlers on whichever
        /// sub-model is active. Removing works only with the same delegate value that was added.
        /// </summary>
        internal void AttachSubModelAcceptAction()
        {
            if (_currentModel != null)
            {
                _currentModel.AcceptItem += AcceptItem;
            }
        }

        internal void RemoveSubModelAcceptAction()
        {
            if (_currentModel != null)
            {
                _currentModel.AcceptItem -= AcceptItem;
            }
        }

        internal void AttachSubModelCancelAction()
        {
            if (_currentModel != null)
            {
                _currentModel.CancelItem += CancelItem;
            }
        }

        internal void RemoveSubModelCancelAction()
        {
            if (_currentModel != null)
            {
                _currentModel.CancelItem -= CancelItem;
            }
        }

        #endregion Internal Methods

        #region Public Methods

        /// <summary>
        /// Yes discards the other pad's edits and runs the process step for the selected type;
        /// LineBreak has no branch, so Yes does nothing for it. On No the selection goes back to
        /// _typeToAssign. For example, a note item with edited note text and Image selected returns
        /// to Note, and the rerun finds the item type already Note, so no further step runs.
        /// </summary>
        public void YesNoQuestionClosed(Result result, MessageBoxModel model)
        {
            if (result == Result.Yes)
            {
                switch (_selectedAttachmentTypeIndex)
                {
                    case AttachmentTypeEnum.Note:
                        SysAction.RunAction(ProcessNote);
                        break;

                    case AttachmentTypeEnum.Image:
                        SafeProcessImageCall();
                        break;

                    case AttachmentTypeEnum.Sound:
                        SysAction.RunAction(ProcessSound);
                        break;
                }
            }
            else
            {
                SelectedAttachmentTypeIndex = _typeToAssign;
            }
        }

        public void SetPadData(TransferItemDoc trItem, int prevItemID, bool editModeModify)
        {
            _prevItemID = prevItemID;

            // A new sub-model is built only when none exists yet, or when the item type changed
            // and the documents differ. When the type is the same, a different document is just
            // pushed into the existing sub-model.
            if (_trItem.Type != trItem.Type || _currentModel == null)
            {
                ClearAllControls();
                // When the item type changes but the documents compare equal and a sub-model
                // exists, the presenters are cleared and no new sub-model is built.
                if (_currentModel == null || !((XactDoc)trItem).Equals((XactDoc)_trItem))
                {
                    _trItem = trItem;
                    switch (_trItem.Type)
                    {
                        case ImageItemType:
                            // The new sub-model is also stored in the matching typed property. An
                            // earlier sub-model of another type stays in its property, which is
                            // how SelectedAttachmentTypeChanged can still check its IsChanged.
                            _currentModel = ImagePadModel = new LinImagePadModel(_trItem, EstData, Xm8State.ProfileCode, _isModal);
                            ImagePadModel.ReadOnly = ReadOnly;
                            ImagePadModel.AddMultipleImages += AddMultipleImages;
                            if (_parentHandleSet)
                            {
                                ImagePadModel.ParentHandle = ParentHandle;
                            }
                            // Setting the index through the property also reruns visibility and
                            // the type-change logic for the new item.
                            SelectedAttachmentTypeIndex = AttachmentTypeEnum.Image;
                            break;

                        case SoundItemType:
                            _currentModel = SoundPadModel = new LinSoundPadModel(Xm8State, _trItem, ReadOnly);
                            SelectedAttachmentTypeIndex = AttachmentTypeEnum.Sound;
                            break;

                        default:
                            _currentModel = NotePadModel = new LinNotePadModel(_trItem, Xm8State, _readOnly, !_insertMode);
                            SelectedAttachmentTypeIndex = AttachmentTypeEnum.Note;
                            break;
                    }

                    // The sub-model receives the item first, and then this model's current accept
                    // and cancel handlers are subscribed.
                    _currentModel.SetPadData(_trItem);
                    _currentModel.AcceptItem += AcceptItem;
                    _currentModel.CancelItem += CancelItem;

                    if (InitSubPresenter != null)
                    {
                        InitSubPresenter();
                    }
                }
            }
            else if (!((XactDoc)trItem).Equals((XactDoc)_trItem))
            {
                _trItem = trItem;
                _currentModel.SetPadData(_trItem);
            }

            // The type picker is locked when the pad is read-only or when an existing item is
            // being modified.
            TypeReadOnly = _readOnly || editModeModify;

            // Cleared first so that a parent found on an earlier call is not reused;
            // PricingItemExistsAtOrAbove fills it through its out parameter.
            _parentSumItem = null;
            // An ID of 0 means there is no previous item. Either way the item cannot attach, so
            // the flag is forced off and the label carries no code.
            if (_prevItemID == 0 || !EstData.PricingItemExistsAtOrAbove(_prevItemID, out _parentSumItem))
            {
                _trItem.Attached = false;
                AttachEnabled = false;
                AttachText = RS.EWD2_ATTACH_TO_PREV_ITEM;
            }
            else
            {
                // Only insert mode turns attaching on by default; editing keeps the item's stored
                // flag.
                if (_insertMode)
                {
                    _trItem.Attached = true;
                }
                AttachEnabled = !_readOnly;
                // The parent's Cat and Sel are built into an item code, and the translator formats
                // it for the label.
                string itemCode = ((Translator)_estDataPriceList.Translator).ItemCodeToDisplay(Core.Data.Item.BuildCode(_parentSumItem.Cat, _parentSumItem.Sel));
                AttachText = RS.EWD2_ATTACH_TO_PREV_ITEM_(itemCode);
            }

            // The AttachChecked setter writes the flag back to the item and refreshes availability
            // and coverage for the current parent.
            AttachChecked = _trItem.Attached;
            SetNoteAvailability(AttachChecked);
            SetupCoverage();
        }

        #endregion Public Methods

        #region Private Methods

        private void SetCoverageList()
        {
            CoverageTypes = new List<CoverageDataRow>();
            // Replaces the empty list just created with the coverages the estimate uses.
            CoverageTypes = EstData.GetCoveragesUsedInEstimate(true, false, true);
            // Names the property of each coverage row that the picker shows.
            CoverageDisplayMember = "Name";
        }

        private void SetAttachmentTypeList()
        {
            AttachmentTypes = new ObservableCollection<string>();
            AttachmentTypes.Add("Note");
            AttachmentTypes.Add("Image");
            AttachmentTypes.Add("Sound File");
            AttachmentTypes.Add("Line Break");
        }

        private void OnChange(string prop)
        {
            // Copies the handler to a local first, so the null check and the call both use the
            // same delegate.
            OnPropertyChangedDelegate handler = PropertyChanged;
            if (handler != null)
            {
                handler(prop);
            }
        }

        /// <summary>
        /// Runs only when the selected type differs from the item's type. If another pad holds
        /// unsaved changes, it records that pad's type in _typeToAssign and asks the user.
        /// Otherwise it runs the process hook for the new type. LineBreak shares the Sound branch,
        /// so selecting it on a non-sound item runs ProcessSound.
        /// </summary>
        private void SelectedAttachmentTypeChanged()
        {
            SetVisibility();

            switch (_selectedAttachmentTypeIndex)
            {
                case AttachmentTypeEnum.Image:
                    if (_trItem.Type != ImageItemType)
                    {
                        if (NotePadModel != null && NotePadModel.IsChanged)
                        {
                            _typeToAssign = AttachmentTypeEnum.Note;
                            SysAction.RunAction(ShowYesNoQuestion, RS.IXRERIO_LIN_ATTACH_PAD);
                        }
                        else if (SoundPadModel != null && SoundPadModel.IsChanged)
                        {
                            _typeToAssign = AttachmentTypeEnum.Sound;
                            SysAction.RunAction(ShowYesNoQuestion, RS.IXRERIO_LIN_ATTACH_PAD);
                        }
                        else
                        {
                            SafeProcessImageCall();
                        }
                    }
                    break;

                case AttachmentTypeEnum.Sound:
                case AttachmentTypeEnum.LineBreak:
                    if (_trItem.Type != SoundItemType)
                    {
                        if (NotePadModel != null && NotePadModel.IsChanged)
                        {
                            _typeToAssign = AttachmentTypeEnum.Note;
                            SysAction.RunAction(ShowYesNoQuestion, RS.IXRERIO_LIN_ATTACH_PAD);
                        }
                        else if (ImagePadModel != null && ImagePadModel.IsChanged)
                        {
                            _typeToAssign = AttachmentTypeEnum.Image;
                            SysAction.RunAction(ShowYesNoQuestion, RS.IXRERIO_LIN_ATTACH_PAD);
                        }
                        else
                        {
                            SysAction.RunAction(ProcessSound);
                        }
                    }
                    break;

                default:
                    if (_trItem.Type != NoteItemType)
                    {
                        if (ImagePadModel != null && ImagePadModel.IsChanged)
                        {
                            _typeToAssign = AttachmentTypeEnum.Image;
                            SysAction.RunAction(ShowYesNoQuestion, RS.IXRERIO_LIN_ATTACH_PAD);
                        }
                        else if (SoundPadModel != null && SoundPadModel.IsChanged)
                        {
                            _typeToAssign = AttachmentTypeEnum.Sound;
                            SysAction.RunAction(ShowYesNoQuestion, RS.IXRERIO_LIN_ATTACH_PAD);
                        }
                        else
                        {
                            SysAction.RunAction(ProcessNote);
                        }
                    }
                    break;
            }
        }

        private void SetVisibility()
        {
            // Uses the item type, not the selected index. The internal-note box and the coverage
            // picker show only for note items, and each only when the state reports its feature as
            // available.
            bool isNote = _trItem.Type == NoteItemType;
            if (!isNote)
            {
                CoverageTypeVisible = CheckInternalVisible = false;
                return;
            }

            CheckInternalVisible = ((ICoreState)Xm8State).IsAvailable(InternalNoteAvailable);
            CoverageTypeVisible = ((ICoreState)Xm8State).IsAvailable(CoverageAvailable);
        }

        /// <summary>
        /// The item returned by ProcessImage replaces _trItem. ImagePadModel is then refreshed with
        /// it without a null check, so an image sub-model must already exist.
        /// </summary>
        private void SafeProcessImageCall()
        {
            Func<TransferItemDoc> processImage = ProcessImage;
            if (processImage != null)
            {
                _trItem = processImage();
            }
            ImagePadModel.RefreshTrItem(_trItem);
        }

        private void ClearAllControls()
        {
            Action clearPresenters = ClearPresenters;
            if (clearPresenters != null)
            {
                clearPresenters();
            }
        }

        /// <summary>
        /// For a note, the coverage picker is editable only when the note is not attached. An
        /// attached note with a known parent takes the parent's coverage and sublimit, both in the
        /// picker and on the item.
        /// </summary>
        private void SetupCoverage()
        {
            bool attached = AttachChecked;
            _trItem.Attached = attached;
            if (SelectedAttachmentTypeIndex == AttachmentTypeEnum.Note)
            {
                CoverageEnabled = !attached;
                if (attached && _parentSumItem != null)
                {
                    ChangeCoverage(_parentSumItem.CoverageID, _parentSumItem.SublimitCoverage);
                }
            }
        }

        /// <summary>
        /// The availability stays at the enum's default unless the item is attached and the
        /// previous item is found. A line item gives its own availability. Otherwise the loop walks
        /// back through previous siblings and takes the first one that is not attached. For
        /// example, with line L followed by attached notes A and B, starting from B the loop steps
        /// to A, then to L, and copies L's availability.
        /// </summary>
        private void SetNoteAvailability(bool attached)
        {
            ItemDoc item;
            ItemAvailabilityType availability = default(ItemAvailabilityType);

            if (attached && ((ProjectDoc)EstData).Get(_prevItemID, out item))
            {
                if (item.Type == LineItemType)
                {
                    availability = item.Availability;
                }
                else
                {
                    while (item.GetPrevSibling(out item))
                    {
                        if (!item.Attached)
                        {
                            availability = item.Availability;
                            break;
                        }
                    }
                }
            }

            _trItem.Availability = availability;
        }

        private void ChangeCoverage(int covID, int subCovID)
        {
            // A negative index means the coverage is not in CoverageTypes, in which case neither
            // the picker nor the item changes.
            int index = EstData.FindCoverageInList(CoverageTypes, covID, subCovID);
            if (index >= 0)
            {
                SelectedCoverageTypeIndex = index;
                SaveCoverage(covID, subCovID);
            }
        }

        private void SaveCoverage(int covID, int subCovID)
        {
            // Writes the IDs to the note and then updates the item's coverage information; a
            // coverage ID of 0 also blanks the stored name.
            _trItem.ItemNote.CoverageID = covID;
            _trItem.ItemNote.SublimitCoverage = subCovID;
            _trItem.ChangeCoverageInfo(EstData, covID, subCovID, false);
            if (covID == 0)
            {
                _trItem.CoverageName = "";
            }
        }

        #endregion Private Methods

        #region Fields

        /// <summary>
        /// The three transfer types are matched against _trItem.Type to choose the sub-model and
        /// the branch taken on a type change.
        /// </summary>
        private const Jalterel.Core.Project.TransferItemType NoteItemType = Jalterel.Core.Project.TransferItemType.Note;
        private const Jalterel.Core.Project.TransferItemType ImageItemType = Jalterel.Core.Project.TransferItemType.Image;
        private const Jalterel.Core.Project.TransferItemType SoundItemType = Jalterel.Core.Project.TransferItemType.Sound;
        private const ProjItemType LineItemType = (ProjItemType)1;
        private const AvailableEnum InternalNoteAvailable = (AvailableEnum)198;
        private const AvailableEnum CoverageAvailable = (AvailableEnum)95;

        private Ixrerio.Busi.EDPL.EDPL _estDataPriceList;
        private TransferItemDoc _trItem;
        private bool _insertMode;
        /// <summary>
        /// The type to restore when the user answers No to the unsaved-changes question.
        /// </summary>
        private AttachmentTypeEnum _typeToAssign;
        private bool _isModal;
        /// <summary>
        /// The sub-model matching the current item; SetPadData forwards items to it and wires its
        /// accept and cancel events.
        /// </summary>
        private IAttachPadModel _currentModel;
        private bool _parentHandleSet;
        /// <summary>
        /// Set by SetPadData; stays null when no pricing item exists at or above the previous item.
        /// </summary>
        private SumItemDoc _parentSumItem;
        private int _prevItemID;
        private bool _initializing;
        private IntPtr _parentHandle;
        private bool _readOnly;
        private bool _coverageTypeVisible;
        private bool _checkInternalVisible;
        private AttachmentTypeEnum _selectedAttachmentTypeIndex;
        private int _selectedCoverageTypeIndex;
        private bool _visible;
        private bool _attachChecked;
        private bool _internalChecked;
        private bool _internalEnabled;
        private bool _typeReadOnly;
        private bool _attachEnabled;
        private string _attachText;
        private bool _coverageEnabled;

        #endregion Fields
    }
}
