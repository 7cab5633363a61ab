/*
 * Backs a salvage dialog for one transfer item. Construction reads the item's maximum salvage,
 * quantity, stored salvage amount and water-extraction status. It then builds the amount calc box
 * and the restored-material picklist model and presenter, and fills the picklist from the item's
 * stored restored materials. OKClicked copies the calc box amount back to the item and rebuilds
 * its restored materials from the picklist rows; cancel only clears DialogAccepted. The
 * constructor order matters: _amtDoubleVal is set before the calc box is seeded from it, and the
 * picklist presenter must exist before it is filled.
 */
using System;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Core.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.Proj.Presenter;
using Core.MP.Model;
using Core.Data.Estimation;
using Core.MP;
using Ixrerio.Data.ProjDoc;


namespace Ixrerio.MP.Proj.Model
{
    public class SalvageRetentionModel : IModel
    {
        #region Constructors
        public SalvageRetentionModel(
            [NotNull] EstData estData,
            [NotNull] TransferItemDoc trItem,
            bool readOnly)
        {
            #region Code Preconditions
            #endregion

            // _readOnly is assigned directly, because the ReadOnly setter writes to
            // AmountPriceCalcBox, which is not created until InitializeSubModels.
            _estData = estData;
            _trItem = trItem;
            _readOnly = readOnly;

            InitializeDataMembers();
            InitializeSubModels();

            InitPicklist();
        } //-* End SalvageRetentionModel
        #endregion

        #region Public Method
        #endregion

        #region Public Properties
        public int MaterialsCount => _trItem.RestoredMaterials.Count;
        internal bool AmountReadOnly { get; set; }
        internal bool NotRestoredEnabledRB { get; set; }
        internal bool RestoredEnabledRB { get; set; }
        internal double SalvageAmount { get; set; }
        internal bool RestoredCheckedRB { get; set; }
        internal bool NotRestoredCheckedRB { get; set; }

        public double MaxAmount { get; set; }
        public double MaxQuantity { get; set; }
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;

                AmountPriceCalcBox.ReadOnly = _readOnly;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the calc box; _amtDoubleVal and the item change only in
        /// OKClicked.
        /// </summary>
        public double AmountDoubleVal
        {
            get { return AmountPriceCalcBox.DoubleVal; }
            set { AmountPriceCalcBox.DoubleVal = value; }
        }

        public SalvageType TrItemSalvageType
        {
            get { return _trItem.SalvageType; }
            set { _trItem.SalvageType = value; }
        }

        public bool DialogAccepted
        {
            get;
            internal set;
        }

        public RestoredMaterialPicklistPresenter RMPPresenter
        {
            get;
            private set;
        }

        internal CalcBoxModel AmountPriceCalcBox
        {
            get;
            set;
        }

        internal RestoredMaterialPicklistModel RMPModel
        {
            get;
            private set;
        }

        #endregion

        #region Private Members

        private EstData _estData;
        private TransferItemDoc _trItem;
        private double _amtDoubleVal;
        private bool _readOnly;

        #endregion

        #region Private Method

        private void InitializeDataMembers()
        {
            // MaxAmount and MaxQuantity are recorded here but not applied to the calc box, whose
            // limits are 0 to int.MaxValue.
            var price = _trItem.GetMaxAllowedSalvage();
            MaxAmount = price;
            MaxQuantity = _trItem.Qty;
            var isWaterExtraction
                = Item.IsWaterExtractionItem(_trItem.Cat, _trItem.Sel, _trItem.Unit);

            _amtDoubleVal = _trItem.SalvageAmount;
            AmountReadOnly = _readOnly;
            // Both radio buttons are enabled only for water extraction items.
            NotRestoredEnabledRB = isWaterExtraction;
            RestoredEnabledRB = isWaterExtraction;
        }

        private void InitializeSubModels()
        {
            // The box allows 2 decimal places and 10 digits and starts at the item's stored
            // salvage amount.
            AmountPriceCalcBox = new CalcBoxModel
                                 {
                                     NumDecimalPlaces = 2,
                                     NumDigits = 10,
                                     MaxValue = int.MaxValue,
                                     MinValue = 0,
                                     DoubleVal = _amtDoubleVal,
                                 };

            // The picklist is sized from the item's quantity.
            RMPModel = new RestoredMaterialPicklistModel(_trItem.Qty);
            RMPPresenter = new RestoredMaterialPicklistPresenter(RMPModel);
        }

        private void InitPicklist()
        {
            int materials = MaterialsCount;
            // With no stored materials, the first picklist entry is given type index 0 and the
            // full item quantity. This relies on the presenter already holding an entry at index
            // 0.
            if (materials == 0)
            {
                var presenter = RMPPresenter[0];
                presenter.TypeSelectedIndex = 0;
                presenter.QuantityDoubleVal = MaxQuantity;
                return;
            }

            // One entry is created per stored material before the entries are filled by index.
            RMPPresenter.CreateItems(materials);

            for (int index = 0; index < materials; index++)
            {
                var restored = _trItem.RestoredMaterials[index];
                var presenter = RMPPresenter[index];

                presenter.TypeSelectedText = restored.GetTypeDescription();
                // The percent is cast to int, so a stored 37.8 shows as 37.
                presenter.PercentRestoredValue = (int)restored.Percent;
                presenter.QuantityDoubleVal = restored.Qty;
            }
        }

        internal void AddRestoredMaterials(RestoredMaterialsDoc materialsDoc)
        {
            _trItem.RestoredMaterials = materialsDoc;
        }

        internal void OKClicked()
        {
            // The amount is captured before SaveRestoredMaterialInfo, which copies SalvageAmount
            // onto the item.
            SalvageAmount = _amtDoubleVal = AmountPriceCalcBox.DoubleVal;
            SaveRestoredMaterialInfo();
            DialogAccepted = true;
        }

        internal void CancelClicked()
        {
            DialogAccepted = false;
        }

        private void SaveRestoredMaterialInfo()
        {
            _trItem.SalvageAmount = SalvageAmount;
            var materialsDoc = new RestoredMaterialsDoc();

            // Picklist rows are saved only when either radio button is checked. Otherwise an empty
            // document replaces the item's restored materials.
            if (RestoredCheckedRB || NotRestoredCheckedRB)
            {
                foreach (var row in RMPPresenter.ItemPresenterList)
                {
                    var materialDoc = new RestoredMaterialDoc();
                    materialDoc.Type = RestoredMaterialDoc.GetTypeFromDescription(row.TypeSelectedText);
                    double number;
                    // The int percent goes through its string form, e.g. 45 becomes "45" and then
                    // 45.0; if parsing fails, 0 is stored.
                    materialDoc.Percent = double.TryParse(row.PercentRestoredValue.ToString(), out number) ? number : 0;
                    materialDoc.Qty = row.QuantityDoubleVal;
                    materialsDoc.Add(materialDoc);
                }
            }

            // The item's restored materials are replaced entirely, not merged with the old ones.
            AddRestoredMaterials(materialsDoc);
        }

        #endregion

    } //-* End SalvageRetentionModel
} //-* End Ixrerio.MP.Proj.Model
