/*
 * Presents a fee document's list as one child model per fee and keeps both in step when charges
 * are added or removed. Existing fees are loaded by walking the document with GetFirst and
 * GetNext, with every calculation type offered. A new fee gets the full list only when the
 * availability check allows it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Core.Data.PreferenceChanges;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class AdditionalChargesModel : IPreferenceModel, IModel
    {
        /// <summary>
        /// Both fields refer to the same document passed in, so edits made through _fees show
        /// through _original.
        /// </summary>
        private PermitsFeesDoc _original;
        private PermitsFeesDoc _fees;
        private readonly Func<AvailableEnum, bool> _isAvailable;

        public AdditionalChargesModel(
            [NotNull] PermitsFeesDoc fees, 
            [NotNull] ObservableCollection<string> coverages, 
            [NotNull] ObservableCollection<string> tags,
            [NotNull] Func<AvailableEnum, bool> isAvailable)
        {
            _original = fees;
            _fees = fees;
            _isAvailable = isAvailable;
            Coverages = coverages;
            TagNames = tags;
            ChargesList = new ObservableCollection<AdditionalChargeModel>();
            PermitFeeDoc current;
            if (_fees.GetFirst(out current))
            {
                // The do-while adds the first fee before GetNext advances; an empty document
                // leaves the list empty.
                do
                {
                    ChargesList.Add(new AdditionalChargeModel(current, Coverages, TagNames, true));
                } while (_fees.GetNext(ref current));
            }
        }

        public ObservableCollection<AdditionalChargeModel> ChargesList { get; set; }
        public ObservableCollection<string> ItemsList { get; set; }
        public ObservableCollection<string> CalculationTypes { get; set; }
        public ObservableCollection<string> Coverages { get; set; }
        public ObservableCollection<string> TagNames { get; set; }
        public ObservableCollection<string> TaxAsList { get; set; }

        public AdditionalChargesChangeFlags ChangeFlags { get; set; }

        public bool RemoveVisible
        {
            get
            {
                // Removal is offered only while more than one charge is listed; RemoveCharge
                // itself does not check this.
                return ChargesList.Count > 1;
            }
        }

        public void AddCharge()
        {
            // The fee is added to the document before its model is built, so the model wraps the
            // stored instance. Its default calculation type decides which restricted types it
            // offers.
            var newFee = new PermitFeeDoc { ID = _fees.NextAvailableID};
            
            _fees.Add(newFee);

            bool allCalcTypesAvailable = _isAvailable(AvailableEnum.P_D_FEE_ADD_P_D);
            var newModel = new AdditionalChargeModel(newFee, Coverages, TagNames, allCalcTypesAvailable);

            ChargesList.Add(newModel);
        }

        public void RemoveCharge(AdditionalChargeModel modelToRemove)
        {
            // Removes the fee from the document by ID and the model from the list by reference.
            _fees.Remove(modelToRemove.ID);
            ChargesList.Remove(modelToRemove);
        }

        public string RemoveLabel
        {
            get { return RS.REMOVE; }
        }
    }
}
