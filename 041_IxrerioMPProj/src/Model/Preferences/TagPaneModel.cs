/*
 * Keeps a list of tag editor rows in step with a shared TagItemSync and reports every add, remove
 * or edit through the TagsChanged delegate. Every editor the pane creates is subscribed to
 * TagsChangedEvent and unsubscribed when removed. RemovedTagMouseLeft is set just before an event
 * is raised so the callback learns whether it came from a removal, then cleared.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Core.Data;
using Ixrerio.MP.Global.Model;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Data.Enums;
using Core.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
	public class TagPaneModel : IModel
	{
		internal Action<string> OnPropertyChange;
		private IXm8State _xm8State;
		private string _addTagButtonText;
        /// <summary>
        /// Called with the current RemovedTagMouseLeft value: true after RemoveTagEditor or
        /// MouseLeft, false for additions and edits.
        /// </summary>
        public TagsChangedDelegate TagsChanged;

		public ObservableCollection<Tag> CurrentTags => this.Sync.UsedTags;

		public ObservableCollection<Tag> AvailableTags => this.Sync.AvailableTags;

		public ObservableCollection<TagEditorModel> Tags { get; set; }

		/// <summary>
		/// True when any editor's selected tag has a null or empty TagStringValue; an empty Tags
		/// list gives false.
		/// </summary>
		public bool HasValuelessTag
		{
			get
			{
				return this.Tags.Any(editor => string.IsNullOrEmpty(editor.SelectedTag.TagStringValue));
			}
		}

		public TagItemSync Sync { get; private set; }

		/// <summary>
		/// This value is set when the user clicks on the remove tag button, so that if the mouse returns to the AddTag grid
		/// but does not enter the actual parent grid, and leaves the AddTag container without showing any remove button, this
		/// value will be true and the parent container will hide the AddTag container
		/// </summary>
		public bool RemovedTagMouseLeft { get; set; }

		public bool Enabled { get; set; }

		public bool DialogAccepted { get; set; }

		public string AddTagButtonText
		{
			get
			{
				return this._addTagButtonText;
			}
			set 
			{
				this._addTagButtonText = value;
				this.OnChange("AddTagButtonText");
			}
		}
		
		/// <summary>
		/// A no-op by default. Each editor gets the delegate held here when it is created, so
		/// assigning a new TagSet later leaves existing editors unchanged.
		/// </summary>
		public Action TagSet = () => { };

        public delegate void TagsChangedDelegate(bool remove);

		public TagPaneModel(TagItemSync sync, IXm8State xm8State)
		{
			Tags = new ObservableCollection<TagEditorModel>();
			Sync = sync;
			_xm8State = xm8State;
			TagEditorModel.SyncTranslator(Sync, _xm8State);
			RemovedTagMouseLeft = false;
			_addTagButtonText = RS.GLOBAL_ADD_TAG;
			Enabled = true;
		}

		public TagPaneModel(TagItemSync sync, IEnumerable collection, IXm8State xm8State)
			: this(sync, xm8State)
		{
			_xm8State = xm8State;
			RemovedTagMouseLeft = false;
			foreach (Tag tag in collection)
			{
				// EditValueOnly is decided from the raw tag name, before the name is translated
				// for display below.
				var tagEditorModel = new TagEditorModel(Sync,_xm8State, false)
				{
					TagSet = TagSet,
					EditValueOnly = tag.Name == "Date"
				};

				tagEditorModel.TagStringValueChanged += new Action(TagsChangedEvent);
				tagEditorModel.TagNameChanged += new Action(TagsChangedEvent);

				Tags.Add(tagEditorModel);
				// The tag's Name is overwritten in place with its display form before the tag
				// becomes the editor's selection.
				tag.Name = _xm8State.Translator.TagTypeDescToDisplay(tag.Name);
				tagEditorModel.SelectedTag = tag;
			}
		}

		/// <summary>
		/// The visibility flags are copied only here; editors built by the constructors or
		/// UpdateTagCollection keep their own defaults.
		/// </summary>
		public void AddTag()
		{
			var tagEditor = new TagEditorModel(Sync, _xm8State, false)
			{
				IsSmartListButtonVisible = this.IsSmartListButtonVisible,
				IsValueVisible = this.IsValueVisible,
				TagSet = TagSet
			};

			tagEditor.TagNameChanged += TagsChangedEvent;
			tagEditor.TagStringValueChanged += TagsChangedEvent;

			this.Tags.Add(tagEditor);
			this.TagsChangedEvent();
        }
		
		/// <summary>
		/// Unsubscribing with a new Action works because delegates compare equal on target and
		/// method.
		/// </summary>
		public void RemoveTagEditor(TagEditorModel tagEditor)
		{
			Sync.ReleaseTag(tagEditor.SelectedTag);
			Tags.Remove(tagEditor);
			tagEditor.TagNameChanged -= new Action(TagsChangedEvent);
			tagEditor.TagStringValueChanged -= new Action(TagsChangedEvent);
			RemovedTagMouseLeft = true;
			TagsChangedEvent();
		}
		
		public void UpdateTagCollection(IEnumerable collection)
		{
			UpdateTagCollection(collection, false);
		}

		public void UpdateTagCollection(IEnumerable collection, bool useTagsProvided)
		{
			// A copy is iterated because RemoveTagEditor removes items from Tags, which would
			// break enumeration of Tags itself.
			var allTags = new global::System.Collections.Generic.List<TagEditorModel>(Tags);

			// clear old tags
			foreach(TagEditorModel tag in allTags)
			{
				RemoveTagEditor(tag);
			}

			// create new tags
			foreach (Tag tag in collection)
			{
				TagEditorModel tagEditor = null;
				// With useTagsProvided the tag goes to the editor's constructor and one change
				// event is raised per tag; otherwise the tag becomes SelectedTag after the editor
				// is added, and that setter is left to raise any event.
				if (useTagsProvided)
				{
					tagEditor = new TagEditorModel(Sync, _xm8State, false, tag);
				}
				else
				{
					tagEditor = new TagEditorModel(Sync, _xm8State, false);
				}
				
				tagEditor.TagSet = TagSet;
				tagEditor.EditValueOnly = tag.Name == "Date";
				tagEditor.TagNameChanged +=  TagsChangedEvent;
				tagEditor.TagStringValueChanged += TagsChangedEvent;

				Tags.Add(tagEditor);

				// only add tags produces via the datarow construction once
				if (useTagsProvided)
				{
					TagsChangedEvent();
				}
				else
				{
					tagEditor.SelectedTag = tag;
				}
			}
		}
		
		public void MouseLeft()
		{
			RemovedTagMouseLeft = true;
			TagsChangedEvent();
		}

		private void TagsChangedEvent()
		{
			TagsChangedDelegate dele = TagsChanged;
            if (dele != null)
            {
				dele(RemovedTagMouseLeft);
            }
			// Reset after each raise so a flag from one removal does not carry into the next
			// event.
			RemovedTagMouseLeft = false;
        }
		
		private void OnChange(string propName)
		{
			if (OnPropertyChange != null)
				OnPropertyChange(propName);
		}

		public void RemoveValuelessTags()
		{
			var allTags = new global::System.Collections.Generic.List<TagEditorModel>(Tags);

			// The filter runs over the copy, so removing editors from Tags during the loop is
			// allowed.
			foreach(TagEditorModel tagEditor in allTags.Where(editor => string.IsNullOrEmpty(editor.SelectedTag.TagStringValue)))
			{
                RemoveTagEditor(tagEditor);
			}
		}

        public bool IsSmartListButtonVisible
        {
            get { return this._isSmartListButtonVisible; }
            set { this._isSmartListButtonVisible = value; }
        }

        public bool IsValueVisible
        {
            get { return this._isValueVisible; }
            set { this._isValueVisible = value; }
        }

        private bool _isSmartListButtonVisible = true;
        private bool _isValueVisible = true;
    }
}
