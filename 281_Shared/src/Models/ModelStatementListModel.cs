using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <summary>
    /// Model to manage estimate model opening statements for list &amp; edit views. 
    /// This only manages model opening statements. This is not related to the estimate.
    /// </summary>
    public class ModelStatementListModel : ReportItemListModel
    {
        /// <summary>
        /// Store for opening statements, queried through filters built from the instance, user and
        /// profile.
        /// </summary>
        private readonly IModelOpeningStatement _modelOpeningStatement;
        private readonly IXm8State _xm8State;

        public ModelStatementListModel(string profileCode, IXm8State xm8State, IModelOpeningStatement modelOpeningStatement, bool readOnly) :
            base(profileCode, readOnly)
        {
            _xm8State = xm8State;
            _modelOpeningStatement = modelOpeningStatement;
        }

        /// <summary>
        /// Refresh the Model Statement List
        /// </summary>
        public void RefreshList()
        {
            // Filter covers only the current profile code; results are merged into the existing
            // list instead of replacing it.
            ModelOpeningStatementFilter filter = new ModelOpeningStatementFilter(_xm8State.Instance, _xm8State.UserXid, true,
                new List<string> { _profileCode }, false);
            List<ListDisplayItem> list = _modelOpeningStatement
                .GetSelectionItems(filter)
                .ConvertAll(ModelOpeningStatementToListDisplayItem);
            MergeInNewListItems(list);
        }

        /// <summary>
        /// Delete an estimate model statement
        /// </summary>
        /// <param name="index">Index of the model statement</param>
        /// <returns> true if success, false if any issues </returns>
        public override bool Delete(int index)
        {
            // The list index is mapped to its sort key, which names the record to look up; the
            // index must match the currently shown list.
            var filter = new ModelOpeningStatementFilter(_xm8State.Instance, _xm8State.UserXid, true,
                _profileCode, false, GetSortKeyFromIndex(index));
            bool bRetVal = _modelOpeningStatement.GetBestMatch(filter, out var data);
            if (bRetVal)
            {
                // The list is refreshed only when a match was found, even if the delete itself
                // then fails.
                bRetVal = _modelOpeningStatement.Delete(data.ToFilter() as ModelOpeningStatementFilter);
                RefreshList();
            }
            return bRetVal;
        }

        /// <summary>
        /// Gets the estimate model statement with the given name
        /// </summary>
        /// <param name="name"> Name of the estimate model statement </param>
        /// <returns>The model statement else null if not found </returns>
        public ModelOpeningStatementRecord GetModelStatement(string name)
        {

            // Here the user id comes from the user record, while other filters use the state's
            // user id directly.
            var filter = new ModelOpeningStatementFilter(_xm8State.Instance, _xm8State.UserRecord.Xid, true, _profileCode, false, name);
            _modelOpeningStatement.GetBestMatch(filter, out ModelOpeningStatementData data);

            ModelOpeningStatementRecord record = new ModelOpeningStatementRecord();
            // Null is returned both when nothing matches and when the record cannot be built from
            // the data; the error text is discarded.
            var retVal = data != null && record.FromData(data, out string errorText);
            return retVal ? record : null;
        }

        /// <summary>
        /// Checks to see if the estimate model statement at the given position is editable
        /// </summary>
        /// <param name="index">The index of the model statement to edit</param>
        /// <returns>True if the model is editable, false if it is locked</returns>
        public bool IsModelStatementEditable(int index)
        {
            return CallIsReportItemEditable(GetSortKeyFromIndex(index));
        }

        /// <summary>
        /// See if the name is already used by another estimate model statement
        /// </summary>
        /// <param name="sortKey">The name to check name</param>
        /// <returns> true if the name is already used, false otherwise </returns>
        public bool IsNameAlreadyUsed(string sortKey)
        {
            // The name check is ordinal and case-sensitive, and only looks at items already loaded
            // in the list.
            return ListItems.Any(item => item.SortKey.Equals(sortKey, StringComparison.Ordinal));
        }

        /// <summary>
        /// Map an Estimate Model Statement to the ListDisplayItem
        /// </summary>
        /// <param name="input">The estimate model statement to map</param>
        /// <returns>A filled ListDisplayItem</returns>
        private static ListDisplayItem ModelOpeningStatementToListDisplayItem(ModelOpeningStatementSelectionItem input)
        {
            return new ListDisplayItem(input.Name);
        }
    }
}
