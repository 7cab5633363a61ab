/*
 * Tracks which tag editor presenters were added to or removed from a tag pane, and holds the
 * change flags of each tag. AddTag and RemoveTag record presenters in two lists. Removing a
 * presenter that is still pending as added simply drops it from the added list. TagsAdded and
 * TagsRemoved first call CheckTags, which cancels any presenter that sits in both lists. CheckTags
 * only runs again after the next AddTag or RemoveTag clears _checked. TagsChanged is read from,
 * and written to, the per-tag flags in TagFlags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using static Core.Data.PreferenceChanges;
using Shared;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Global.Data
{
    public class TagPaneChangeFlags : ChangeFlagsBase<TagPaneChangeFlags>
    {
        /// <summary>
        /// True once CheckTags has reconciled the added and removed lists; AddTag and RemoveTag
        /// reset it so the next read recomputes.
        /// </summary>
        private bool _checked;
        private readonly List<TagMaterialEditorPresenter> _addedTags;
        private readonly List<TagMaterialEditorPresenter> _removedTags;

        #region Props & Vas

        #region Prop: TagFlags - List<DefaultTagChangeFlags>
        /// <summary>
        /// Gets/Sets the value of the tag flags collection
        /// </summary>
        public List<DefaultTagChangeFlags> TagFlags { get; set; }
        #endregion

        #region Prop: TagsAdded - bool
        /// <summary>
        /// Gets whether any tags were added
        /// </summary>
        public bool TagsAdded
        {
            get
            {
                if (!_checked)
                    CheckTags();

                return _addedTags.Count > 0;
            }
        }
        #endregion

        #region Prop: TagsChanged - bool
        /// <summary>
        /// Gets/Sets whether any of the tags have changed
        /// </summary>
        public new bool TagsChanged
        {
            get
            {
                // An empty TagFlags list reports false.
                return TagFlags.Any(flag => flag.AnyChanged());
            }
            set
            {
                if (value)
                {
                    // Setting true only marks the first flag's NameChanged, which is enough to
                    // make the getter true; with no flags the call changes nothing and the getter
                    // stays false.
                    if (TagFlags.Count > 0)
                        TagFlags[0].NameChanged = true;
                }
                else
                {
                    // Setting false resets every flag, so the getter then returns false.
                    foreach (var tagFlag in TagFlags)
                        tagFlag.ResetFlags();
                }
            }
        }
        #endregion

        #region Prop: TagsRemoved - bool
        /// <summary>
        /// Gets whether any tags were removed
        /// </summary>
        public bool TagsRemoved
        {
            get
            {
                if (!_checked)
                    CheckTags();

                return _removedTags.Count > 0;
            }
        }
        #endregion

        #endregion

        #region Constructors
        public TagPaneChangeFlags()
        {
            TagFlags = new List<DefaultTagChangeFlags>();
            _addedTags = new List<TagMaterialEditorPresenter>();
            _removedTags = new List<TagMaterialEditorPresenter>();
        }
        #endregion

        #region Methods

        public void AddTag(TagMaterialEditorPresenter tag)
        {
            _checked = false;
            _addedTags.Add(tag);
        }

        private void CheckTags()
        {
            if (_checked)
                return;

            var toRemove = new List<TagMaterialEditorPresenter>();
            // Only _removedTags is modified inside this loop, because the lazy Where is still
            // enumerating _addedTags; removals from _addedTags wait for the second loop, since
            // changing a list during enumeration throws.
            foreach (var tag in _addedTags.Where(tag => _removedTags.Contains(tag)))
            {
                // Example: RemoveTag(p) then AddTag(p) leaves p in both lists, so it is dropped
                // from both and counts as neither added nor removed.
                _removedTags.Remove(tag);
                toRemove.Add(tag);
            }

            foreach (var tag in toRemove)
                _addedTags.Remove(tag);

            _checked = true;
        }

        public void RemoveTag(TagMaterialEditorPresenter tag)
        {
            _checked = false;
            // Example: a blank tag added in this session and then removed nets out to nothing,
            // rather than being recorded as a removal.
            if (_addedTags.Contains(tag))
            {
                _addedTags.Remove(tag);
                return;
            }

            _removedTags.Add(tag);
        }
        #endregion
    }
}
