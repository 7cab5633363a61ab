/*
 * Exposes an estimate's work order attributes as bindable properties: grouping mode, which
 * repaired-by parties to include, which cost divisions are selected and whether a blank work order
 * is wanted. Most properties read and write straight through to EstAttributesDoc or its
 * SelectedDivisions, so edits land in the work order data immediately. Category choices go through
 * a CatPercentGridModel instead and reach the document only when Save is called.
 */
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;

namespace Ixrerio.MP.WorkOrder.Model

{
    public class EstimateAttributesModel : WorkOrderDataModel
    {
        private readonly SelectedDivisionsDoc _selectedDivisions;

        /// <summary>
        /// Re-read through Data on every access rather than cached.
        /// </summary>
        private EstAttributesDoc EstAttributes { get { return Data.WorkOrderInfo.EstAttributes; } }

        public EstimateAttributesModel(WorkOrderData data)
            : base(data)
        {
            // Captured once; the division properties below keep using this object.
            _selectedDivisions = EstAttributes.SelectedDivisions;

            HomeownerCheckboxVisible = State.IsAvailable(Core.Interface.ITables.AvailableEnum.HomeownerItem);
            RepairedByHeader = State.IsAvailable(Core.Interface.ITables.AvailableEnum.WorkDoneByLabel) ? RS.WO_UI_WORK_DONE_BY : RS.REPAIRED_BY;

            // IsEnabled and the blank flag are passed as values at construction, so later changes
            // to filters or the blank choice do not reach the grid model. State can be used here
            // because the base constructor has already set it.
            CatGridModel = new CatPercentGridModel(State, IsEnabled, CreateBlankWordOrderChecked);
        }

        public CatPercentGridModel CatGridModel { get; set; }

        public bool IsEnabled
        {
            // Editing is allowed only while no filters are applied to the estimate attributes.
            get { return !(EstAttributes.FiltersApplied); }
        }

        public string RoomSelectionText { get; set; }

        public string RepairedByHeader { get; set; }

        public bool HomeownerCheckboxVisible { get; set; }

        public bool AllGroupingChecked
        {
            get { return EstAttributes.AllGrouping; }
            set { EstAttributes.AllGrouping = value; }
        }

        /// <summary>
        /// These are two views of one flag: setting RoomGroupingChecked true sets AllGrouping
        /// false, and the other way round.
        /// </summary>
        public bool RoomGroupingChecked
        {
            get { return !EstAttributes.AllGrouping; }
            set { EstAttributes.AllGrouping = !value; }
        }

        public bool IncludeRepairedByContractor
        {
            get { return EstAttributes.IncludeRepairedByContractor; }
            set { EstAttributes.IncludeRepairedByContractor = value; }
        }

        public bool IncludeRepairedByHomeOwner
        {
            get { return EstAttributes.IncludeRepairedByHomeowner; }
            set { EstAttributes.IncludeRepairedByHomeowner = value; }
        }

        public bool AllChecked
        {
            get { return _selectedDivisions.All; }
            set { _selectedDivisions.All = value; }
        }

        public bool LaborWageChecked
        {
            get
            {
                return _selectedDivisions.LaborWage;
            }
            set
            {
                _selectedDivisions.LaborWage = value;
            }
        }

        public bool LaborBurdenChecked
        {
            get
            {
                return _selectedDivisions.LaborBurden;
            }
            set
            {
                _selectedDivisions.LaborBurden = value;
            }
        }

        public bool LaborOverheadChecked
        {
            get { return _selectedDivisions.LaborOverhead; }
            set { _selectedDivisions.LaborOverhead = value; }
        }

        public bool MaterialChecked
        {
            get { return _selectedDivisions.Material; }
            set { _selectedDivisions.Material = value; }
        }

        public bool EquipmentChecked
        {
            get { return _selectedDivisions.Equipment; }
            set { _selectedDivisions.Equipment = value; }

        }

        public bool MarketCondChecked
        {
            get { return _selectedDivisions.MarketCond; }
            set { _selectedDivisions.MarketCond = value; }
        }

        public bool CreateBlankWordOrderChecked
        {
            get { return EstAttributes.Categories.Blank; }
            set { EstAttributes.Categories.Blank = value; }
        }


        public void Save()
        {
            // removeDefaulted is false, so categories at 100 percent are kept in the document.
            CatGridModel.SaveGrid(Data.WorkOrderInfo.EstAttributes.Categories, false);
        }
    }
}
