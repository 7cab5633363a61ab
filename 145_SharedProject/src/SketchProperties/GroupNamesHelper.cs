/*
 * Builds the list of group codes offered in sketch properties. The group code table comes from the
 * sketch operations, and items are returned only when its profile is among the valid profiles.
 * Items are filtered by the current preferences' instance and Xid. When translation is active,
 * each code is rewritten through the translator and the list is sorted by the translated text.
 * Callers get the codes as plain strings.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Interfaces;
using Shared.Managers;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Project.SketchProperties
{
    public class GroupNamesHelper
    {
        ISketchOperations _sketchOps;
        Translator _translator;

        public GroupNamesHelper(ISketchOperations sketchOps)
        {
            _sketchOps = sketchOps;
            _translator = sketchOps.Translator;
        }

        public List<string> GetGroupNames()
        {
            return GetGroupCodesFromDatabase().Select(value => value.Code).ToList();
        }

        private string GetValidProfileCode(string currentProfileCode)
        {
            // Returns the matching profile code itself, or null when the profile is not among the
            // valid profiles. The caller treats null or empty as having no items.
            return _sketchOps.GetValidProfiles().FirstOrDefault(value => value.Equals(currentProfileCode));
        }

        private List<GroupCodeSelectionItem> GetGroupSelectionItems(IGroupCode groupCodes)
        {
            var currentProfileCode = GetValidProfileCode(groupCodes.Profile);

            if (string.IsNullOrEmpty(currentProfileCode))
            {
                return new List<GroupCodeSelectionItem>();
            }

            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            GroupCodeFilter filter = new GroupCodeFilter(preferences.InstanceId, preferences.Xid, true, currentProfileCode);
            List<GroupCodeSelectionItem> items = groupCodes.GetSelectionItems(filter);

            // A null result gives an empty list.
            if (items == null)
            {
                return new List<GroupCodeSelectionItem>();
            }

            // Without translation, items keep the order returned by GetSelectionItems; only the
            // translated path sorts.
            return _sketchOps.IsTranslationActive ? TranslatedGroupNames(items) : items;
        }

        private List<GroupCodeSelectionItem> TranslatedGroupNames(IEnumerable<GroupCodeSelectionItem> items)
        {
            List<GroupCodeSelectionItem> translatedItems = new List<GroupCodeSelectionItem>();
            foreach (GroupCodeSelectionItem item in items)
            {
                // The items passed in are changed in place rather than copied, so their Code now
                // holds display text.
                item.Code = _translator.GrpDescToDisplay(item.Code);
                translatedItems.Add(item);
            }

            // Sorts with the default string comparison on the translated code.
            return translatedItems.OrderBy(item => item.Code).ToList();
        }

        private List<GroupCodeSelectionItem> GetGroupCodesFromDatabase()
        {
            IGroupCode groupCodes = _sketchOps.GroupCode;
            return GetGroupSelectionItems(groupCodes);
        }
    }
}
