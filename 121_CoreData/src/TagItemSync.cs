/*
 * Keeps the list of every known tag (_allTags, the caller's own collection, held by reference)
 * split between AvailableTags and UsedTags. The constructors seed the split, ChangeTag, ReleaseTag
 * and AddTag move or add single tags, and UpdateAllPossibleTags rebuilds the split from a fresh
 * tag set and then raises TagsUpdated. Names are checked against _allTags by ValidTagName, which
 * raises InvalidName on each miss, so several public methods can fire that callback as a side
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;

namespace Core.Data {
    
    public class TagItemSync {
        /// <summary>
        /// Called with the rejected name each time ValidTagName cannot find it in _allTags; one
        /// public call may fire it more than once.
        /// </summary>
        public Action<string> InvalidName;
        public Action<List<Tag>> TagsUpdated;

        [NotNull]
        private ObservableCollection<Tag> _allTags;

        [NotNull]
        public ObservableCollection<Tag> AvailableTags { get; private set; }

        public ObservableCollection<Tag> UsedTags { get; private set; }
        public bool HideDateTag { get; set; }

        /// <summary>
        /// allTags is stored by reference, so AddTag and UpdateAllPossibleTags change the caller's
        /// collection; AvailableTags starts as a separate copy and UsedTags starts empty.
        /// </summary>
        public TagItemSync([NotNull] ObservableCollection<Tag> allTags) {
            _allTags = allTags;
            AvailableTags = new ObservableCollection<Tag>(allTags);
            UsedTags = new ObservableCollection<Tag>();
        }

        /// <summary>
        /// tagsToUse is applied only when the checks pass; otherwise the state stays as the
        /// one-argument constructor left it, with nothing in use.
        /// </summary>
        public TagItemSync([NotNull] ObservableCollection<Tag> allTags, [NotNull]ObservableCollection<Tag> tagsToUse) : this(allTags) {
            if (ValidCollection(tagsToUse) && CollectionAvailable(tagsToUse)) {
                SetAvailableTags(tagsToUse);
            }
        }

        /// <summary>
        /// Walks _allTags in order: a tag whose name appears in tagsToUse goes to UsedTags as the
        /// tagsToUse instance, the rest stay available. Example: all = A, B, C and tagsToUse = B
        /// gives available A, C and used B.
        /// </summary>
        private void SetAvailableTags([NotNull] ObservableCollection<Tag> tagsToUse) {
            AvailableTags = new ObservableCollection<Tag>();
            var availableTagCollection = new List<string>(tagsToUse.Select(tagItem => tagItem.Name));

            foreach (var currentTag in _allTags) {
                if (availableTagCollection.Contains(currentTag.Name)) {
                    var tag = GetUsedTagFromTagsToUse(currentTag.Name, tagsToUse);
                    if (tag != null) {
                        UsedTags.Add(tag);
                    }
                } else {
                    AvailableTags.Add(currentTag);
                }
            }
        }

        [CanBeNull]
        private static Tag GetUsedTagFromTagsToUse([NotNull] string name, [NotNull] IEnumerable<Tag> tagsToUse) {
            return tagsToUse.FirstOrDefault(tag => tag.Name == name);
        }

        /// <summary>
        /// Returns the tag the slot should now hold. If name is available, that _allTags instance
        /// moves to UsedTags and oldTag goes back to AvailableTags; if it is already used with the
        /// same Type it is returned as is; otherwise oldTag is returned and nothing moves.
        /// </summary>
        public Tag ChangeTag([NotNull] Tag tag, string name) {
            var oldTag = tag;
            tag = _allTags.FirstOrDefault(t => t.Name == name);

            if (ValidTagName(name) && tag != null) {
                if (TagAvailable(tag)) {
                    UsedTags.Add(tag);
                    AvailableTags.Remove(tag);

                    // oldTag returns to the available list only when its name is known and no
                    // entry with its Name and Type is there already; an unknown old name also
                    // raises InvalidName.
                    if (ValidTagName(oldTag.Name) && !TagAvailable(oldTag)) {
                        UsedTags.Remove(oldTag);
                        AvailableTags.Add(oldTag);
                    }
                    return tag;
                } else if (TagInUse(tag)) {
                    return tag;
                }
            }
            return oldTag;
        }

        public void AddTag(Tag tag) {
            _allTags.Add(tag);
            AvailableTags.Add(tag);
        }

        /// <summary>
        /// The tag leaves UsedTags in every case. When its name is not in _allTags it returns false
        /// and is not made available; otherwise an available entry of the same name receives it
        /// through Assign, or the tag is added.
        /// </summary>
        public bool ReleaseTag([NotNull] Tag tag) {
            UsedTags.Remove(tag);
            if(ValidTagName(tag.Name)) {
                ReplaceOrAddTag(AvailableTags, tag);
                return true;
            }
            return false;
        }

        private static void ReplaceOrAddTag([NotNull] ICollection<Tag> tags, [NotNull] Tag tag) {
            string tagName = tag.Name;
            foreach (var tagInList in tags) {
                if (tagInList.Name == tagName) {
                    tagInList.Assign(tag);
                    return;
                }
            }
            tags.Add(tag);
        }

        /// <summary>
        /// Used tags whose names survive filtering stay used, swapped for the new instance only
        /// when Type changed; all other surviving tags become available, in dictionary enumeration
        /// order. Used tags whose names vanished remain in UsedTags. A repeated name makes
        /// Dictionary.Add throw after _allTags has been partly refilled.
        /// </summary>
        public void UpdateAllPossibleTags([NotNull] List<Tag> allTags) {
            _allTags.Clear();
            var allTagsCount = allTags.Count;
            var newTagsByName = new Dictionary<string, Tag>(allTagsCount);
            for (var i = 0; i < allTagsCount; i++) {
                var tag = allTags[i];
                if (!ShouldFilterTag(tag.Name, tag.Type)) {
                    _allTags.Add(tag);
                    newTagsByName.Add(tag.Name, tag);
                }
            }

            var usedTagsCount = UsedTags.Count;
            for (var i = 0; i < usedTagsCount; i++) {
                var name = UsedTags[i].Name;
                if (newTagsByName.ContainsKey(name)) {
                    if (newTagsByName[name].Type != UsedTags[i].Type) {
                        UsedTags[i] = newTagsByName[name];
                    }
                    newTagsByName.Remove(name);
                }
            }

            AvailableTags.Clear();
            foreach (var tag in newTagsByName.Values) {
                AvailableTags.Add(tag);
            }

            var eventToInvoke = TagsUpdated;
            if (eventToInvoke != null) {
                eventToInvoke(AvailableTags.ToList());
            }
        }

        /// <summary>
        /// Filters only while HideDateTag is set: a tag named "Date" or typed Date or DateTime is
        /// dropped.
        /// </summary>
        private bool ShouldFilterTag(string tagName, TagTypeEnum tagType) {
            bool shouldHideDateTag = HideDateTag && tagName == "Date";
            bool shouldHideDateTypeTag = HideDateTag && (tagType == TagTypeEnum.Date || tagType == TagTypeEnum.DateTime);
            return shouldHideDateTag || shouldHideDateTypeTag;
        }

        public bool HasAvailableTags() {
            return AvailableTags.Count > 0;
        }

        /// <summary>
        /// The loop returns on its first pass, so only the first tag's name is checked; an empty
        /// collection counts as valid.
        /// </summary>
        private bool ValidCollection([NotNull] System.Collections.IEnumerable tagCollection) {
            foreach (Tag tag in tagCollection) {
                return ValidTagName(tag.Name);
            }
            return true;
        }

        /// <summary>
        /// Membership is by Name only, ignoring Type.
        /// </summary>
        private bool ValidTagName(string name) {
            if (_allTags.FirstOrDefault(t => t.Name == name) != null) {
                return true;
            }

            var handleInvalidTag = InvalidName;
            if(handleInvalidTag != null) {
                handleInvalidTag(name);
            }
            return false;
        }

        private bool TagAvailable([NotNull] Tag tag) {
            return ContainedInAvailableTags(tag);
        }

        private bool TagInUse(Tag tag) {
            return UsedTags.Any(t => tag.Name == t.Name && tag.Type == t.Type);
        }

        private bool ContainedInAvailableTags(Tag tag) {
            foreach (Tag availableTag in AvailableTags) {
                if (tag.Name == availableTag.Name && tag.Type == availableTag.Type) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when each tag matches an available tag by Name and Type and has a
        /// known name.
        /// </summary>
        private bool CollectionAvailable([NotNull]System.Collections.IEnumerable collection) {
            var tagsToRemove = new ObservableCollection<Tag>();
            foreach (Tag tag in collection) {
                if (!TagAvailable(tag) || !ValidTagName(tag.Name)) {
                    tagsToRemove.Add(tag);
                }
            }

            if(tagsToRemove.Count > 0) {
                return false;
            }            
            return true;
        }
    }
}
