/*
 * Builds a GroupingItem from an add-grouping request and hands it to a callback once its grouping
 * type is known. The constructor rejects a null translator or group code and an empty profile
 * code. ConfigureItemFromEventArgsAsync fills code, description, coverage, subcoverage and default
 * size from the event args. It then asks a GroupingTypeDispenser for the type, using the profile
 * code and the description. The item reaches OnComplete only through the dispenser's callback,
 * which sets Type first.
 */
using System;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD
{
    public class GroupingItemConfigurer
    {
        private readonly Translator _translator;
        private readonly string _profileCode;
        private readonly IGroupCode _groupCode;

        public GroupingItemConfigurer(Translator translator, string profileCode, IGroupCode groupCode)
        {
            if (translator == null ||
                string.IsNullOrEmpty(profileCode) ||
                groupCode == null)
            {
                throw new ArgumentException("You have passed one or more invalid arguments to the GroupingItemConfigurer constructor.");
            }

            _translator = translator;
            _profileCode = profileCode;
            _groupCode = groupCode;
        }

        public void ConfigureItemFromEventArgsAsync(AddGroupingRequestedEventArgs e, Action<GroupingItem> OnComplete)
        {
            var groupingItem = new GroupingItem();

            // The user may have entered the trade code or the long name.  We only need the code, so convert it here.
            var converter = new GroupingNameToCodeConverter(_translator);
            // GroupingName must not be null. It is trimmed before both the code and the
            // description lookups, so surrounding spaces do not change either result.
            groupingItem.Code = converter.GetGroupingCode(e.GroupingName.Trim());
            groupingItem.Desc = _translator.GrpDescFromDisplay(e.GroupingName.Trim());
            groupingItem.CoverageID = e.CoverageID;
            groupingItem.SubcoverageID = e.SubCoverageID;
            groupingItem.DefaultSizeName = e.DefaultDimensionName;

            // If OnComplete is null, the item is still built and typed but is delivered to no one.
            Action<GroupingType> OnGroupingTypeSelected = groupingType =>
                { groupingItem.Type = groupingType; if (OnComplete != null) OnComplete(groupingItem); };

            var dispenser = new GroupingTypeDispenser(_groupCode, _translator);
            // The description, not the code, is what the dispenser receives. This call may finish
            // after this method returns.
            dispenser.DispenseGroupingTypeAsync(_profileCode, groupingItem.Desc, OnGroupingTypeSelected);
        }
    }
}
