/*
 * Presenter for one editable tag entry: it passes value edits through to its model, picks the
 * visible input control from the model's type flags, and lets the user choose a tag or a contact
 * through smart-list dialogs. An owner supplies the internal delegates for removal, in-use checks
 * and showing dialogs, and Cleanup clears them again. Possible contacts are filled once in the
 * constructor; possible tags are filled in Initialized, whenever IsLast is set true, and after the
 * tag dialog reports changed data. Each dialog presenter is created here, its close handler
 * subscribed, and then handed to the owner to show; the handler writes the choice back through
 * SelectedContact or SelectedTag. Equality and hashing follow the tag name.
 */
#region

using RelayCommand = Core.Sys.Windows.RelayCommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.Windows;
using Jalterel.Core.Pricelist;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Global.Model;

#endregion

namespace Ixrerio.MP.Global.Presenter
{
    public class TagMaterialEditorPresenter : Core.Sys.Windows.Presenter<TagMaterialEditorModel>
    {
        /// <summary>
        /// Callbacks set by the owning pane; none are created here, and Cleanup sets them back to
        /// null.
        /// </summary>
        internal Action<TagMaterialEditorPresenter>    RemoveTag;
        internal Action<ContactSmartListPresenter>     ShowContactSmartList;
        internal Action<TagSmartListPresenter>         ShowTagSmartList;
        internal Func<string, bool>                    TagInUse;
        internal Action<List<string>>                  VerifyTagsStillExist;

        public TagMaterialEditorPresenter(TagMaterialEditorModel model) : base(model)
        {
            // The command is typed on the editor, and OnRemove forwards whichever presenter
            // arrives as the command parameter to RemoveTag.
            RemoveCommand   = new Core.Sys.Windows.RelayCommand<TagMaterialEditorPresenter>(OnRemove);
            ShowContactSl   = new RelayCommand(OnShowContactsSl);
            ShowTagsSl      = new RelayCommand(OnShowTagsSl);

            // Contacts are loaded here from an unfiltered administrative list; tags wait until
            // Initialized.
            PopulatePossibleContacts();
        }

        /// <summary>
        /// The tag can be swapped only outside value-only mode and only on the last editor in the
        /// list.
        /// </summary>
        public bool              CanChangeTag       { get { return !_model.EditValueOnly && IsLast; }}
        public double            DoubleValue        { get { return _model.DoubleValue;
                                                    } set { if (Jalterel.Core.Calculations.SysMath.AreEqual(value, _model.DoubleValue)) { return; }
                                                            _model.DoubleValue = value;
                                                            OnChange(); }}
        /// <summary>
        /// Defaults to true so a single editor can change its tag.
        /// </summary>
        private bool _isLast = true;
        public bool              IsLast             { get { return _isLast;
                                                    } set { if (value) { PopulatePossibleTags(); }
                                                            if (_isLast == value) { return; }
                                                            _isLast = value; 
                                                            OnChange();
                                                            OnChange("CanChangeTag");} }
        public bool              IsNotEmpty         { get { return _model.IsNotEmpty; } }
        public int               MaxDecimalPlaces   { get { return _model.MaxDecimalPlaces; } }
        public double            MaxValue           { get { return _model.MaxValue; } }
        public double            MinValue           { get { return _model.MinValue; } }
        public ICommand          RemoveCommand      { get; private set; }
        public ICommand          ShowContactSl      { get; private set; }
        public ICommand          ShowTagsSl         { get; private set; }
        public ObservableCollection<string> PickListChoices { get { return _model.PickListChoices; } }
        public ObservableCollection<string> PreviousEntries { get { return _model.PreviousEntries; } }
        public Dictionary<string, string> PossibleContacts
        {
            get { return _model.PossibleContacts; }
        }
        public Dictionary<string, string> PossibleTags
        {
            get { return _model.PossibleTags; }
        }

        public bool              ContactVisible     { get { return _model.IsContact; } }
        public bool              CurrencyVisible    { get { return _model.IsCurrency; } }
        public bool              DateVisible        { get { return _model.IsDate; } }
        public bool              NumberVisible      { get { return _model.IsNumber; } }
        public bool              PickListVisible    { get { return _model.IsPickList; } }
        public bool              RemoveButtonVisible{ get { return !_model.EditValueOnly; } }
        public bool              TextVisible        { get { return _model.IsText; } }
        public bool              TimeVisible        { get { return _model.IsTime; } }

        public string            SelectedContact    { get { return _model.SelectedContact; } set { if (_model.SelectedContact == value) { return; } _model.SelectedContact = value; OnChange(); } }
        public DateTime?         SelectedDate 
        { 
            get { return _model.SelectedDate; }
            set
            {
                // Setting the date also raises SelectedTime, and SelectedTime's setter raises
                // SelectedDate, so the bindings for both refresh after either one changes.
                if (Equals(_model.SelectedDate, value))
                {
                    return;
                }

                _model.SelectedDate = value;
                OnChange();
                OnChange("SelectedTime");
            }
        }

        public string            SelectedPick       { get { return _model.SelectedPick; } set { if(_model.SelectedPick == value) { return; } _model.SelectedPick = value; OnChange(); } }
        public string SelectedTag
        {
            get
            {
                return _model.Name;
            }
            set
            {
                // An unchanged name is ignored, and a name TagInUse reports as taken is rejected
                // with a snackbar while the model keeps its old name; an accepted name raises an
                // empty property name so every binding re-reads the model.
                if (Equals(value, _model.Name)) { return; }
                if (TagInUse.RunFunc(value, false))
                {
                    ShowSnackbar(RS.TAG_NAME_ALREADY_IN_USE(value));
                    return;
                }
                _model.Name = value;
                OnChange(string.Empty);
            }
        }
        public XWDateTime SelectedTime
        {
            get { return _model.SelectedTime; }
            set
            {
                if (Equals(_model.SelectedTime, value))
                {
                    return;
                }

                _model.SelectedTime = value;
                OnChange("SelectedDate");
                OnChange("SelectedTime");
            }
        }

        public string            TextValue          { get { return _model.TextValue; } set { if(Equals(value, _model.TextValue)) { return; } _model.TextValue = value; OnChange(); } }

        public override void Initialized()
        {
            PopulatePossibleTags();
        }

        public void Cleanup()
        {
            // Drops the model's TagChanged callback and the owner's delegates so a discarded
            // editor no longer calls into its owner.
            _model.TagChanged = null;

            TagInUse = null;
            RemoveTag = null;
            ShowContactSmartList = null;
            ShowTagSmartList = null;
        }

        private void ContactSlClosed(ContactSmartListModel slModel)
        {
            // A cancelled dialog or an empty SelectedName leaves the contact unchanged; otherwise
            // the dialog's SelectedType is stored.
            if (!slModel.DialogAccepted) { return; }
            if (slModel.SelectedName.IsNullOrEmpty()) { return; }
            SelectedContact = slModel.SelectedType;
        }

        private AdministrativeSmartlistModel GetAdminSlModel()
        {
            // Builds a fresh list model on each call over ContactTypeEnum.All with NoFilter; both
            // the possible-contacts list and the contact picker use it.
            var model = new AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.Administrative_List);
            model.Initialize(ContactTypeEnum.All, _model.Xm8State, _model.Xm8State.Translator, new[] {""}, SmartListModel.SLFlags.NoFilter);
            return model;
        }

        internal Tag GetTag()
        {
            return _model.SelectedTag;
        }

        private TagSmartListModel GetTagSlModel()
        {
            return new TagSmartListModel(_model.Xm8State, false);
        }

        private void OnRemove(TagMaterialEditorPresenter pres)
        {
            RemoveTag.RunAction(pres);
        }

        private void OnShowContactsSl()
        {
            // A new dialog presenter is made per click, and the close handler is attached before
            // ShowContactSmartList receives it so the selection is written back when the window
            // closes.
            var pres = new ContactSmartListPresenter(GetAdminSlModel());
            pres.WindowClosedEvent += ContactSlClosed;
            ShowContactSmartList.RunAction(pres);
        }

        private void OnShowTagsSl()
        {
            var pres = new TagSmartListPresenter(GetTagSlModel());
            pres.WindowClosedEvent += TagSlClosed;
            ShowTagSmartList.RunAction(pres);
        }

        private void PopulatePossibleContacts()
        {
            AdministrativeSmartlistModel model = GetAdminSlModel();
            // Cast throws InvalidCastException if any list row is not a TypeListRow.
            _model.GeneratePossibleContacts(model.ListData.Cast<TypeListRow>());
            OnChange("PossibleContacts");
        }

        /// <summary>
        /// With no list model given, a fresh tag list is built; TagInUse and the optional verify
        /// callback go to the model's generation step, and TextValue is raised along with
        /// PossibleTags.
        /// </summary>
        private void PopulatePossibleTags(TagSmartListModel slModel = null, Action<List<string>> verify = null)
        {
            if (slModel == null)
            {
                slModel = GetTagSlModel();
            }
            _model.GeneratePossibleTags(slModel.ListData.Cast<TagSmartListRow>(), TagInUse, verify);
            OnChange("PossibleTags");
            OnChange("TextValue");
        }

        private void TagSlClosed(TagSmartListModel slModel)
        {
            // Repopulation uses the dialog's own model and runs even when the dialog was
            // cancelled, passing VerifyTagsStillExist through.
            if (slModel.DataChanged) // Possibly new tags added
            {
                PopulatePossibleTags(slModel, VerifyTagsStillExist);
            }

            // Only an accepted dialog whose first selected row is a TagSmartListRow sets the tag;
            // any further rows are ignored, and the SelectedTag setter still applies the in-use
            // check.
            if (slModel.DialogAccepted != true) { return; }
            List<SmartListRow> rows = slModel.GetSelectedRows.Invoke();
            if (rows == null) { return; }
            if (rows.Count == 0) { return; }
            if (!(rows[0] is TagSmartListRow)) { return; }

            var row = (TagSmartListRow) rows[0];
            SelectedTag = row.TagCode;
        }

        public override bool Equals(object obj)
        {
            // Two editors are equal when their tag names match, and GetHashCode uses the same name
            // so the two agree inside collections.
            return obj is TagMaterialEditorPresenter && SelectedTag.Equals(((TagMaterialEditorPresenter) obj).SelectedTag);
        }

        public override int GetHashCode()
        {
            return SelectedTag.GetHashCode();
        }

        public void OnTextFieldLostFocus()
        {
            _model.OnTextFieldLostFocus();
        }

        public override void Refresh()
        {
            base.Refresh();
            // After the base refresh, an empty property name re-raises every binding.
            OnChange(string.Empty);
        }

        public override string ToString()
        {
            // Formats as name then value, for example "Colour - Red".
            return string.Format("{0} - {1}", SelectedTag, _model.SelectedTag.TagStringValue);
        }
    }
}
