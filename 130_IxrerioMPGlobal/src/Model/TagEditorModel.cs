/*
 * Edits one tag: it resolves the tag for a chosen name through a shared TagItemSync, keeps its
 * value and a pick list of choices or earlier entries, and writes new text entries back to the tag
 * instance data. The SelectedTag setter is the main path: it swaps in the resolved tag, copies
 * data over, rebuilds the pick list and raises the public callbacks in a fixed order.
 * FinalizeTextEntry moves the latest text value to the top of the entries and persists it, while
 * AvailableTagsChanged refreshes the tags that Sync offers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	public class TagEditorModel : IModel
	{
		/// <summary>
		/// Baseline for HasChanges; it equals the starting tag, except in the constructor that
		/// takes an existing tag, where it is a separate empty-named tag.
		/// </summary>
		private Tag _originalTag;
		private Tag _tag;
		private bool _isProjMan;

		#region * Properties *
		
		public TagItemSync Sync
		{
			get;
			private set;
		}

		public Tag SelectedTag
		{
			get
			{
				return _tag;
			}
			set
			{
				Tag oldTag = _tag;
				// value must be non-null, and Sync decides which tag instance its name maps to.
				_tag = Sync.ChangeTag(_tag, value.Name);
				// When Sync maps back to an equal tag, no data is copied and no callback fires.
				if (!oldTag.Equals(_tag))
				{
					CopyTagData(value, _tag);
					ChangePickListItems(_tag);
					SysAction.RunAction(TagNameChanged);
					if (oldTag.Name.Length == 0) // if oldTag name is empty, pop open appropriate edit control
					{
						SysAction.RunAction(TagSet);
					}
					
					SysAction.RunAction(TagSelected, SelectedTag);
				}
			}
		}

		public bool EditValueOnly
		{
			get;
			set;
		}
		
		public bool RemoveButtonVisible
		{
			get { return !EditValueOnly; }
		}
		
		public ObservableCollection<string> PickListAvailChoices
		{
			get;
			private set;
		}
		
		public IXm8State Xm8State
		{
			get;
			private set;
		}

		public bool IsProjMan
		{
			get
			{
				return _isProjMan;
			}
			private set
			{
				_isProjMan = value;
				// The |= means project-management mode can only turn date hiding on, never clear
				// it; Sync must already be set, and each constructor assigns it before this setter
				// runs.
				Sync.HideDateTag |= _isProjMan;
			}
		}

		bool _isSmartListButtonVisible = true;
		public bool IsSmartListButtonVisible
		{
			get
			{
				return _isSmartListButtonVisible;
			}
			set
			{
				_isSmartListButtonVisible = value;
			}
		}

		bool _isValueVisible = true;
		public bool IsValueVisible
		{
			get
			{
				return _isValueVisible;
			}
			set
			{
				_isValueVisible = value;
			}
		}

				
		public System.Action TagNameChanged = () => {};
		public System.Action TagStringValueChanged = () => {};
		public System.Action<Tag> TagSelected = (Tag a) => { };
		public System.Action TagSet = () => {};

		public bool HasChanges
		{
			get
			{
				// Compares with != against the baseline, so this becomes true once SelectedTag is
				// replaced by a tag that differs from it.
				return _originalTag != _tag;
			}
		}
		#endregion
		
		#region * TagEditorModel *
		
		public TagEditorModel(TagItemSync tagSync, IXm8State xm8State, bool isProjMan)
		{
			PickListAvailChoices = new ObservableCollection<string>();
			_tag = new Tag();
			_tag.Name = "";
			_tag.Type = TagTypeEnum.Text;
			Sync = tagSync;
			Xm8State = xm8State;
			_originalTag = _tag;
			IsProjMan = isProjMan;
		}
		
		public TagEditorModel(TagItemSync tagSync, IXm8State xm8State, bool isProjMan, Tag tag) 
		{
			PickListAvailChoices = new ObservableCollection<string>();
			Sync = tagSync;
			Xm8State = xm8State;
			_tag = tag;
			_originalTag = new Tag {Name = ""};
			IsProjMan = isProjMan;
			
			ChangePickListItems(_tag);

			// Adds the tag to the used tags only when no used tag already has its name.
			var tempTagsList = new List<Tag>(tagSync.UsedTags);
			if (!tempTagsList.Any(t => t.Name == _tag.Name))
			{
				tagSync.UsedTags.Add(_tag);
			}
		}
		
		public TagEditorModel(TagItemSync tagSync, String tagToSelect, IXm8State xm8State, bool isProjMan)
			: this(tagSync, xm8State, isProjMan)
		{
			// Replaces the blank tag from the chained constructor with the tag Sync resolves for
			// tagToSelect and resets the baseline to it, so HasChanges begins false.
			_tag = Sync.ChangeTag(new Tag(), tagToSelect);
			_originalTag = _tag;
		}
		
		#endregion
		
		#region * AvailableTagsChanged *

		public void AvailableTagsChanged(Action onComplete)
		{
			Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, (items =>
			{
				GetSelectionItemsCallback(items);
				// onComplete runs even when the callback returned early on null data.
				SysAction.RunAction(onComplete);
			}));
		}

		private void GetSelectionItemsCallback(IEnumerable<InstanceDataSelectionItem> tagData)
		{
			var sanitizedTags = new List<Tag>();
			
			if (tagData == null)
			{
				// With null data, Sync keeps its previous tags and no names are translated.
				return;
			}
			
			foreach (InstanceDataSelectionItem o in tagData)
			{
				if (o.Doc != null)
				{
					var td = new TagDoc();
					td.CloneReferenceFrom(o.Doc);
					Tag t = td.Tag;
					sanitizedTags.Add(t);
				}
			}
			if (!Sync.HideDateTag)
			{
				// Adds the built-in Date tag unless it is hidden, and skips it when Tag equality
				// finds it already in the list.
				var dateTag = new Tag
				{
					Name = "Date", 
					Type = TagTypeEnum.Date, 
					Choices = new List<string>(0)
				};
				
				if (!sanitizedTags.Contains(dateTag))
				{
					sanitizedTags.Add(dateTag);
				}
			}
			
			Sync.UpdateAllPossibleTags(sanitizedTags);
			SyncTranslator(Sync, Xm8State);
		}

		public static void SyncTranslator(TagItemSync sync, IXm8State xm8State)
		{
			foreach (var tag in sync.AvailableTags)
			{
				// Rewrites each available tag's name in place into its display form.
				tag.Name = ((Translator)xm8State.Translator).TagTypeDescToDisplay(tag.Name);
			}
		}

		private void ChangePickListItems(Tag selectedTag)
		{
			PickListAvailChoices.Clear();
			// Text and AlphaNumeric tags show earlier entries and need a non-null PreviousEntries;
			// PickList tags show their Choices, which must be non-null; any other type leaves the
			// list empty.
			switch (selectedTag.Type)
			{
				case TagTypeEnum.Text:
				case TagTypeEnum.AlphaNumeric:
					if (selectedTag.PreviousEntries.Length > 0)
					{
						foreach (var preventry in selectedTag.PreviousEntries)
						{
							PickListAvailChoices.Add(preventry);
						}
					}
					break;
				case TagTypeEnum.PickList:
					List<string> tagChoices = selectedTag.Choices;
					foreach (var choice in tagChoices)
					{
						PickListAvailChoices.Add(choice);
					}
					break;
			}
		}
		#endregion
		
		#region * CopyTagData *
		
		private static void CopyTagData(Tag sourceTag, [NotNull] Tag destinationTag)
		{
			// Only non-empty source values overwrite, so empty source fields keep the
			// destination's data; lists and arrays are assigned by reference, not copied.
			if (sourceTag != null)
			{
				if (sourceTag.Choices != null && sourceTag.Choices.Count > 0)
				{
					destinationTag.Choices = sourceTag.Choices;
				}

				if (sourceTag.PreviousEntries != null && sourceTag.PreviousEntries.Length > 0)
				{
					destinationTag.PreviousEntries = sourceTag.PreviousEntries;
				}

				if (!string.IsNullOrEmpty(sourceTag.TagStringValue))
				{
					destinationTag.TagStringValue = sourceTag.TagStringValue;
				}
			}
		}
		
		#endregion
		
		internal void SetSelectedTagValue(string value)
		{
			if (value == null)
				value = string.Empty;

			// Null becomes empty and surrounding whitespace is trimmed, so "  abc " is stored as
			// "abc".
			SelectedTag.TagStringValue = value.Trim();
			
			SysAction.RunAction(TagStringValueChanged);
		}
		
		#region * Database Managment Code *

		private void UpdateDBPrevEntries(string tagName, string newEntry)
		{
			IInstanceData instanceData = Xm8State.CoreTables.InstanceData;
			
			// Reloads all tag documents and updates only the first one whose tag name matches; no
			// match, null data or a failed save leaves the stored data unchanged.
			instanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, (tagData =>
			{
				if (tagData == null)
				{
					return;
				}
				
				TagDoc tdForName = null;
				foreach (InstanceDataSelectionItem o in tagData )
				{
					if (o.Doc != null)
					{
						var tdoc = new TagDoc();
						tdoc.CloneReferenceFrom(o.Doc);
						if (tagName == tdoc.Tag.Name)
						{
							tdForName = tdoc;
							break;
						}
					}
				}
				
				if ( tdForName != null )
				{
					tdForName.PushEntry(newEntry);
					byte[] modifiedBytes;
					if ( XactDoc.Save(tdForName, out modifiedBytes) )
					{
						instanceData.UpdateAsync(InstanceDataType.TagData, tagName, "", modifiedBytes, null);
					}
				}
			}));
		}

		internal void FinalizeTextEntry()
		{
			Tag assocTag = SelectedTag;

			string val = assocTag.TagStringValue;
			switch (assocTag.Type)
			{
				case TagTypeEnum.Text:
				case TagTypeEnum.AlphaNumeric:
					// Nothing changes when the value is already first; otherwise an existing value
					// moves to the front, so choices [b, a] with value a become [a, b], and a new
					// value is inserted at index 0.
					if (PickListAvailChoices.Count == 0 || PickListAvailChoices[0] != val)
					{
						int existingEntry = PickListAvailChoices.IndexOf(val);
						if (existingEntry > -1)
						{
							PickListAvailChoices.Move(existingEntry, 0);
						}
						else
						{
							PickListAvailChoices.Insert(0, val);
						}

						var choiceList = new List<string>(PickListAvailChoices);
						int choiceCount = choiceList.Count;

						//Clamp the number of choices
						const int cMaxChoices = 20;
						// Only the stored PreviousEntries is clamped: with 20 choices and a new
						// value, 21 items become 20 by dropping the last, while
						// PickListAvailChoices keeps all 21.
						if (choiceCount > cMaxChoices)
						{
							choiceList.RemoveRange(cMaxChoices, choiceCount - cMaxChoices);
						}

						assocTag.PreviousEntries = choiceList.ToArray();

						UpdateDBPrevEntries(assocTag.Name, val);
						SelectedTag.SetValue(val);
					}
					break;
			}
		}
		
		#endregion
	}
}
