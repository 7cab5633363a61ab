/*
 * Carries the settings for a statement selection dialog: the state object, an optional profile
 * filter and lookup map, an optional list of profiles that may be edited, and flags for showing a
 * "none" item and for read-only use. The constructor stores these as given.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    public class ModelStatementSLDialogModel : IModel
    {
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        private object _tag;
        internal IXm8State State { get; set; }
        /// <summary>
        /// May be null, since the constructor accepts a null list.
        /// </summary>
        internal List<string> ProfilesAllowingEdit { get; set; }
        /// <summary>
        /// May be null as well; the keys and values are stored exactly as passed.
        /// </summary>
        internal Dictionary<string, string> ProfileFilterAndLookup { get; set; }
        internal bool ShowNoneItem { get; set; }
        internal bool IsReadOnly { get; set; }

        // If this change we need to sync with the change in AddEditProfilesForLineItemsDialogController
        public ModelStatementSLDialogModel([NotNull] IXm8State state,
                                            [CanBeNull] Dictionary<string, string> profileFilterAndLookup,
                                            [CanBeNull] List<string> profilesAllowingEdit, bool showNoneItem, bool isReadOnly)
        {
            State = state;
            ProfileFilterAndLookup = profileFilterAndLookup;
            ProfilesAllowingEdit = profilesAllowingEdit;
            ShowNoneItem = showNoneItem;
            IsReadOnly = isReadOnly;
        }
    }
}
