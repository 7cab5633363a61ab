/*
 * Edits one tag for a bound view: it shows the selected tag's value, flags for which editor fits
 * the tag type, the date and time parts, and a dirty flag, and passes edits into TagEditorModel.
 * Two smart-list dialogs feed choices back. The tag smart list picks a tag by name once the model
 * has refreshed its available tags, and the contact smart list writes the chosen contact name into
 * the tag value. Initialized records the tag name and type that DataChanged compares against. Most
 * members read _model.SelectedTag without a null check.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using Ixrerio.MP.Global.Model;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
namespace Ixrerio.MP.Global.Presenter
{
    public class TagEditorPresenter : Core.Sys.Presenter<TagEditorModel>
    {
        public const string SMART_LIST_CHOICE = "<>SmartList";
        // Commands
        public ICommand CloseCommand { get; private set; }

        #region Constructor, events    
        public event Action<IXm8State> ShowContactSmartList;
        /// <summary>
        /// A plain delegate, not an event, that the view assigns; it gets each new
        /// TagSmartListPresenter through SysAction.RunAction so it can show the dialog.
        /// </summary>
        public Action<Ixrerio.MP.Global.Presenter.TagSmartListPresenter> ShowTagSmartList;

        public TagEditorPresenter(TagEditorModel model)
            : base(model)
        {
            CloseCommand = new Core.Sys.RelayCommand(OnCloseCommand);

            // A name change can change the tag type, so every type-dependent visibility flag is
            // raised again.
            model.TagNameChanged += UpdateVisibility;

            ShowContactSL = new Core.Sys.RelayCommand(ShowContactSLHandler);
            ShowTagSL = new Core.Sys.RelayCommand(SmartListChosen);
            // Assigning TagValue to itself sends the current string back through the model and
            // raises TagValue, Date and Time notifications; it also sets DataChanged.
            _model.TagSelected += (tag =>
            {
                TagValue = TagValue;
            });
        }

        private void OnCloseCommand()
        {
            // Detaches ContactSLSelected from the cached contact presenter, so its OK button stops
            // writing into this editor.
            if (_contactSLPresenter != null)
            {
                _contactSLPresenter.SlPresenter.OkButtonClick -= ContactSLSelected;
            }
        }
        #endregion

        #region SmartList
        private void SmartListChosen()
        {
            // A new model and presenter are built on each click; the result comes back only
            // through WindowClosedEvent.
            var model = new TagSmartListModel(_model.Xm8State, _model.IsProjMan);
            var presenter = new TagSmartListPresenter(model);
            presenter.WindowClosedEvent += TagSLClosed;
            SysAction.RunAction(ShowTagSmartList, presenter);
        }
        private void TagSLClosed(TagSmartListModel slModel)
        {
            // Only the first selected row is used, with column 0 read as the tag name and column 1
            // as the type name.
            List<object[]> choices = slModel.SelectedKeys;

            Core.Data.Tag selTag = null;
            if (choices.Count > 0 && choices[0].Length > 0)
                selTag = new Core.Data.Tag
                {
                    Name = choices[0][0] as string,
                    Type = Core.Data.TagTypeText.GetTypeFromName(choices[0][1] as string)
                };

            // The matching runs as a callback of AvailableTagsChanged, so it searches the
            // refreshed list. AvailableTagsChanged is called even when the dialog was cancelled,
            // because that check is made inside the callback.
            _model.AvailableTagsChanged(() =>
            {
                if (!slModel.DialogAccepted || selTag == null) return;

                bool added = false;
                // Matches on name only, and the first tag with that name is selected.
                foreach (var tag in _model.Sync.AvailableTags)
                {
                    if (tag.Name != selTag.Name) continue;
                    OnChoiceMade(tag);
                    added = true;
                    break;
                }

                // This tag wasn't in available tags because it's hidden.
                if (!added)
                {
                    // Fallback to used tags: the first tag with the same name decides the outcome.
                    // A different type selects it, and the same type gives a duplicate warning. If
                    // no name matches, nothing is selected.
                    foreach (Tag tag in _model.Sync.UsedTags)
                    {
                        if (tag.Name == selTag.Name &&
                            tag.Type != selTag.Type)
                        {
                            OnChoiceMade(tag);
                            return;
                        }
                        else if (tag.Name == selTag.Name &&
                                tag.Type == selTag.Type)
                        {
                            // We don't want a duplicate
                            SendWarning(RS.TAG_FORM_DUPLICATE_NAME);
                            return;
                        }
                    }
                }
            });
        }

        private void OnChoiceMade(Core.Data.Tag tag)
        {
            SelectedTag = tag;
        }
        #endregion
        #region Tags
        /// <summary>
        /// The setter compares with !=, so assigning the current tag does nothing. A real change
        /// also refreshes value notifications and marks the data changed.
        /// </summary>
        public Tag SelectedTag
        {
            get { return _model.SelectedTag; }
            set
            {
                if (_model.SelectedTag != value)
                {
                    _model.SelectedTag = value;
                    OnChange(() => SelectedTag);
                    TagValue = TagValue;
                    DataChanged = true;
                }
            }
        }
        public ICommand ShowContactSL { get; private set; }
        public ICommand ShowTagSL { get; private set; }
        #endregion    

        #region
        private void ShowContactSLHandler()
        {
            SysAction.RunAction(ShowContactSmartList,_model.Xm8State);
        }
        #endregion    

        /// <summary>
        /// The model finalizes the typed text first, and the notification then shows the finalized
        /// string in the view.
        /// </summary>
        public void TextTagLostFocus()
        {
            _model.FinalizeTextEntry();
            OnChange(() => TagValue);
        }

        #region DateTimePicker

        /// <summary>
        /// Returns the stored value or null. A null assignment is ignored, and any other value is
        /// merged with the current Date through SetDateTimeTag.
        /// </summary>
        public XWDateTime Time
        {
            get
            {
                return GetDateTime();
            }
            set
            {
                if (value != null)
                {
                    SetDateTimeTag(Date, value);
                    DataChanged = true;
                }
            }
        }

        /// <summary>
        /// A null date falls back to today, and Date is raised afterwards because it was filled in
        /// implicitly. A null time takes hours, minutes and seconds from the date, so today gives
        /// 00:00:00. Example: date null and time 14:30:05 give today at 14:30:05. Tags that are
        /// neither Date nor DateTime are not changed.
        /// </summary>
        private void SetDateTimeTag(DateTime? date, XWDateTime time)
        {
            bool setAll = true;
            if (date == null)
            {
                date = DateTime.Today;
                setAll = false;
            }

            var t = SelectedTag;
            if (t.Type == TagTypeEnum.DateTime ||
                t.Type == TagTypeEnum.Date)
            {
                DateTime d = date.GetValueOrDefault();

                bool setZero = (time == null);

                int h = (setZero ? d.Hour : time.Hour);
                int m = (setZero ? d.Minute : time.Minute);
                int s = (setZero ? d.Second : time.Second);

                t.SetValue(new XWDateTime(d.Year, d.Month, d.Day, h, m, s));
            }
            if (!setAll)
            {
                OnChange(() => Date);
            }
        }

        [CanBeNull]
        private XWDateTime GetDateTime()
        {
            var t = SelectedTag;
            if (t.Type == TagTypeEnum.DateTime ||
                t.Type == TagTypeEnum.Date)
            {
                if (t.TagStringValue.Length > 0)
                {
                    return t.GetValue() as XWDateTime;
                }
            }
            return null;
        }
        #endregion

        #region ContactSmartList

        private Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter _contactSLPresenter;

        /// <summary>
        /// Created and cached on the first call. xState is used only then, and later calls return
        /// the cached presenter whatever state they pass. Because it is built once, the OK handler
        /// is attached once.
        /// </summary>
        public Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter GetContactSLPresenter(IXm8State xState)
        {
            if (_contactSLPresenter == null)
            {
                string[] names = new[] { "" };
                var cModel = new Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.Administrative_List);

                cModel.Initialize(ContactTypeEnum.Contact, xState,
                    xState.Translator, names, SmartListModel.SLFlags.Placeholder);

                _contactSLPresenter = new Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter(cModel);
                _contactSLPresenter.SlPresenter.OkButtonClick += this.ContactSLSelected;
            }
            return _contactSLPresenter;
        }

        private void ContactSLSelected(object sender, EventArgs e)
        {
            // Going through the TagValue setter stores the name in the model, raises notifications
            // and marks the data changed.
            string selName = _contactSLPresenter.SelectedName;
            TagValue = selName;
        }
        #endregion

        public string TagValue
        {
            get { return _model.SelectedTag.TagStringValue; }
            set
            {
                // The setter never compares with the old value, so it always notifies and sets
                // DataChanged. That is why other members assign TagValue to itself as a refresh.
                _model.SetSelectedTagValue(value);

                OnChange(() => TagValue);
                if (SelectedTag.Type == TagTypeEnum.Date ||
                    SelectedTag.Type == TagTypeEnum.DateTime)
                {
                    OnChange(() => Date);
                    if (SelectedTag.Type == TagTypeEnum.DateTime)
                    {
                        OnChange(() => Time);
                    }
                }

                DataChanged = true;
            }
        }

        #region Visibility
        /// <summary>
        /// When the model allows editing the value only, the tag choice is locked.
        /// </summary>
        public bool ComboBoxEnabled
        {
            get { return !_model.EditValueOnly; }
        }

        public bool ContactVisible
        {
            get { return (_model.SelectedTag.Type == TagTypeEnum.Contact) && _model.IsValueVisible; }
        }
        public bool CurrencyVisible
        {
            get { return (_model.SelectedTag.Type == TagTypeEnum.Currency) && _model.IsValueVisible; }
        }

        #region DateTimePicker stuff
        /// <summary>
        /// The getter returns the date part of the stored value, or null. In the setter, a DateTime
        /// tag keeps its current Time, and with no stored time the hour comes from the given date.
        /// A Date tag is stored with SaveFormat.Date. Null is ignored.
        /// </summary>
        public DateTime? Date
        {
            get 
            {
                DateTime? date = null;
                var xwd = GetDateTime();
                return xwd == null ? date : xwd.Date;
            }
            set
            {
                if (value != null)
                {
                    Tag t = SelectedTag;
                    if (t.Type == TagTypeEnum.DateTime)
                        SetDateTimeTag(value, Time);
                    if (t.Type == TagTypeEnum.Date)
                        t.SetValue(new XWDateTime((DateTime)value, SaveFormat.Date));

                    TagValue = TagValue;
                    DataChanged = true;
                }
            }
        }

        public bool DateVisible
        {
            get 
            {
                TagTypeEnum t = _model.SelectedTag.Type;
                return ((t == TagTypeEnum.Date) || (t == TagTypeEnum.DateTime)) && _model.IsValueVisible;
            }
        }

        public bool TimeVisible
        {
            // Unlike the other flags, this depends only on the type, not on IsValueVisible.
            get { return _model.SelectedTag.Type == TagTypeEnum.DateTime; }
        }
        #endregion

        public bool NumberVisible
        {
            get { return (_model.SelectedTag.Type == TagTypeEnum.Number) && _model.IsValueVisible; }
        }
        public bool PropsVisible
        {
            get 
            { 
                TagTypeEnum type = _model.SelectedTag.Type;
                // The same property editor serves both Resource and Unspecified tags.
                return ((type == TagTypeEnum.Resource) || (TagTypeEnum.Unspecified == type)) && _model.IsValueVisible; 
            }
        }
        public bool PickListVisible
        {
            get { return (_model.SelectedTag.Type == TagTypeEnum.PickList) && _model.IsValueVisible; }
        }
        #endregion
        #region Display choices
        public ObservableCollection<string> PickListChoices
        {
            get { return _model.PickListAvailChoices; }
        }
        #endregion

        #region Combo box/Available choices
        public ObservableCollection<Tag> AvailableTags
        {
            get { return _model.Sync.AvailableTags; }
        }
                
        public bool IsSmartListButtonVisible
        {
            get { return _model.IsSmartListButtonVisible; }
        }        
        #endregion

        #region DataChanged Stuff
        private bool _dataChanged = false;
        private string _initTagName;
        private Core.Data.TagTypeEnum _initTagType;
        /// <summary>
        /// True when the flag is set or the tag name or type differs from the snapshot. Setting it
        /// to false does not hide a name or type difference. Switching to another tag and back
        /// still reads true, because the SelectedTag setter already set the flag.
        /// </summary>
        public bool DataChanged 
        {
            get 
            {
                return _dataChanged ||
                    (SelectedTag.Name != _initTagName) ||
                    (SelectedTag.Type != _initTagType);
            }
            set
            {
                _dataChanged = value;
            }
        }
        #endregion

        #region double tag value limits
        /// <summary>
        /// Fixed bounds for the number editor.
        /// </summary>
        public int MaxDecimalPlaces
        {
            get { return 3; }
        }

        public double MaxValue
        {
            get { return 999999999.999; }
        }

        public double MinValue
        {
            get { return -999999999.999; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Public entry for the view. It has the same effect as the private OnChoiceMade used by
        /// the smart-list callback.
        /// </summary>
        public void ChoiceMade(Tag tag)
        {
            SelectedTag = tag;
        }

        private void UpdateVisibility()
        {
            // Raised first, so bindings read the new tag's value before the visibility flags
            // change.
            OnChange(() => TagValue);
            
            // This one is important, because it hides the
            // details if model tag is not value tag.
            OnChange(() => SelectedTag);           
            OnChange(() => ContactVisible);
            OnChange(() => CurrencyVisible);
            OnChange(() => DateVisible);
            OnChange(() => TimeVisible);
            OnChange(() => NumberVisible);
            OnChange(() => PropsVisible);
            OnChange(() => PickListVisible);
        }
        #endregion

        /// <summary>
        /// Reads SelectedTag.Name and Type, so the model must already hold a tag. Clearing the flag
        /// here means edits made during setup do not count as changes.
        /// </summary>
        public override void Initialized()
        {
            DataChanged = false;
            _initTagName = SelectedTag.Name;
            _initTagType = SelectedTag.Type;
        }
    }
}
