/*
 * Edits one Tag, holding the live tag and a separate Tag built from it at construction as the
 * baseline. Typed properties such as DoubleValue, TextValue, SelectedDate and SelectedPick read
 * and write the tag's string value only when Type matches, and each write calls
 * TagValueHasChanged, which updates the shared change flags and raises TagChanged.
 * GeneratePossibleTags must fill the tag lookup before Name can switch to another tag. Text tags
 * keep a most-recent-first list of up to 20 previous entries, updated on focus loss and pushed
 * asynchronously to the stored tag data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class TagMaterialEditorModel : IModel
    {
        /// <summary>
        /// Caps the previous-entries list both when it is loaded from the tag and when a new entry
        /// is added.
        /// </summary>
        private const Int32 MaxPreviousEntries = 20;
        private readonly DefaultTagChangeFlags _changeFlags;
        private Tag _currTag;
        private readonly Tag _origTag;
        /// <summary>
        /// Returned by SelectedTime whenever there is no date-time value to show.
        /// </summary>
        private readonly XWDateTime _minDate = new XWDateTime(DateTime.MinValue, SaveFormat.DateTime);
        /// <summary>
        /// Maps tag codes to tags from the last GeneratePossibleTags call; the Name setter looks up
        /// the new tag here.
        /// </summary>
        private readonly Dictionary<String, Tag> _dbTags;

        internal Action TagChanged;

        internal Boolean EditValueOnly { get; set; }

        internal Boolean IsNotEmpty
        {
            // Both the name and the value string must be non-empty.
            get { return !this.Name.IsNullOrEmpty() && !this._currTag.TagStringValue.IsNullOrEmpty(); }
        }

        internal Int32 MaxDecimalPlaces
        {
            // ReSharper disable once MagicNumber
            get { return 3; }
        }

        /// <summary>
        /// Nine integer digits plus the three decimals of MaxDecimalPlaces; MinValue mirrors it.
        /// </summary>
        internal Double MaxValue
        {
            get { return 999999999.999; }
        }

        internal Double MinValue
        {
            get { return -999999999.999; }
        }

        public String Name
        {
            get { return this._currTag.Name; }
            set
            {
                // The replacement tag comes from the lookup filled by GeneratePossibleTags, and
                // the dictionary indexer throws for a name it does not hold. NameChanged compares
                // against the original name, so switching back to it clears the flag; ValueChanged
                // is not recomputed here.
                if (Equals(value, this._currTag.Name))
                {
                    return;
                }

                this.SelectedTag = this._dbTags[value];
                this._changeFlags.NameChanged = this._origTag.Name != this._currTag.Name;
                this.TagHasChanged();
            }
        }

        /// <summary>
        /// Gets a list of the available options to auto-fill the current text field (tags.txt).
        /// </summary>
        internal ObservableCollection<String> PickListChoices { get; }

        /// <summary>
        /// Gets or sets a list of all available contacts in client, sales rep, field rep and adjuster.
        /// </summary>
        public Dictionary<String, String> PossibleContacts { get; set; }

        /// <summary>
        /// Gets or sets a list of all (valid) possible tags.
        /// </summary>
        public Dictionary<String, String> PossibleTags { get; set; }

        /// <summary>
        /// Gets a list of the previous 20 text field entries.
        /// </summary>
        public ObservableCollection<String> PreviousEntries { get; }

        internal Boolean RemoveButtonVisible
        {
            get { return !this.EditValueOnly; }
        }

        internal Tag SelectedTag
        {
            get { return this._currTag; }
            set
            {
                // Swapping the tag refreshes the pick-list and previous-entry lists but raises no
                // TagChanged by itself.
                if (Equals(value, this._currTag))
                {
                    return;
                }

                this._currTag = value;
                this.UpdatePickListChoices();
                this.UpdatePreviousEntries();
            }
        }

        internal TagTypeEnum Type
        {
            get { return this._currTag.Type; }
        }

        internal IXm8State Xm8State { get; }

        /// <summary>
        /// Gets or sets the double value of the tag. (Number, Currency)
        /// </summary>
        public Double DoubleValue
        {
            get
            {
                switch (this.Type)
                {
                    case TagTypeEnum.Number:
                    case TagTypeEnum.Currency:
                        Double value;
                        // A value that does not parse reads as 0.0 instead of failing.
                        return Double.TryParse(this._currTag.TagStringValue, out value) ? value : 0.0;
                    default:
                        return 0.0;
                }
            }
            set
            {
                // Writes for any type other than Number or Currency are ignored.
                switch (this.Type)
                {
                    case TagTypeEnum.Number:
                    case TagTypeEnum.Currency:
                        this._currTag.SetValue(value);
                        this.TagValueHasChanged();
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected contact value of the tag.
        /// </summary>
        public String SelectedContact
        {
            get { return this.IsContact ? this._currTag.TagStringValue : ""; }
            set
            {
                if (!this.IsContact)
                {
                    return;
                }

                this._currTag.SetValue(value);
                this.TagValueHasChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected date value of the tag. (Date, Time)
        /// </summary>
        internal DateTime? SelectedDate
        {
            get
            {
                // Null for non-date types and for an empty stored value.
                return this.IsDate ? this.GetDateTime()?.DateTime : (DateTime?) null;
            }
            set
            {
                // Null clears nothing; it is ignored like a write to a non-date tag.
                if (!this.IsDate || !value.HasValue)
                {
                    return;
                }

                if (this.IsTime)
                {
                    // A DateTime tag keeps its current time of day and only takes the new date;
                    // SetDateTimeTag raises the change.
                    this.SetDateTimeTag(value, this.SelectedTime);
                }
                else if (this.IsDate)
                {
                    // A Date tag stores the date part only, so a value at 14:30 is saved as
                    // midnight of that day.
                    this._currTag.SetValue(value.GetValueOrDefault().Date);
                    this.TagValueHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected picklist value of the tag.
        /// </summary>
        public String SelectedPick
        {
            get { return this.IsPickList ? this._currTag.TagStringValue : ""; }
            set
            {
                if (!this.IsPickList)
                {
                    return;
                }

                this._currTag.SetValue(value);
                this.TagValueHasChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected time value of the tag. (Time)
        /// </summary>
        internal XWDateTime SelectedTime
        {
            get
            {
                switch (this.Type)
                {
                    case TagTypeEnum.DateTime:
                        return this.GetDateTime() ?? this._minDate;
                    default:
                        return this._minDate;
                }
            }
            set
            {
                switch (this.Type)
                {
                    case TagTypeEnum.DateTime:
                    {
                        // SetDateTimeTag already raises the change, so TagChanged fires twice for
                        // each time edit.
                        this.SetDateTimeTag(this.SelectedDate, value);
                        this.TagValueHasChanged();
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text value of the tag. (Text, Pick)
        /// </summary>
        public String TextValue
        {
            // Pick-list tags also count as text, so for them TextValue and SelectedPick read and
            // write the same string.
            get { return this.IsText ? this._currTag.TagStringValue : ""; }
            set
            {
                if (!this.IsText)
                {
                    return;
                }

                this._currTag.SetValue(value);
                this.TagValueHasChanged();
            }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "Contact".
        /// </summary>
        internal Boolean IsContact
        {
            get { return this.Type == TagTypeEnum.Contact; }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "Currency".
        /// </summary>
        internal Boolean IsCurrency
        {
            get { return this.Type == TagTypeEnum.Currency; }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "Date" or "Time".
        /// </summary>
        internal Boolean IsDate
        {
            get
            {
                switch (this.Type)
                {
                    case TagTypeEnum.Date:
                    case TagTypeEnum.DateTime:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "Number".
        /// </summary>
        internal Boolean IsNumber
        {
            get { return this.Type == TagTypeEnum.Number; }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "PickList".
        /// </summary>
        internal Boolean IsPickList
        {
            get { return this.Type == TagTypeEnum.PickList; }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "Text" or "Pick".
        /// </summary>
        internal Boolean IsText
        {
            get
            {
                switch (this.Type)
                {
                    case TagTypeEnum.Text:
                    case TagTypeEnum.PickList:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a bool that determines if the tag type is "Time".
        /// </summary>
        internal Boolean IsTime
        {
            get { return this.Type == TagTypeEnum.DateTime; }
        }

        public TagMaterialEditorModel(Tag tag, IXm8State xm8State, DefaultTagChangeFlags changeFlags)
        {
            this.Xm8State = xm8State;
            this._dbTags = new Dictionary<String, Tag>();
            this._currTag = tag;

            // The copy is the baseline both change flags compare against.
            this._origTag = new Tag(tag);

            this.PickListChoices = new ObservableCollection<string>();
            this.PossibleContacts = new Dictionary<string, string>();
            this.PossibleTags = new Dictionary<string, string>();
            this.PreviousEntries = new ObservableCollection<string>();

            this.UpdatePickListChoices();
            this.UpdatePreviousEntries();

            this._changeFlags = changeFlags;
            // The flags object is shared with the caller, so resetting it here starts this editing
            // session with nothing marked changed.
            this._changeFlags.ResetFlags();
        }

        /// <summary>
        /// Generate proper possible contacts dictionary, based on effective type names and Ids.
        /// E.g. Client+Type would be a unique typename and Id combination.
        /// </summary>
        /// <param name="rows">TypeListRow rows to check and generate dictionary from.</param>
        public void GeneratePossibleContacts(IEnumerable<TypeListRow> rows)
        {
            // Keyed by type name with the contact name as value; duplicate type names make
            // ToDictionary throw.
            var contactDic = rows.ToDictionary(tlr => tlr.TypeName, tlr => tlr.Name);
            this.PossibleContacts = contactDic;
        }

        public void GeneratePossibleTags(IEnumerable<TagSmartListRow> rows, Func<String, Boolean> tagInUse, Action<List<String>> verify)
        {
            var tagDic = new Dictionary<String, String>();
            // Rebuilds the lookup from scratch, so tags from an earlier call cannot be selected.
            this._dbTags.Clear();
            var tags = new List<String>();

            foreach (var row in rows)
            {
                var tagCode = row.TagCode;
                // Every code goes to the verify list, including tags skipped below as in use.
                tags.Add(tagCode);

                // The current tag is always kept even if in use, and its previous entries are
                // refreshed from the stored row.
                if (tagCode.Equals(this.Name))
                {
                    this._currTag.PreviousEntries = row.Tag.PreviousEntries;
                    this.UpdatePreviousEntries();
                }
                else if (SysFunc.RunFunc(tagInUse, tagCode, false))
                {
                    continue;
                }

                // A duplicate tag code in the rows makes Add throw.
                this._dbTags.Add(tagCode, row.Tag);
                tagDic.Add(tagCode, tagCode);
            }

            SysAction.RunAction(verify, tags);
            this.PossibleTags = tagDic;
        }

        [CanBeNull]
        private XWDateTime GetDateTime()
        {
            var tag = this._currTag;
            if (this.IsDate && !tag.TagStringValue.IsNullOrEmpty())
            {
                // The stored string is parsed as a database date value and given the date-time
                // save format.
                return XWDateTime.FromDb(tag.TagStringValue).WithSaveFormat(SaveFormat.DateTime);
            }

            return null;
        }

        public void OnTextFieldLostFocus()
        {
            if (!this.IsText)
            {
                return;
            }

            var text = this._currTag.TagStringValue;
            if (text.IsNullOrEmpty())
            {
                return;
            }

            // Already first in the list, so nothing moves and nothing is stored again.
            if (this.PreviousEntries.Count > 0 && this.PreviousEntries[0] == text)
            {
                return;
            }

            // Most-recent-first ordering: with entries A, B, C and text C the list becomes C, A,
            // B; new text goes on top.
            var indexOfText = this.PreviousEntries.IndexOf(text);
            if (indexOfText > -1)
            {
                this.PreviousEntries.Move(indexOfText, 0);
            }
            else
            {
                this.PreviousEntries.Insert(0, text);
            }
            // Trims the oldest entries, so a 21st entry drops the last one.
            while (this.PreviousEntries.Count > MaxPreviousEntries)
            {
                this.PreviousEntries.RemoveAt(this.PreviousEntries.Count - 1);
            }

            // The same entry is also pushed to the stored tag data so later editors see it.
            UpdateDbPrevEntries(this.Name, text);
        }

        private void SetDateTimeTag(DateTime? date, XWDateTime time)
        {
            // A missing date falls back to today.
            if (!date.HasValue)
            {
                date = DateTime.Today;
            }

            if (this.IsDate)
            {
                var value = date.GetValueOrDefault();
                // A null time keeps the time of day already in the date value; milliseconds are
                // always dropped.
                var empty = time == null;

                var hour = empty ? value.Hour : time.Hour;
                var min = empty ? value.Minute : time.Minute;
                var sec = empty ? value.Second : time.Second;

                this.SelectedTag.SetValue(new DateTime(value.Year, value.Month, value.Day, hour, min, sec));
                this.TagValueHasChanged();
            }
        }

        private void TagHasChanged()
        {
            SysAction.RunAction(TagChanged);
        }

        private void TagValueHasChanged()
        {
            // Compares strings, so editing a value back to the original clears ValueChanged.
            this._changeFlags.ValueChanged = !Equals(this._origTag.TagStringValue, this._currTag.TagStringValue);
            this.TagHasChanged();
        }

        public override string ToString()
        {
            return $"{this.Name} - {this._currTag.TagStringValue}";
        }

        private void UpdateDbPrevEntries(String tagName, String newEntry)
        {
            var instanceData = this.Xm8State.CoreTables.InstanceData;
            // Runs in the callback after the tag data is fetched; a null result skips the update.
            instanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, tagData =>
            {
                if (tagData == null)
                {
                    return;
                }

                TagDoc tagCopy = null;

                foreach (var tag in tagData)
                {
                    if (tag.Doc != null)
                    {
                        // Works on a copy of each stored document, so the fetched data is changed
                        // only through the save below.
                        var copy = new TagDoc();
                        copy.CloneReferenceFrom(tag.Doc);
                        if (tagName == copy.Tag.Name)
                        {
                            tagCopy = copy;
                            break;
                        }
                    }
                }

                // No stored tag with this name means there is nothing to update.
                if (tagCopy == null)
                {
                    return;
                }

                tagCopy.PushEntry(newEntry);
                // Only a successful save produces the bytes sent back as the update for this tag.
                if (TagDoc.Save(tagCopy, out var bits))
                {
                    instanceData.UpdateAsync(InstanceDataType.TagData, tagName, String.Empty, bits, null);
                }
            });
        }

        private void UpdatePickListChoices()
        {
            // Cleared first so a tag without choices shows an empty list.
            this.PickListChoices.Clear();
            if (this._currTag.Choices == null)
            {
                return;
            }

            foreach (var entry in this._currTag.Choices)
            {
                this.PickListChoices.Add(entry);
            }
        }

        private void UpdatePreviousEntries()
        {
            // The text value is read before the list is cleared and written back afterwards, so
            // the tag's value ends as it was before the refresh.
            var currValue = this.TextValue;
            this.PreviousEntries.Clear();
            // Non-text tags, and tags with no stored entries, leave the list empty and skip the
            // write-back.
            if (this._currTag.PreviousEntries == null || !this.IsText)
            {
                return;
            }

            for (var i = 0; i < this._currTag.PreviousEntries.Length && i < MaxPreviousEntries; ++i)
            {
                var entry = this._currTag.PreviousEntries[i];
                this.PreviousEntries.Add(entry);
            }

            if (currValue != null)
            {
                this._currTag.SetValue(currValue);
            }
        }
    }
}
