using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.XV;

namespace XV.UI
{
    public partial class AuxiliaryStructure : UserControl
    {
        private List<Control> _auxStructItemControls = new List<Control>();
        private readonly Dictionary<int, string> _structureDict = new Dictionary<int, string>();
        private readonly List<AuxiliaryStructureCountItem> _countItems = new List<AuxiliaryStructureCountItem>();
        private readonly List<AuxiliaryStructureListItem> _listItems = new List<AuxiliaryStructureListItem>();

        public AuxiliaryStructure()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #region Event Handlers

        /// <summary>
        /// 2014/06/05: (WI 9028/18) Event to allow parent widget logic (Estimation) to 
        /// respond to change in selected auxiliary structure
        /// </summary> 
        public event AuxiliaryStructureChangedEventHandler AuxiliaryStructureChanged;

        private void _cbxAuxiliaryStructure_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the structure raises only the tag event. Resizing is left to whoever
            // rebuilds the question controls.
            OnAuxiliaryStructureTagChanged();
        }

        private void OnAuxiliaryStructureChanged()
        {
            // The height is adjusted before listeners are told, so a parent that resizes in
            // response reads the new Height.
            AdjustHeight();
            if (AuxiliaryStructureChanged != null)
            {
                AuxiliaryStructureChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 2014/06/05: (WI 9028/18) Trigger for validation when a different Auxiliary Structure is selected.
        /// </summary> 
        public event AuxiliaryStructureTagChangedEventHandler AuxiliaryStructureTagChanged;

        private void OnAuxiliaryStructureTagChanged()
        {
            if (AuxiliaryStructureTagChanged != null)
            {
                AuxiliaryStructureTagChanged(this, EventArgs.Empty);
            }
        }

        #endregion Event Handlers

        #region Service Methods

        public bool IsValid { get; private set; }

        /// <summary>
        /// 2014/07/31: (WI 9028/18) True if the CADUser selects 'Add Data For This Structure' from the context menu.
        /// </summary>
        public bool IsAddItem { get; set; }

        public event AddRemoveAuxiliaryStructureClicked AddRemoveClicked;

        #region Get Methods

        /// <summary>
        /// 2014/05/08: (WI 9028/18) 
        /// Returns the structure tag of the selected Auxiliary Structure.
        /// </summary>
        public string GetSelectedStructureTag()
        {
            string result = "";

            // When nothing is selected, or the index was never registered, an empty string is
            // returned instead of throwing.
            if (_cbxAuxiliaryStructure.SelectedIndex >= 0)
            {
                int selIndex = _cbxAuxiliaryStructure.SelectedIndex;
                if (_structureDict.ContainsKey(selIndex))
                {
                    result = _structureDict[selIndex];
                }
            }

            return result;
        }

        public int GetCountQuestionValue(string questionTag)
        {
            int result = 0;

            // The first item whose Attr matches ordinally wins. An unknown tag returns 0, which
            // validation would treat as missing.
            foreach (AuxiliaryStructureCountItem item in _countItems)
            {
                string attr = item.Attr;
                if (string.CompareOrdinal(questionTag, attr) == 0)
                {
                    result = item.GetItemValue();
                    break;
                }
            }
            return result;
        }

        public string GetListQuestionValue(string itemTag)
        {
            string result = "";

            // The first item whose Attr matches ordinally wins. An unknown tag returns an empty
            // string.
            foreach (AuxiliaryStructureListItem item in _listItems)
            {
                string attr = item.Attr;
                if (string.CompareOrdinal(itemTag, attr) == 0)
                {
                    result = item.GetSelectedTag();
                    break;
                }
            }
            return result;
        }


        public string GetAddRemoveText()
        {
            return _lblAddRemove.Text;
        }

        public int GetSelectedIndex()
        {
            return _cbxAuxiliaryStructure.SelectedIndex;
        }

        #endregion GetMethods

        #region Set Methods

        public void SetAddRemoveText(string text)
        {
            _lblAddRemove.Text = text;
        }

        public void SetStructureTag()
        {
            if (_structureDict.Count == 0)
            {
                return;
            }

            // This selects whichever structure was registered under index 0. Nothing changes if no
            // structures have been added.
            SetStructureTag(_structureDict[0]);
        }

        /// <summary>
        /// 2014/05/08: (WI 9028/18) 
        /// Set the selected auxiliary structure based on the Structure Tag in the estimate.
        /// </summary>
        /// <param name="tag"></param>
        public void SetStructureTag(string tag)
        {
            // An unknown tag leaves the current selection untouched instead of clearing it.
            if (!_structureDict.ContainsValue(tag))
            {
                return;
            }

            int dictCount = _structureDict.Count;
            for (int i = 0; i < dictCount; i++)
            {
                // Structure indexes are expected to run from 0 to Count - 1 with no gaps, matching
                // the combo box positions. A gap would throw KeyNotFoundException here.
                string structTag = _structureDict[i];
                if (string.CompareOrdinal(structTag, tag) == 0)
                {
                    _cbxAuxiliaryStructure.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the control collection to match the asssociated estimate.
        /// </summary>
        /// <param name="controlsList"></param>
        public void SetControlsList(List<Control> controlsList)
        {
            // The list is used by reference, not copied, so ClearItems empties the caller's list
            // as well.
            _auxStructItemControls = controlsList;
        }

        public void SetEnabled(bool enabled)
        {
            foreach (Control item in _auxStructItemControls)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// 2014/05/08: (WI 9028/18) Evaluates the current user inputs
        /// and sets the flag to reflect whether or not it is valid.
        /// </summary>
        public void SetValidationFlag()
        {
            // IsValid is recomputed from scratch on each call. With no questions at all it stays
            // true.
            IsValid = true;
            foreach (AuxiliaryStructureListItem item in _listItems)
            {
                string tag = item.GetSelectedTag();
                // A missing selection or the "NS" tag counts as unanswered. The check stops at the
                // first unanswered list question, so the counts are not examined in that case.
                if (string.IsNullOrEmpty(tag) || string.Compare(tag, "NS") == 0)
                {
                    IsValid = false;
                    return;
                }
            }

            foreach (AuxiliaryStructureCountItem item in _countItems)
            {
                int value = item.GetItemValue();
                // Counts must be at least 1. Zero is rejected just as the count item's error
                // display rejects it.
                if (value <= 0)
                {
                    IsValid = false;
                    break;
                }
            }
        }

        #endregion Set Methods

        #region Add Methods

        /// <summary>
        /// 2014/05/08: (WI 9028/18) 
        /// Used to add structure tag library and associated index.
        /// </summary>
        /// <param name="structTag"></param>
        /// <param name="desc"></param>
        /// <param name="index"></param>
        public void AddAuxiliaryStructureTag(string structTag, string desc, int index)
        {
            // The index must match the position at which desc lands in the combo box. That means
            // adding in order from 0, since the dictionary is read by SelectedIndex. A repeated
            // index throws ArgumentException before the item is added.
            _structureDict.Add(index, structTag);
            _cbxAuxiliaryStructure.Items.Add(desc);
        }

        /// <summary>
        /// 2014/05/08: (WI 9028/18) 
        /// Used to create the asemmbly of inputs for the Auxiliary structure. 
        /// Positions items relative to one another.
        /// 
        /// This must be called after all linking events have taken place 
        /// because it causes visual component to set default indices. Deterministic control creation must follow.
        /// </summary>
        public void AddControls()
        {
            int endheight = 43; //the height of the aux structure combobox plus a little bit of space (4).

            // Each control is placed 4 pixels below the bottom of the previous one. For example,
            // if the first control sits at 43 and is 23 pixels high, the second goes at 43 + 23 +
            // 4 = 70.
            for (int i = 0; i < _auxStructItemControls.Count; i++)
            {
                Control control = _auxStructItemControls[i];
                // The first control takes the fixed top offset. This places it just under the
                // structure combo box, whose bottom is at 16 + 21 = 37.
                if (i == 0)
                {
                    //add location of the first control (endheight)
                    control.Location = new System.Drawing.Point(31, endheight);
                }
                else
                {
                    //use the previous control to calculate new point.
                    endheight = _auxStructItemControls[i - 1].Bottom + 4;//add space between controls.
                    control.Location = new System.Drawing.Point(31, endheight);
                }
                // Controls are added only after they have been positioned, so the order of the
                // list is also the top-to-bottom order on screen.
                Controls.Add(control);
            }
        }

        public void AddCountItem(AuxiliaryStructureCountItem countItem)
        {
            _countItems.Add(countItem);
        }

        public void AddListItem(AuxiliaryStructureListItem listItem)
        {
            _listItems.Add(listItem);
        }

        #endregion Add Methods

        /// <summary>
        /// 2014/05/08: (WI 9028/18) 
        /// Updates the current selections in the UI for the current structure to match
        /// the current answer set on the estimate.
        /// </summary> 
        public void LoadExistingAnswers(Dictionary<string, object> questionAnswerSet)
        {
            // Answers are applied only when there is exactly one answer for each item control. If
            // the counts differ, for example 3 answers for 4 controls, nothing is loaded and the
            // defaults stay in place.
            if (questionAnswerSet.Count != _auxStructItemControls.Count)
            {
                return;
            }

            foreach (Control item in _auxStructItemControls)
            {
                if (item is AuxiliaryStructureCountItem)
                {
                    var countItem = (AuxiliaryStructureCountItem)item;
                    string attr = countItem.Attr;
                    if (questionAnswerSet.ContainsKey(attr))
                    {
                        // This is an unboxing cast, so the stored object must be a boxed int. A
                        // long or a string here throws InvalidCastException.
                        int val = (int)questionAnswerSet[attr];
                        countItem.SetValue(val);
                    }
                }
                else if (item is AuxiliaryStructureListItem)
                {
                    var listItem = (AuxiliaryStructureListItem)item;
                    string attr = listItem.Attr;
                    if (questionAnswerSet.ContainsKey(attr))
                    {
                        // A value that is not a string becomes null. SetQuestionTag then finds no
                        // match and leaves the selection unchanged.
                        string tag = questionAnswerSet[attr] as string;
                        listItem.SetQuestionTag(tag);
                    }
                }
            }
        }
        //end load

        #endregion Service Methods

        #region Service Helper Methods

        /// <summary>
        /// Returns true if every index value returned by calls to Answer Sheet match
        /// a structure tag in the class library.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsValidIndex(int index)
        {
            return _structureDict.ContainsKey(index);
        }

        /// <summary>
        /// Class instances that call to this class use this method to facilitate the passing events.
        /// *Counterintuitive if provided in the list item class.
        /// *May change in the future if cleaner alternative is found.
        /// </summary> 
        public void RegisterAuxiliaryStructureListItemChangedEvent(AuxiliaryStructureListItem listItem)
        {
            listItem.AuxiliaryStructureListItemChanged += AuxiliaryStructureChangedResponse;
        }

        /// <summary>
        /// Class instances that call to this class use this method to facilitate the passing events.
        /// *Counterintuitive if provided in the list item class.
        /// *May change in the future if cleaner alternative is found.
        /// </summary>
        public void RegisterAuxiliaryStructureCountItemChangedEvent(AuxiliaryStructureCountItem countItem)
        {
            countItem.AuxiliaryStructureCountItemChanged += AuxiliaryStructureChangedResponse;
        }

        /// <summary>
        /// Used to remove event to avoid memory leak. 
        /// </summary>
        private void ClearControls()
        {
            // The change handler is detached before disposal, so a disposed item can no longer
            // call back into this panel.
            foreach (Control control in _auxStructItemControls)
            {
                if (control is AuxiliaryStructureCountItem)
                {
                    var countItem = (AuxiliaryStructureCountItem)control;
                    countItem.AuxiliaryStructureCountItemChanged -= AuxiliaryStructureChangedResponse;
                }
                else if (control is AuxiliaryStructureListItem)
                {
                    var listItem = (AuxiliaryStructureListItem)control;
                    listItem.AuxiliaryStructureListItemChanged -= AuxiliaryStructureChangedResponse;
                }
                Controls.Remove(control);
                control.Dispose();
            }
        }

        public void ClearItems()
        {
            // Only the controls in _auxStructItemControls are disposed. The count and list item
            // lists are simply emptied.
            if (_auxStructItemControls.Count > 0)
            {
                ClearControls();
            }
            _auxStructItemControls.Clear();
            _countItems.Clear();
            _listItems.Clear();
        }

        public void ClearAuxiliaryStructureInputs()
        {
            // This clears only the structure choices. The question controls are removed separately
            // by ClearItems.
            _cbxAuxiliaryStructure.Items.Clear();
            _structureDict.Clear();
        }

        /// <summary>
        /// 2014/05/08: (WI 9028/18) 
        /// After questions are added dynamically based on structure, the parent UI will need to make adjustments
        /// to accommodate the new location of tabbed options.
        /// </summary>
        public void AdjustHeight()
        {
            int height = 0;
            if (_auxStructItemControls.Count == 0)
            {
                height = _cbxAuxiliaryStructure.Bottom;
            }
            else
            {
                // The height follows the last control in the list. This works because AddControls
                // stacks the controls in list order, so the last one has the lowest bottom.
                foreach (Control ctrl in _auxStructItemControls)
                {
                    height = ctrl.Bottom;
                }
            }
            // The 4 pixels match the gap that AddControls leaves between items.
            Height = height + 4;
        }

        /// <summary>
        /// 2014/05/08: (WI 9028/18)
        /// Event that directs the method that relays events to current instance.
        /// </summary>
        private void AuxiliaryStructureChangedResponse(object sender, EventArgs e)
        {
            // Currently, only event handler for count and list.
            OnAuxiliaryStructureChanged();
        }

        private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (AddRemoveClicked != null)
            {
                AddRemoveClicked(this, EventArgs.Empty);
            }
        }

        #endregion Service Helper Methods
    }

    public partial class AuxiliaryStructureCountItem : UserControl
    {
        /// <summary>
        /// Each item reports its question type through the Type property, which returns the same
        /// value, so a change here must also be made in Type.
        /// </summary>
        private const AuxiliaryStructureQuestionType TYPE = AuxiliaryStructureQuestionType.Count;
        public AuxiliaryStructureCountItem()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #region Event Handlers

        public event AuxiliaryStructureCountItemChangedEventHandler AuxiliaryStructureCountItemChanged;

        protected virtual void OnAuxiliaryStructureCountItemChanged()
        {
            if (AuxiliaryStructureCountItemChanged != null)
            {
                AuxiliaryStructureCountItemChanged(this, EventArgs.Empty);
            }
        }

        private void _spinner_Spinner2ValueChanged(object sender, EventArgs e)
        {
            // Listeners are notified before the error icon is updated, so they see the new value,
            // not the error state.
            OnAuxiliaryStructureCountItemChanged();
            HandleErrorProvider();
        }

        #endregion Event Handlers

        public string Attr { get; private set; }

        public string Header { get; private set; }

        public bool ShowError { get; private set; }

        public AuxiliaryStructureQuestionType Type
        {
            get
            {
                return AuxiliaryStructureQuestionType.Count;
            }
        }

        public int GetItemValue()
        {
            return _spinner.Value;
        }

        public void SetHeaderLabelText()
        {
            _lblHeader.Text = Header;
        }

        /// <summary>
        /// 2014/07/17: (WI 9028/18) Used for loading existing answers on existing estimates.
        /// Raises purpose-built event.
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(int value)
        {
            // Setting the spinner raises its change event, which also notifies the parent before
            // the error display is refreshed here.
            _spinner.Value = value;
            HandleErrorProvider();
        }

        public void Initialize(string attr, string header, bool showError)
        {
            Attr = attr;
            Header = header;
            SetHeaderLabelText();

            ShowError = showError;
        }

        #region Service Helper Methods

        private void HandleErrorProvider()
        {
            if (!ShowError)
            {
                return;
            }

            // Errors appear only when ShowError is set. A value of zero or less shows the message,
            // and anything above zero clears it.
            int value = _spinner.Value;
            if (value <= 0)
            {
                string message = Ixrerio.Data.XVRes.XVRS._0_MUST_BE_GREATER_THAN_ZERO(Header);
                _ep.SetIconAlignment(_spinner, ErrorIconAlignment.MiddleRight);
                _ep.SetError(_spinner, message);
            }
            else
            {
                _ep.Clear();
            }
        }

        #endregion Service Helper Methods
    }

    public partial class AuxiliaryStructureListItem : UserControl
    {
        /// <summary>
        /// Each item reports its question type through the Type property and GetItemType, which
        /// return the same value, so a change here must also be made in both.
        /// </summary>
        private const AuxiliaryStructureQuestionType TYPE = AuxiliaryStructureQuestionType.List;
        public AuxiliaryStructureListItem()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #region Event Handlers

        public event AuxiliaryStructureListItemChangedEventHandler AuxiliaryStructureListItemChanged;

        protected virtual void OnAuxiliaryStructureListItemChanged()
        {
            if (AuxiliaryStructureListItemChanged != null)
            {
                AuxiliaryStructureListItemChanged(this, EventArgs.Empty);
            }
        }

        private void _cbxQuestions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Listeners are notified before the error icon is updated.
            OnAuxiliaryStructureListItemChanged();
            HandleErrorProvider();
        }

        #endregion Event Handlers

        #region Members

        /// <summary>
        /// Maintains list of (Tag, Answer) pairs that are used as inputs.
        /// </summary>
        private List<KeyValuePair<string, string>> _questionsInfo;
        private readonly Dictionary<int, string> _inputDict = new Dictionary<int, string>();

        #endregion Members

        #region Properites

        public string Attr { get; private set; }

        public string Header { get; private set; }

        public bool ShowError { get; private set; }

        public AuxiliaryStructureQuestionType Type
        {
            get
            {
                return AuxiliaryStructureQuestionType.List;
            }
        }

        #endregion Properties

        private void AddItems(List<KeyValuePair<string, string>> questionsInfo)
        {
            _questionsInfo = questionsInfo;
            if (_cbxQuestions.Items.Count > 0)
            {
                _cbxQuestions.Items.Clear();
            }

            int totalItems = _questionsInfo.Count;
            for (int i = 0; i < totalItems; i++)
            {
                var pair = _questionsInfo[i];
                string key = pair.Key;
                string value = pair.Value;
                // Items are keyed by their position in the combo box, so the tag at key i always
                // belongs to the entry shown at index i. _inputDict is never cleared here, so a
                // second call would throw on the duplicate key 0.
                _inputDict.Add(i, key);
                _cbxQuestions.Items.Add(value);
            }
        }

        private void SetHeaderLabelText()
        {
            _lblHeader.Text = Header;
        }

        /// <summary>
        /// 2014/07/17: (WI 9028/18) Used for loading existing answers on existing estimates.
        /// Raises purpose-built event.
        /// </summary>
        /// <param name="tag"></param>
        public void SetQuestionTag(string tag)
        {
            // A tag that is not in the list leaves the selection as it was, but the error display
            // is still refreshed below.
            if (_inputDict.ContainsValue(tag))
            {
                int totalItems = _inputDict.Count;
                for (int i = 0; i < totalItems; i++)
                {
                    // The keys run from 0 to Count - 1 because AddItems numbers them in order, so
                    // indexing by i cannot miss.
                    string value = _inputDict[i];
                    if (string.CompareOrdinal(value, tag) == 0)
                    {
                        _cbxQuestions.SelectedIndex = i;
                    }
                }
            }
            HandleErrorProvider();
        }
        //SetQuestionTag

        public string GetSelectedTag()
        {
            string result = "";

            // Before Initialize has run there are no items, so the result is the empty string,
            // which SetValidationFlag treats as unanswered.
            if (_questionsInfo == null)
            {
                return result;
            }

            int selIndex = _cbxQuestions.SelectedIndex;
            // SelectedIndex is -1 when nothing is chosen. That key is never present, so the empty
            // string is returned.
            if (_inputDict.ContainsKey(selIndex))
            {
                result = _inputDict[selIndex];
            }

            return result;
        }//GetSelectedTag

        public AuxiliaryStructureQuestionType GetItemType()
        {
            return AuxiliaryStructureQuestionType.List;
        }

        public void Initialize(string attr, string header, List<KeyValuePair<string, string>> questionsInfo, bool showError)
        {
            Attr = attr;
            Header = header;
            ShowError = showError;
            SetHeaderLabelText();
            AddItems(questionsInfo);
        }//Initialize

        #region Service Helper Methods

        private void HandleErrorProvider()
        {
            if (!ShowError)
            {
                return;
            }
            int index = _cbxQuestions.SelectedIndex;
            // Only a missing selection is flagged here. A chosen "NS" entry clears the error, even
            // though SetValidationFlag counts it as invalid.
            if (index < 0)
            {
                string message = Ixrerio.Data.XVRes.XVRS._0_IS_A_REQUIRED_FIELD(Header);
                _ep.SetIconAlignment(_cbxQuestions, ErrorIconAlignment.MiddleRight);
                _ep.SetError(_cbxQuestions, message);
            }
            else
            {
                _ep.Clear();
            }
        }//HandleErrorProvider

        #endregion Service Helper Methods
    }
}
