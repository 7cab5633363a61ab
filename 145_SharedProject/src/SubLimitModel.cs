/*
 * Edits one sublimit entry of a coverage. The constructor copies the feature name and amounts into
 * editable properties, and the two validity checks guard Save. Save writes the values back to the
 * document and then syncs the name into the coverage's sublimit profile list. That list work is
 * asynchronous, so its outcome arrives through OnSaveComplete rather than through Save's return.
 * DeleteName only removes the current name from that list and leaves the document untouched.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public class SubLimitModel
    {
        private readonly int _coverageId;
        private SubLimitDoc _sublimitDoc;
        private readonly EstData _estData;

        public SubLimitModel(int coverageId, SubLimitDoc sublimitDoc, EstData estData)
        {
            _coverageId = coverageId;
            _sublimitDoc = sublimitDoc;
            _estData = estData;

            Name = _sublimitDoc.Feature;
            SingleAmount = _sublimitDoc.SingleAmount;
            AggregateAmount = _sublimitDoc.AggregateAmount;
        }

        /// <summary>
        /// Invoked, if set, with the flag reported by the list's update or add once the
        /// asynchronous step finishes.
        /// </summary>
        public Action<bool> OnSaveComplete;


        public SubLimitDoc SubLimitDoc => _sublimitDoc;

        public int Id => _sublimitDoc.ID;

        /// <summary>
        /// Computed on every read, so each access queries the estimate data again.
        /// </summary>
        public string[] GetNameOptions => _estData.GetSublimitCoverages(_coverageId).ToArray();

        public string Name { get; set; }

        public double SingleAmount { get; set; }

        public double AggregateAmount { get; set; }   

        public bool IsSingleAmountValid
        {
            // Equal amounts pass: single 500 with aggregate 500 is valid, while single 600 with
            // aggregate 500 is not.
            get { return SingleAmount <= AggregateAmount; }
        }

        public bool IsNameValid
        {
            get { return !string.IsNullOrWhiteSpace(Name); }
        }

        public void Save()
        {
            if (!IsNameValid)
            {
                throw new InvalidOperationException("Name is invalid");
            }

            if (!IsSingleAmountValid)
            {
                throw new InvalidOperationException("Amounts are invalid. Single must be <= to aggregate");
            }

            // Captured before the document is overwritten, because the list lookup below must find
            // the entry under its previous name.
            var oldName = _sublimitDoc.Feature;

            // The document fields are assigned before the list step runs, so they hold the new
            // values whatever that step later reports.
            _sublimitDoc.Feature = Name;
            _sublimitDoc.SingleAmount = SingleAmount;
            _sublimitDoc.AggregateAmount = AggregateAmount;

            var profileListType = _estData.GetSubLimitProfileListType(_coverageId);
            // A filtered copy is built on each call from the profile list type tied to this
            // coverage.
            var sublimitList = _estData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(profileListType);
           
            // The lookup is for the old name. When it exists the entry is updated from the old name
            // to the new one, otherwise the new name is added.
            sublimitList.ItemExistsAsync(oldName, profileListType, exists =>
            {
                if (exists)
                {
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
           
            // Uses the current Name property, which can differ from the document's Feature until
            // Save has run.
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
