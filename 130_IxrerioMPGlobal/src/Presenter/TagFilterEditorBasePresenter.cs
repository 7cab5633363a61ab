/*
 * Edits one tag filter: a tag name, a comparison, a negate flag and one or two criteria values,
 * all stored in the model and exposed as bindable properties. Choosing a tag drives the rest.
 * SelectedTagType finds the tag's type, SetFilterTypeComboBoxValues rebuilds the comparison list
 * for that type, SetupCriteria shows the field group that fits the type, and
 * SetupCriteriaVisibility shows one or two criteria depending on the comparison. The TagFilter
 * property packs these values into a TagFilter or loads them back, and the _settingTag flag stops
 * the tag setter from redoing setup while a filter is loading. Edits to criteria values raise
 * CriteriaChanged so the owner can run IsValid again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Ixrerio.MP.Global.Model;
using Core.Data;
using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{

    public class TagFilterEditorBasePresenter : Presenter<TagFilterEditorBaseModel>
    {
        #region Events
        /// <summary>
        /// Raised from the TagsSelectedItem setter; an owner subscribes to it to recheck validity
        /// after the tag changes.
        /// </summary>
        public event VoidDelegate TagChanged;
        public event VoidDelegate FilterTypeChanged;
        /// <summary>
        /// Carries the editor itself, so a holder of many editors knows which one to drop.
        /// </summary>
        public event Action<TagFilterEditorBasePresenter> RemoveClicked;
        /// <summary>
        /// Raised by CriteriaChangedHandler after any criteria value setter stores its value.
        /// </summary>
        public event VoidDelegate CriteriaChanged;

        #endregion
        #region Vars
        /// <summary>
        /// True while the TagFilter setter or the TagsSelectedItem setter is doing setup. It keeps
        /// the tag setter from repeating that setup, and it makes the TagFilter getter return a
        /// blank filter while a load is in progress.
        /// </summary>
        private bool _settingTag;
        #endregion
        #region Properties
        public VoidDelegate ShowContFieldSmartList { get; set; }
        public IXm8State State
        {
            get { return _model.State; }
        }
        /// <summary>
        /// Looks the selected name up across every collection and takes the type from the first
        /// match. Unspecified is returned when nothing is selected or the name is in no collection.
        /// </summary>
        public TagTypeEnum SelectedTagType
        {
            get
            {
                string tagName;
                Tag tag = new Tag();
                tagName = TagsSelectedItem ?? string.Empty;
                if (!string.IsNullOrEmpty(tagName))
                {
                    // Collections are searched in list order, so if two collections hold the same
                    // name with different types, the earlier collection decides the type.
                    foreach (TagCollection tc in AllTags)
                    {
                        if (tc.GetTagByName(tagName, out tag))
                        {
                            return tag.Type;
                        }
                    }
                }
                return TagTypeEnum.Unspecified;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TagFilter TagFilter
        {
            get
            {
                // While a load is in progress the half-set fields are not read, and a blank
                // TagFilter is returned.
                TagFilter tagFilter = new TagFilter();
                if (!_settingTag)
                {
                    tagFilter.Negate = Negate;
                    tagFilter.TargetName = TagsSelectedItem ?? string.Empty;
                    tagFilter.TargetType = SelectedTagType;
                    tagFilter.FilterType = _model.FilterSelectedItem;
                    // Criteria are copied only when visible, so a comparison that hides the second
                    // field, such as Equals, never calls SetCriteriaTwo.
                    if (Criteria1Visible)
                        tagFilter.SetCriteriaOne(GetCriteria1());
                    if (Criteria2Visible)
                        tagFilter.SetCriteriaTwo(GetCriteria2());
                }
                return tagFilter;
            }
            set
            {
                if (!_settingTag)
                {
                    // The flag is set first, so the TagsSelectedItem assignment below only stores
                    // the name and raises events. The setup steps run here instead, in a fixed
                    // order.
                    _settingTag = true;
                    Tag tag = new Tag();
                    // If no collection holds the target name, the selected tag stays as it was,
                    // and the rest of the load uses that tag's type.
                    foreach (TagCollection tc in AllTags)
                    {
                        if (tc.GetTagByName(value.TargetName, out tag))
                        {
                            TagsSelectedItem = tag.Name;
                            break;
                        }
                    }

                    // The comparison list must be rebuilt for the new tag type before the stored
                    // comparison is written; otherwise the rebuild would replace it with the saved
                    // or the first item.
                    SetFilterTypeComboBoxValues();
                    _model.FilterSelectedItem = value.FilterType;
                    OnChange("FilterSelectedItem");

                    // SetCriteria1 and SetCriteria2 switch on the same tag type and comparison, so
                    // the stored values must match that type: a Number tag needs a boxed double,
                    // or the cast throws.
                    SetupCriteria();
                    SetupCriteriaVisibility();
                    SetCriteria1(value.GetCriteriaOne());
                    SetCriteria2(value.GetCriteriaTwo());

                    Negate = value.Negate;
                    _settingTag = false;
                }
            }
        }
        public List<TagCollection> AllTags
        {
            get { return _model.AllTags; }
            // Replacing the collections also rebuilds TagsItems, the de-duplicated list of names
            // offered for selection; the current selection is left as it is.
            set 
            { 
                _model.AllTags = value;
                SetTags(_model.AllTags);
            }
        }
        public string TagsSelectedItem
        {
            get { return _model.TagsSelectedItem; }
            set 
            { 
                // The name is stored before any setup, because SelectedTagType and SetupCriteria
                // read it back from the model.
                _model.TagsSelectedItem = value;
                // Skipped during a TagFilter load, which runs the same setup steps itself.
                if (!_settingTag)
                {
                    _settingTag = true;
                    string tagName = value ?? string.Empty;
                    // An empty or null name leaves the comparison list and the field groups as
                    // they were.
                    if (!string.IsNullOrEmpty(tagName))
                    {
                        SetFilterTypeComboBoxValues();
                        SetupCriteria();
                        SetupCriteriaVisibility();
                    }
                    _settingTag = false;
                    // This first raise happens only when some collection holds the name.
                    if (TagChanged != null)
                    {
                        foreach (TagCollection tc in AllTags)
                        {
                            Tag tag = new Tag();
                            if (tc.GetTagByName(tagName, out tag))
                            {
                                TagChanged();
                                break;
                            }
                        }
                    }
                }
                // Raised again with no lookup. One assignment of a known name therefore notifies
                // TagChanged listeners twice, while an unknown or empty name, or an assignment
                // made during a load, notifies them once.
                if(TagChanged != null)
                    TagChanged();
                OnChange("TagsSelectedItem");
            }
        }
        public ObservableCollection<string> TagsItems
        {
            get { return _model.TagsItems; }
            set 
            { 
                _model.TagsItems = value;
                OnChange("TagsItems");
            }
        }
        public string FilterSelectedItem
        {
            // The model keeps a ComparisonEnum, and the view sees its display text; TagTypeText
            // converts in both directions.
            get { return TagTypeText.GetFilterComparisonText(_model.FilterSelectedItem); }
            set 
            { 
                _model.FilterSelectedItem = TagTypeText.GetFilterComparisonFromName(value); 
                if(FilterTypeChanged != null)
                    FilterTypeChanged();
                // Between shows both criteria; any other listed comparison reruns SetupCriteria
                // and shows only the first.
                SetupCriteriaVisibility();
                OnChange("FilterSelectedItem");
            }
        }
        public ObservableCollection<string> FilterItems
        {
            get { return _model.FilterItems; }
            set 
            { 
                _model.FilterItems = value;
                OnChange("FilterItems");
            }
        }
        public bool Negate
        {
            get { return _model.Negate; }
            set 
            { 
                _model.Negate = value;
                OnChange("Negate");
            }
        }
        public bool Criteria1Visible
        {
            get { return _model.Criteria1Visible; }
            set 
            { 
                _model.Criteria1Visible = value;
                OnChange("Criteria1Visible");
            }
        }
        public bool Criteria2Visible
        {
            get { return _model.Criteria2Visible; }
            set 
            { 
                _model.Criteria2Visible = value;
                OnChange("Criteria2Visible");
            }
        }
        public bool ContactFieldsVisible
        {
            get { return _model.ContactFieldsVisible; }
            set 
            { 
                _model.ContactFieldsVisible = value;
                OnChange("ContactFieldsVisible");
            }
        }
        public string ContactField1Text
        {
            get { return _model.ContactField1Text; }
            set 
            {
                _model.ContactField1Text = value;
                // Value setters go through CriteriaChangedHandler rather than OnChange alone, so
                // the owner rechecks validity after each edit.
                CriteriaChangedHandler("ContactField1Text");
            }
        }

        public ICommand ContactField1SLClick { get; set; }
        public ICommand RemoveBtnClick { get; set; }

        public bool CurrencyFieldsVisible
        {
            get { return _model.CurrencyFieldsVisible; }
            set 
            { 
                _model.CurrencyFieldsVisible = value;
                OnChange("CurrencyFieldsVisible");
            }
        }
        public double CurrencyField1Val
        {
            get { return _model.CurrencyField1Val; }
            set 
            { 
                _model.CurrencyField1Val = value;
                CriteriaChangedHandler("CurrencyField1Text");
            }
        }
        public double CurrencyField2Val
        {
            get { return _model.CurrencyField2Val; }
            set 
            { 
                _model.CurrencyField2Val = value;
                CriteriaChangedHandler("CurrencyField2Text");
            }
        }
        public bool DateFieldsVisible
        {
            get { return _model.DateFieldsVisible; }
            set 
            { 
                _model.DateFieldsVisible = value;
                OnChange("DateFieldsVisible");
            }
        }
        public XWDateTime DateField1Selection
        {
            get { return _model.DateField1Selection; }
            set 
            { 
                _model.DateField1Selection = value;
                CriteriaChangedHandler("DateField1Selection");
            }
        }
        public XWDateTime DateField2Selection
        {
            get { return _model.DateField2Selection; }
            set 
            { 
                _model.DateField2Selection = value;
                CriteriaChangedHandler("DateField2Selection");
            }
        }
        public bool NumberFieldsVisible
        {
            get { return _model.NumberFieldsVisible; }
            set 
            { 
                _model.NumberFieldsVisible = value;
                OnChange("NumberFieldsVisible");
            }
        }
        public double NumberField1Val
        {
            get { return _model.NumberField1Val; }
            set 
            { 
                _model.NumberField1Val = value;
                CriteriaChangedHandler("NumberField1Text");
            }
        }
        public double NumberField2Val
        {
            get { return _model.NumberField2Val; }
            set 
            { 
                _model.NumberField2Val = value;
                CriteriaChangedHandler("NumberField2Text");
            }
        }
        public bool ComboFieldsVisible
        {
            get { return _model.ComboFieldsVisible; }
            set
            {
                _model.ComboFieldsVisible = value;
                OnChange("ComboFieldsVisible");
            }
        }
        public string ComboField1Selected
        {
            get { return _model.ComboField1Selected; }
            set
            {
                _model.ComboField1Selected = value;
                CriteriaChangedHandler("ComboField1Selected");
            }
        }
        public List<string> ComboField1Items
        {
            get { return _model.ComboField1Items; }
            set 
            { 
                _model.ComboField1Items = value;
                OnChange("ComboField1Items");
            }
        }
        public bool TextFieldsVisible
        {
            get { return _model.TextFieldsVisible; }
            set 
            { 
                _model.TextFieldsVisible = value;
                OnChange("TextFieldsVisible");
            }
        }
        public string TextField1Text
        {
            get { return _model.TextField1Text; }
            set 
            { 
                _model.TextField1Text = value;
                CriteriaChangedHandler("TextField1Text");
            }
        }



        #endregion
        #region Construct
        public TagFilterEditorBasePresenter([NotNull] TagFilterEditorBaseModel model)
            : base(model)
        {
            // Every field is set through its setter, so each raises its change notification. No
            // event can have subscribers yet, so those CriteriaChanged raises reach nobody.
            ContactField1Text = string.Empty;
            DateField1Selection = new XWDateTime();
            DateField2Selection = new XWDateTime();
            CurrencyField1Val = 0.0;
            CurrencyField2Val = 0.0;
            NumberField1Val = 0.0;
            NumberField2Val = 0.0;
            ComboField1Selected = null;
            ComboField1Items = new List<string>();
            TextField1Text = string.Empty;
            ContactFieldsVisible = false;
            CurrencyFieldsVisible = false;
            DateFieldsVisible = false;
            NumberFieldsVisible = false;
            ComboFieldsVisible = false; 
            TextFieldsVisible = false;
            Criteria1Visible = false;
            Criteria2Visible = false;

            ContactField1SLClick = new RelayCommand(ContactFieldSmartListClick);
            RemoveBtnClick = new RelayCommand(RemoveClickHandler);
            // FilterItems starts empty and is filled by SetFilterTypeComboBoxValues once a tag is
            // chosen.
            FilterItems = new ObservableCollection<string>();
        }

        #endregion
        #region Procedures and Functions

        #region Tools
        public override void Initialized()
        {
        }
        public void CleanUp()
        {
        }

        /// <summary>
        /// Validates the criteria entered in the filter editor.
        /// </summary>
        public bool IsValid()
        {
            //Check that valid tagtype is chosen
            if (string.IsNullOrEmpty(TagsSelectedItem))
                return false;

            // Each tag type checks only the fields it shows, and types with no case here pass once
            // a name is chosen. A date field equal to XWDateTime.MinValue counts as unset, so a
            // Between date filter needs both dates.
            switch (SelectedTagType)
            {
                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    {
                        if ((Criteria1Visible && DateField1Selection == XWDateTime.MinValue) || (Criteria2Visible && DateField2Selection == XWDateTime.MinValue))
                            return false;
                        break;
                    }
                case TagTypeEnum.Contact:
                    {
                        if (string.IsNullOrEmpty(ContactField1Text))
                            return false;
                        break;
                    }
                case TagTypeEnum.PickList:
                    {
                        if (string.IsNullOrEmpty(TextField1Text))
                            return false;
                        break;
                    }
                // Unspecified covers both an unknown name and a tag whose type is unspecified. The
                // field checked follows whichever group SetupCriteria made visible.
                case TagTypeEnum.Unspecified:
                    {
                        if (ComboFieldsVisible && string.IsNullOrEmpty(ComboField1Selected))
                            return false;
                        if (TextFieldsVisible && string.IsNullOrEmpty(TextField1Text))
                            return false;
                        break;
                    }
                case TagTypeEnum.Number://NUMBER
                    {
                        // Between needs an ordered range: 5 to 3 fails, while 3 to 5 or 5 to 5
                        // passes.
                        if (_model.FilterSelectedItem == ComparisonEnum.Between && NumberField1Val > NumberField2Val)
                                return false;
                        break;
                    }
                case TagTypeEnum.Currency://MONEY
                    {
                        if (_model.FilterSelectedItem == ComparisonEnum.Between && CurrencyField1Val > CurrencyField2Val)
                                return false;
                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// The list is cleared and refilled in place, so bindings to the same ObservableCollection
        /// receive its collection change events.
        /// </summary>
        public void SetFilterTypes(List<string> items)
        {
            FilterItems.Clear();
            foreach (string s in items)
            {
                FilterItems.Add(s);
            }
        }

        /// <summary>
        /// Names are merged across all collections in order, keeping the first occurrence:
        /// collections holding [A, B] and [B, C] give A, B, C.
        /// </summary>
        private void SetTags(IEnumerable<TagCollection> tags)
        {
            TagsItems.Clear();
            foreach (TagCollection tagCol in tags)
            {
                foreach (Tag curTag in tagCol)
                {
                    if (!TagsItems.Contains(curTag.Name))
                        TagsItems.Add(curTag.Name);
                }
            }
        }
        /// <summary>
        /// Goes through the FilterSelectedItem setter, so FilterTypeChanged fires and criteria
        /// visibility is refreshed; an empty list leaves the selection as it was.
        /// </summary>
        public void SelectFirstFilterType()
        {
            if (FilterItems.Count > 0)
                FilterSelectedItem = FilterItems[0];
        }
        private void SetFilterTypeComboBoxValues()
        {
            // The current comparison is kept only when it is set and is not the first item of the
            // old list. A first-item choice is treated as a default and follows the new list's
            // first item.
            ComparisonEnum saveFilterTypeSelection = ComparisonEnum.Equals;
            bool resetOldFilterType = false;
            if (!string.IsNullOrEmpty(FilterSelectedItem) && FilterItems.Count > 0 && FilterSelectedItem != FilterItems[0])
            {
                saveFilterTypeSelection = _model.FilterSelectedItem;
                resetOldFilterType = true;
            }
            switch (SelectedTagType)
            {
                case TagTypeEnum.DateTime:
                case TagTypeEnum.Date:
                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    {
                        // Ordered types get range comparisons, and Contact and every other type
                        // get string comparisons. Equals is in both lists, so it survives any
                        // change of tag type.
                        List<string> compEnumsDate = new List<string>
                    {
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.GreaterThan),
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.LessThan),
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.Equals),
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.Between)
                    };
                        SetFilterTypes(compEnumsDate);
                        break;
                    }
                case TagTypeEnum.Contact:
                default:
                    {
                        List<string> compEnumsText = new List<string>
                    {
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.BeginsWith),
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.Contains),
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.Equals),
                        TagTypeText.GetFilterComparisonText(ComparisonEnum.DoesNotContain)
                    };
                        SetFilterTypes(compEnumsText);
                        break;
                    }
            }
            // Example: Between on a Number tag is kept when a Date tag is chosen; choosing a
            // Contact tag drops it and selects BeginsWith. A restored value is written straight to
            // the model, so unlike SelectFirstFilterType it raises no FilterTypeChanged.
            if (resetOldFilterType && FilterItems.Contains(TagTypeText.GetFilterComparisonText(saveFilterTypeSelection)))
                _model.FilterSelectedItem = saveFilterTypeSelection;
            else
                SelectFirstFilterType();

             // Field groups are rebuilt for the new type and the chosen comparison; for types
             // outside the listed ones, the comparison decides between combo and text fields.
             SetupCriteria();
        }
        /// <summary>
        /// Between shows two criteria without rerunning SetupCriteria. The other listed comparisons
        /// rerun it first, because it hides both criteria. Any comparison not listed here changes
        /// nothing.
        /// </summary>
        private void SetupCriteriaVisibility()
        {
            switch (_model.FilterSelectedItem)
            {
                case ComparisonEnum.Between:
                    {
                        Criteria1Visible = true;
                        Criteria2Visible = true;
                        break;
                    }
                case ComparisonEnum.BeginsWith:
                case ComparisonEnum.Contains:
                case ComparisonEnum.Equals:
                case ComparisonEnum.DoesNotContain:
                case ComparisonEnum.GreaterThan:
                case ComparisonEnum.LessThan:
                    {
                        SetupCriteria();
                        Criteria1Visible = true;
                        Criteria2Visible = false;
                        break;
                    }
            }
        }
        private void SetupCriteria()
        {
            // Everything is hidden first, so exactly one field group ends up visible; the criteria
            // stay hidden until SetupCriteriaVisibility sets them.
            Criteria1Visible = false;
            Criteria2Visible = false;
            ContactFieldsVisible = false;
            CurrencyFieldsVisible = false;
            DateFieldsVisible = false;
            NumberFieldsVisible = false;
            ComboFieldsVisible = false;
            TextFieldsVisible = false;

            switch (SelectedTagType)
            {
                case TagTypeEnum.Currency:
                    {
                        CurrencyFieldsVisible = true;
                        break;
                    }
                case TagTypeEnum.Number:
                    {
                        NumberFieldsVisible = true;
                        break;
                    }
                case TagTypeEnum.Date: /*Tag Date*/
                case TagTypeEnum.DateTime:
                    {
                        DateFieldsVisible = true;
                        break;
                    }
                case TagTypeEnum.Contact: /*Tag Client*/
                    {
                        ContactFieldsVisible = true;
                        break;
                    }
                default:
                    {
                        // For other types, Equals offers a pick list of the string values found
                        // for this tag name across all collections, without duplicates; other
                        // comparisons take free text. Values that are not strings are left out.
                        if (_model.FilterSelectedItem == ComparisonEnum.Equals)
                        {
                            ComboFieldsVisible = true;
                            // The list is cleared in place and the selection dropped, so a new tag
                            // never keeps the old tag's values.
                            ComboField1Items.Clear();
                            ComboField1Selected = null;
                            foreach (TagCollection tgCol in AllTags)
                            {
                                foreach (Tag tg in tgCol)
                                {
                                    if (tg.Name == TagsSelectedItem && tg.GetValue() is string)
                                    {
                                        string val = tg.GetValue().ToString();
                                        if (!ComboField1Items.Contains(val))
                                            ComboField1Items.Add(val);
                                    }
                                }
                            }
                        }
                        else
                        {
                            TextFieldsVisible = true;
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Reads the field group that SetupCriteria chose, using the same type and comparison
        /// tests, so the boxed value matches what SetCriteria1 casts back to.
        /// </summary>
        private object GetCriteria1()
        {
            switch (SelectedTagType)
            {
                case TagTypeEnum.Currency:
                    {
                        return CurrencyField1Val;
                    }
                case TagTypeEnum.Number:
                    {
                        return NumberField1Val;
                    }
                case TagTypeEnum.Date: /*Tag Date*/
                case TagTypeEnum.DateTime:
                    {
                        return DateField1Selection;
                    }
                case TagTypeEnum.Contact: /*Tag Client*/
                    {
                        return ContactField1Text;
                    }
                default: /*Everything Else*/
                    {
                        if (_model.FilterSelectedItem == ComparisonEnum.Equals)
                        {
                            return ComboField1Selected;
                        }
                        else
                        {
                            return TextField1Text;
                        }
                    }
            }
        }
        private object GetCriteria2()
        {
            switch (SelectedTagType)
            {
                case TagTypeEnum.Currency:
                    {
                        return CurrencyField2Val;
                    }
                case TagTypeEnum.Number:
                    {
                        return NumberField2Val;
                    }

                case TagTypeEnum.Date: /*Tag Date*/
                case TagTypeEnum.DateTime:
                    {
                        // Inside this file it is reached only from the TagFilter getter while
                        // Criteria2Visible is true, so the empty-string branch is not taken on
                        // that path.
                        if (Criteria2Visible)
                        {
                            return DateField2Selection;
                        }
                        return "";
                    }
                case TagTypeEnum.Contact: /*Tag Client*/
                default: /*Everything Else*/
                    // Contact and text-like filters carry a single criterion, so the second is
                    // empty.
                    return string.Empty;
            }
        }
        /// <summary>
        /// Casts follow the tag type: Currency and Number need a boxed double, the date types an
        /// XWDateTime, and the rest a string; any other value makes the cast throw. Null throws for
        /// the double cases.
        /// </summary>
        private void SetCriteria1(object val)
        {
            switch (SelectedTagType)
            {
                case TagTypeEnum.Currency:
                    {
                        CurrencyField1Val = (double)val;
                        break;
                    }
                case TagTypeEnum.Number:
                    {
                        NumberField1Val = (double)val;
                        break;
                    }
                case TagTypeEnum.Date: /*Tag Date*/
                case TagTypeEnum.DateTime:
                    {
                        DateField1Selection = (XWDateTime)val;
                        break;
                    }
                case TagTypeEnum.Contact:
                    {
                        ContactField1Text = (string)val;
                        break;
                    }
                default:
                    {
                        if (_model.FilterSelectedItem == ComparisonEnum.Equals)
                        {
                            ComboField1Selected = (string)val; 
                        }
                        else
                        {
                            TextField1Text = (string)val;
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Only Currency, Number and the date types store a second value; other types ignore it.
        /// </summary>
        private void SetCriteria2(object val)
        {
            switch (SelectedTagType)
            {
                case TagTypeEnum.Currency:
                    {
                        CurrencyField2Val = (double)val;
                        break;
                    }
                case TagTypeEnum.Number:
                    {
                        NumberField2Val = (double)val;
                        break;
                    }
                case TagTypeEnum.Date: /*Tag Date*/
                case TagTypeEnum.DateTime:
                    {
                        DateField2Selection = (XWDateTime)val;
                        break;
                    }
                case TagTypeEnum.Contact:
                default:
                    break;
            }
        }
        private void ContactFieldSmartListClick()
        {
        }
        /// <summary>
        /// Passes this editor, so the owner can unhook and drop the right one.
        /// </summary>
        private void RemoveClickHandler()
        {
            if (RemoveClicked != null)
                RemoveClicked(this);
        }
        /// <summary>
        /// Raises the property change for binding first, then CriteriaChanged for the owner's
        /// validity check.
        /// </summary>
        private void CriteriaChangedHandler(string property)
        {
            OnChange(property);
            if (CriteriaChanged != null)
                CriteriaChanged();
        }
        #endregion

        #region Events

        #endregion
        #endregion
    }
}
