using System.Collections.Generic;
using System.Linq;
using Shared.Interfaces;
using Shared.Managers;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Project.SketchProperties
{
    /// <summary>
    /// Builds the list of group names offered for the current sketch, filtered to the sketch's
    /// profile and translated when translation is active.
    /// </summary>
    public class GroupNamesHelper
    {
        public GroupNamesHelper(ISketchOperations sketchOps)
        {
            _sketchOps = sketchOps;
            _translator = sketchOps.Translator;
        }

        /// <summary>
        /// Returns an empty list when the profile is not valid or the selection items come
        /// back null.
        /// </summary>
        public List<string> GetGroupNames()
        {
            return
                GetGroupCodesFromDatabase()
                    .Select(value => value.Description)
                    .ToList();
        }

        /// <summary>
        /// Returns null when the profile is not among the valid profiles, and the caller treats
        /// that as "no items".
        /// </summary>
        private string GetValidProfileCode(string currentProfileCode)
        {
            return _sketchOps.GetValidProfiles()
                .FirstOrDefault(value => value.Equals(currentProfileCode));
        }

        private List<GroupCodeSelectionItem> GetGroupSelectionItems(IGroupCode groupCodes)
        {
            var validProfileCode = GetValidProfileCode(groupCodes.Profile);
            if (string.IsNullOrEmpty(validProfileCode))
            {
                return new List<GroupCodeSelectionItem>();
            }

            // Selection items of the validated profile, all grouping types (the table's form, as the desktop's
            // group list asks them).
            var items = groupCodes.GetSelectionItems(validProfileCode, null);
            if (items != null)
            {
                if (!_sketchOps.IsTranslationActive)
                {
                    return items;
                }
                // Translated names are sorted by their display text. Untranslated items keep the
                // order the group code source returned.
                return TranslatedGroupNames(items);
            }
            return new List<GroupCodeSelectionItem>();
        }

        private List<GroupCodeSelectionItem> TranslatedGroupNames(IEnumerable<GroupCodeSelectionItem> items)
        {
            var list = new List<GroupCodeSelectionItem>();
            foreach (GroupCodeSelectionItem selectItem in items)
            {
                // Overwrites Description (the group code's name) on the item itself, so the caller's items now
                // hold display text instead of the stored name.
                selectItem.Description = _translator.GrpDescToDisplay(selectItem.Description);
                list.Add(selectItem);
            }

            return list
                .OrderBy(item => item.Description)
                .ToList();
        }

        private List<GroupCodeSelectionItem> GetGroupCodesFromDatabase()
        {
            IGroupCode groupCode = _sketchOps.GroupCode;
            return GetGroupSelectionItems(groupCode);
        }

        private ISketchOperations _sketchOps;
        private Translator _translator;
    }
}
