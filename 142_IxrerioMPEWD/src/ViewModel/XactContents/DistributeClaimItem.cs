/*
 * Turns one transfer item into a read-only row for a distribution grid. The constructor fills
 * every property once: codes, the group and the description are translated through estData, the
 * unit price is rounded to estData's decimal places, and RCV, depreciation and ACV come from the
 * extended price objects. GetRCV exposes the same total price as the RCV property.
 */
using System;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using GalaSoft.MvvmLight;
using System.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class DistributeClaimItem
    {
        /// <summary>
        /// Total price of the item taken from the extended price lookup. It keeps its default of 0
        /// when that lookup fails, so GetRCV then returns 0.
        /// </summary>
        private readonly double _rcv;

        public int LineNumber { get; private set; }

        public string Cat { get; private set; }

        public string Sel { get; private set; }

        public string Description { get; private set; }

        public double Quantity { get; private set; }

        public double Age { get; private set; }

        public string Use { get; private set; }

        public double ReportedCost { get; private set; }

        public double UnitCost { get; private set; }

        public double RCV { get; private set; }

        public double Life { get; private set; }

        public double Depreciation { get; private set; }

        public double Salvage { get; private set; }

        public double ACV { get; private set; }

        public string Coverage { get; private set; }

        public bool Tax { get; private set; }

        public bool Replace { get; private set; }

        public string Owner { get; private set; }

        public string PricedBy { get; private set; }

        /// <summary>
        /// Short date text in the thread's current culture. When the item has no time stamp,
        /// today's date is used instead.
        /// </summary>
        public string DateReceived { get; private set; }

        public string Group { get; private set; }

        /// <summary>
        /// True when the item carries a non-empty TaskProjectGUID.
        /// </summary>
        public bool Distributed { get; private set; }

        public int ID { get; private set; }

        /// <summary>
        /// estData is used only for translation, description and decimal places. epc and extPrice
        /// are used only for the price figures. groupDesc is translated for display, and id is
        /// stored unchanged.
        /// </summary>
        public DistributeClaimItem
        (
            [NotNull] EstData estData,
            [NotNull] ProjExtendedPriceCalculator epc,
            [NotNull] ProjExtendedPriceData extPrice,
            [NotNull] TransferItemDoc trItem,
            [NotNull] string groupDesc,
            [NotNull] int id
        )
        {
            // set line number
            LineNumber = trItem.LineNumber;

            // set category
            Cat = estData.Translator.CatCodeToDisplay(trItem.Cat);

            // set selection
            Sel = estData.Translator.SelCodeToDisplay(trItem.Cat, trItem.Sel);

            // set description
            string description;
            // The expanded and translated text comes back through the out parameter, so the
            // property is assigned on the next line.
            estData.ExpandDescAndTranslate(trItem, out description);
            Description = description;

            // set quantity
            Quantity = trItem.Qty;

            // set age
            Age = trItem.Age;

            // set repoted cost
            ReportedCost = trItem.ReportedCost;

            // set unit price
            UnitCost = trItem.GetUnitPrice(trItem.Act, estData.QuickLookup.UnitPriceDecPlaces);

            // set life
            Life = trItem.LifeExpectancy;

            // set salvage
            Salvage = trItem.SalvageAmount;

            // set owner
            Owner = trItem.Owner;

            // set the pricedby user
            PricedBy = trItem.LastPriceModifiedUser;

            // set the date received
            DateReceived = trItem.DateTimeStamp.IsEmpty
                ? DateTime.Today.ToShortDateString()
                : trItem.DateTimeStamp.DateTime.ToShortDateString();

            // set the group
            Group = estData.Translator.GrpDescToDisplay(groupDesc);

            // is it distributed
            Distributed = !string.IsNullOrEmpty(trItem.TaskProjectGUID);

            // set rcv/acv/depreciation
            string s;
            // GetFromTransferItem must run first, because GetItem and GetDeprecTotal below read
            // what it loaded into extPrice. When it returns false, all three money figures are set
            // to zero and the returned string is not used.
            if (extPrice.GetFromTransferItem(epc, trItem, out s))
            {
                ExtendedPriceData d = extPrice.GetItem();
                _rcv = d.TotalPrice;

                // Depreciation total for the item as loaded into extPrice.
                double penny = extPrice.GetDeprecTotal();

                // ACV is RCV less depreciation. For example, RCV 100 and depreciation 30 give 70.
                double dollar = _rcv - penny;
                // A credit item whose difference is negative keeps its full RCV as ACV, and its
                // depreciation is dropped to zero. For example, RCV -50 and depreciation 10 give
                // -60, so ACV becomes -50 and Depreciation becomes 0.
                if (trItem.CreditItem && dollar < 0.0)
                {
                    dollar = _rcv;
                    penny = 0.0;
                }

                RCV = _rcv;
                Depreciation = penny;
                // Non-credit items pass ACV through SysMath.AtLeastZero, while credit items keep a
                // possibly negative ACV. For example, RCV 20 and depreciation 25 give -5 before
                // that call. Depreciation itself is not adjusted.
                ACV = trItem.CreditItem ? dollar : SysMath.AtLeastZero(dollar);
            }
            else
            {
                // The lookup failed, so RCV, Depreciation and ACV are all zero.
                RCV = 0;
                Depreciation = RCV;
                ACV = RCV;
            }

            // set use
            switch (trItem.DeprecUse)
            {
                // Four DeprecUse values map to their own names. Any other value, including New
                // itself, is shown under the name of New.
                case DeprecUse.EndUse:
                    Use = DeprecUseMethods.GetName(DeprecUse.EndUse);
                    break;
                case DeprecUse.NonDepreciable:
                    Use = DeprecUseMethods.GetName(DeprecUse.NonDepreciable);
                    break;
                case DeprecUse.ShakeshakeReplace:
                    Use = DeprecUseMethods.GetName(DeprecUse.ShakeshakeReplace);
                    break;
                case DeprecUse.StudValue:
                    Use = DeprecUseMethods.GetName(DeprecUse.StudValue);
                    break;
                default:
                    Use = DeprecUseMethods.GetName(DeprecUse.New);
                    break;
            }

            // set tax
            Tax = trItem.Taxable;

            // set replace
            Replace = trItem.MarkedForReplacement;

            // set coverage
            Coverage = trItem.CoverageName;

            // set ID field
            ID = id;
        }

        /// <summary>
        /// Returns the same value as RCV.
        /// </summary>
        public double GetRCV() { return _rcv; }
    }
}
