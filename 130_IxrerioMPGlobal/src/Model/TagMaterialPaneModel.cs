/*
 * Builds and maintains the ordered, observable list of tag editor presenters for a tag pane.
 * PresenterInitialized fills the list from the TagCollection. AddTag wraps each tag in an editor
 * model and presenter, wires the presenter's callbacks back to this model, and registers its
 * change flags in the shared TagPaneChangeFlags. AddTag clears IsLast on the previous last
 * presenter, and the removal paths set it on the new last one. RemoveTag and VerifyTagsStillExist
 * drop presenters; verification reports its removals through ShowSnackbar.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Data;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.MP.Global.Model
{
    public class TagMaterialPaneModel : IModel
    {
        #region props + vars

        #region prop: Tags - ObservableCollection<TagMaterialEditorPresenter>
        /// <summary>
        /// Order matters, because the last presenter carries the IsLast marker.
        /// </summary>
        public ObservableCollection<TagMaterialEditorPresenter> Tags { get; }
        #endregion

        #region prop: Xm8State - IXm8State
        internal IXm8State Xm8State { get; set; }
        #endregion

        #region var: _changeFlags - TagPaneChangeFlags
        private readonly TagPaneChangeFlags _changeFlags;
        #endregion

        #region var: _tagCollection - TagCollection
        private readonly TagCollection _tagCollection;
        #endregion

        #region var: ShowTagSmartList - Action<TagSmartListPresenter>
        /// <summary>
        /// AddTag copies this delegate's current value into each new presenter, so it must be
        /// assigned before PresenterInitialized; assigning it later does not update presenters that
        /// already exist.
        /// </summary>
        internal Action<TagSmartListPresenter> ShowTagSmartList;
        #endregion

        #region var: ShowContactSmartList - Action<ContactSmartListPresenter>
        internal Action<ContactSmartListPresenter> ShowContactSmartList;
        #endregion

        #region event: TagChanged - Action
        /// <summary>
        /// Raised through SysAction.RunAction when a tag's editor reports a change or a tag is
        /// removed; RemoveTag and TagHasChanged skip it when it is null.
        /// </summary>
        internal Action TagChanged;
        #endregion

        #region var: ShowSnackbar - Action<string>
        /// <summary>
        /// TagsWereRemoved uses this to report tags dropped by VerifyTagsStillExist.
        /// </summary>
        internal Action<string> ShowSnackbar;
        #endregion
        #endregion

        #region constructors

        #region constructor: TagMaterialPaneModel(IXm8State, TagCollection, TagPaneChangeFlags)
        /// <summary>
        /// Tags starts empty; nothing is loaded until PresenterInitialized runs.
        /// </summary>
        public TagMaterialPaneModel([NotNull] IXm8State xm8State, [NotNull] TagCollection tagCollection, [NotNull] TagPaneChangeFlags changeFlags)
        {
            Tags = new ObservableCollection<TagMaterialEditorPresenter>();
            Xm8State = xm8State;
            _tagCollection = tagCollection;
            _changeFlags = changeFlags;
        }
        #endregion

        #endregion

        #region Methods

        public void PresenterInitialized()
        {
            // Loads the collection passed to the constructor.
            InitializeTags(_tagCollection);
        }

        #region Initialize Presenters
        private void InitializeTags(TagCollection tagCollection)
        {
            // Clearing first makes the list mirror the collection rather than append to it.
            Tags.Clear();
            foreach (var tag in tagCollection)
            {
                AddTag(tag);
            }
        }
        #endregion

        #region Add Tag(s)

        /// <summary>
        /// A null tag means the user asked for a new row, so a blank Unspecified tag is created and
        /// recorded as added. Tags passed in while loading are not recorded as added.
        /// </summary>
        public void AddTag(Tag tag = null)
        {
            // if no tag was given, create an empty one and flag it as added
            var added = false;
            if (tag == null)
            {
                added = true;
                tag = new Tag
                {
                    Name = "",
                    Type = TagTypeEnum.Unspecified,
                };
            }

            // Setup IsLast
            if (Tags.Count > 0)
                Tags.Last().IsLast = false;

            // The flags created here go both to the editor model and to the pane's TagFlags list,
            // which TagPaneChangeFlags.TagsChanged reads.
            var flags = new DefaultTagChangeFlags();
            var tagMaterialModel = new TagMaterialEditorModel(tag, Xm8State, flags)
            {
                TagChanged = TagHasChanged,
            };
            // Each presenter calls back into this model to check names, remove itself, open smart
            // lists and verify the remaining tags.
            var presenter = new TagMaterialEditorPresenter(tagMaterialModel)
            {
                TagInUse = TagInUse,
                RemoveTag = RemoveTag,
                ShowContactSmartList = ShowContactSmartList,
                ShowTagSmartList = ShowTagSmartList,
                VerifyTagsStillExist = VerifyTagsStillExist,
            };
            Tags.Add(presenter);
            _changeFlags.TagFlags.Add(flags);

            // If the tag was added as part of opening the pne, don't say that it was added.
            if (added)
                _changeFlags.AddTag(presenter);
        }

        /// <summary>
        /// Returns if the code is used by another tag already.
        /// </summary>
        /// <param name="tagCode">The code to see if it exists</param>
        /// <returns><c>true</c> if the code is used by another tag</returns>
        private bool TagInUse(string tagCode)
        {
            // string.Equals is ordinal and case sensitive, so "abc" and "ABC" count as different
            // codes.
            return Tags.Any(pres => pres.GetTag().Name.Equals(tagCode));
        }


        #region Remove Tag

        private void RemoveTag(TagMaterialEditorPresenter pres)
        {
            pres.Cleanup();
            // _changeFlags.RemoveTag either cancels a pending add for a presenter created in this
            // session or records a removal.
            _changeFlags.RemoveTag(pres);
            Tags.Remove(pres);
            // The new last presenter takes the IsLast marker; an empty list needs nothing.
            if (Tags.Count > 0)
                Tags.Last().IsLast = true;
            if (TagChanged != null)
                SysAction.RunAction(TagChanged);
        }
        #endregion

        #region TagHasChanged()
        private void TagHasChanged()
        {
            if (TagChanged != null)
                SysAction.RunAction(TagChanged);
        }
        #endregion

        #region Tags Were Removed

        private void TagsWereRemoved(List<TagMaterialEditorPresenter> removed)
        {
            // 0 removed shows nothing, 1 shows a message naming that tag, and 3 shows the plural
            // message with the count 3.
            var num = removed.Count;
            if (num < 1)
                return;

            if (num == 1)
                ShowSnackbar.Invoke(RS.TAG_WAS_REMOVED(removed[0].SelectedTag));
            else
                ShowSnackbar.Invoke(RS.TAGS_WERE_REMOVED(num));
        }
        #endregion

        #region Verify Tags Still Exist()
        /// <summary>
        /// Verify all tags still exist, if not add it to removed list
        /// and call <see cref="TagsWereRemoved"/> to show the snack bar
        /// about the tag being removed
        /// </summary>
        /// <param name="possibles">The list of available tags</param>
        private void VerifyTagsStillExist(List<string> possibles)
        {
            // Only presenters with a selected tag are checked, so blank rows stay even when
            // possibles is empty.
            var oTags = Tags.Where(tag => !tag.SelectedTag.IsNullOrEmpty()).ToList();
            var removed = new List<TagMaterialEditorPresenter>();

            // oTags is a separate list built by ToList, so removing from Tags inside this loop
            // does not break the enumeration.
            foreach (var tag in oTags.Where(tag => !possibles.Contains(tag.SelectedTag)))
            {
                // Unlike RemoveTag, presenters dropped here are not passed to Cleanup or recorded
                // in the change flags.
                Tags.Remove(tag);
                removed.Add(tag);
            }

            // The marker is moved and TagChanged raised only when the last presenter was among
            // those removed; removing only middle rows leaves both untouched.
            if (removed.Any(tag => tag.IsLast))
            {
                if (Tags.Count > 0)
                    Tags.Last().IsLast = true;
                SysAction.RunAction(TagChanged);
            }

            // Returns at once when nothing was removed.
            TagsWereRemoved(removed);
        }
        #endregion

        #endregion

        #endregion
    }
}
