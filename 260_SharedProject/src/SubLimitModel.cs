/*
 * Keeps an editable copy of one sublimit document's name and amounts and writes them back on Save.
 * The constructor copies Feature, SingleAmount and AggregateAmount into properties that callers
 * may change freely. Save checks those properties and copies them onto the document. It then
 * updates the coverage's filtered profile list, either renaming the old entry or adding the new
 * name. That list work is asynchronous, so its outcome reaches callers only through
 * OnSaveComplete. DeleteName removes the current Name from the same list when it is present.
 */
using System;
using System.Linq;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public class SubLimitModel
    {
        private readonly int _coverageId;
        private SubLimitDoc _sublimitDoc;
        private EstData _estData;

        public int Id => _sublimitDoc.ID;
        /// <summary>
        /// The options are queried from the estimate data on every read, so each access builds a
        /// new array.
        /// </summary>
        public string[] GetNameOptions => _estData.GetSublimitCoverages(_coverageId).ToArray();
        public string Name { get; set; }
        public double SingleAmount { get; set; }
        public double AggregateAmount { get; set; }
        /// <summary>
        /// Equal amounts count as valid. For example, single 500 with aggregate 1000 passes, while
        /// 1500 with 1000 fails.
        /// </summary>
        public bool IsSingleAmountValid => SingleAmount <= AggregateAmount;
        public bool IsNameValid => !string.IsNullOrWhiteSpace(Name);
        /// <summary>
        /// Receives the bool result of the list update or add. It is not invoked when Save throws
        /// during validation.
        /// </summary>
        public Action<bool> OnSaveComplete;

        public SubLimitModel(int coverageId, SubLimitDoc sublimitDoc, EstData estData)
        {
            _coverageId = coverageId;
            _sublimitDoc = sublimitDoc;
            _estData = estData;
            Name = _sublimitDoc.Feature;
            SingleAmount = _sublimitDoc.SingleAmount;
            AggregateAmount = _sublimitDoc.AggregateAmount;
        }

        public SubLimitDoc SubLimitDoc => _sublimitDoc;

        public void Save()
        {
            // Both checks run before any document field is written, so a Save that throws leaves
            // the document unchanged.
            if (!IsNameValid)
            {
                throw new InvalidOperationException("Name is invalid");
            }

            if (!IsSingleAmountValid)
            {
                throw new InvalidOperationException("Amounts are invalid. Single must be <= to aggregate");
            }

            // The old name must be read before Feature is overwritten, because the list lookup
            // below needs it to find the entry to rename.
            var oldName = _sublimitDoc.Feature;
            _sublimitDoc.Feature = Name;
            _sublimitDoc.SingleAmount = SingleAmount;
            _sublimitDoc.AggregateAmount = AggregateAmount;

            var profileListType = _estData.GetSubLimitProfileListType(_coverageId);
            var sublimitList = _estData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(profileListType);
            // The lookup is for the old name. When it exists the entry is updated from the old name
            // to the new one, otherwise the new name is added.
            sublimitList.ItemExistsAsync(oldName, profileListType, exists =>
            {
                if (exists)
                {
                    // The document fields were already written synchronously above, so the
                    // document holds the new values before this callback runs.
                    sublimitList.UpdateItemAsync(oldName, Name, ProfileListTypes.EnumToString(profileListType), sublimitList.Type, added =>
                    {
                        OnSaveComplete?.Invoke(added);
                    });
                }
                else
                {
                    sublimitList.AddItemAsync(Name, ProfileListTypes.EnumToString(profileListType), sublimitList.Type, added =>
                    {
                        OnSaveComplete?.Invoke(added);
                    });
                }
            });
        }

        public void DeleteName()
        {
            var profileListType = _estData.GetSubLimitProfileListType(_coverageId);
            var sublimitList = _estData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(profileListType);
            // Looks up the edited Name, not the document's Feature, so a rename that has not been
            // saved targets the new name.
            sublimitList.ItemExistsAsync(Name, profileListType, exists =>
            {
                if (exists)
                {
                    sublimitList.DeleteItem(Name);
                }
            });
        }
    }
}
