using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// The supporting event list model for estimates.
    /// </summary>
    public sealed class EstimateSupportingEventListModel : IModel
    {
        #region Fields

        private ObservableCollection<EstimateSupportingEventListItem> _estimateSupportingEvents;
        private ReflectSupportingEventChangesInPriceListAsyncDelegate _reflectChangesInPriceList;
        private EstData _ed;
        private EDPL _edPl;
        private Translator _translator;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating if the list should be in read-only mode.
        /// </summary>
        internal bool IsReadOnly { get; private set; }

        /// <summary>
        /// Gets the estimate supporting event collection.
        /// </summary>
        internal ObservableCollection<EstimateSupportingEventListItem> EstimateSupportingEvents
        {
            [NotNull]
            get { return _estimateSupportingEvents; }
            [NotNull]
            private set { _estimateSupportingEvents = value; }
        }

        internal ReflectSupportingEventChangesInPriceListAsyncDelegate ReflectChangesInPriceList
        {
            [NotNull]
            get { return _reflectChangesInPriceList; }
            [NotNull]
            set { _reflectChangesInPriceList = value; }
        }

        /// <summary>
        /// Gets or sets the estimate data.
        /// </summary>
        internal EstData ED
        {
            [NotNull]
            get { return _ed; }
            [NotNull]
            private set { _ed = value; }
        }

        /// <summary>
        /// Gets the estimate data price list.
        /// </summary>
        internal EDPL EdPL
        {
            [NotNull]
            get { return _edPl; }
            [NotNull]
            private set { _edPl = value; }
        }

        /// <summary>
        /// Gets or sets the translator object that returns readable data.
        /// </summary>
        private Translator Translator
        {
            [NotNull]
            get { return _translator; }
            [NotNull]
            set { _translator = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EstimateSupportingEventListModel" />.
        /// </summary>
        /// <param name="estData">The estimate data.</param>
        /// <param name="edpl">The price list related to the specified estimate data.</param>
        /// <param name="isReadOnly">A value indicating whether the list should be read-only or not.</param>
        /// <param name="reflectChangesDelegate">A delegate referencing the method to be called when changes should be reflected in the price list.</param>
        public EstimateSupportingEventListModel(
            [NotNull] EstData estData,
            [NotNull] EDPL edpl,
            bool isReadOnly,
            [NotNull] ReflectSupportingEventChangesInPriceListAsyncDelegate reflectChangesDelegate)
        {
            ED = estData;
            Translator = ED.Translator;
            EdPL = edpl;
            IsReadOnly = isReadOnly;
            ReflectChangesInPriceList = reflectChangesDelegate;

            // Fills the list during construction, so the collection is never null once the object
            // exists.
            RefreshData();
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Clears and repopulates the collection of Supporting Events
        /// </summary>
        public void RefreshData()
        {
            // The same collection instance is reused on refresh, so bound views keep their
            // subscription.
            if (EstimateSupportingEvents == null)
            {
                EstimateSupportingEvents = new ObservableCollection<EstimateSupportingEventListItem>();
            }
            else
            {
                EstimateSupportingEvents.Clear();
            }

            var suppEvents = ED.SupportingEvents;

            // The call order fixes the row order: contractor labour, materials, equipment, then
            // homeowner labour.
            UpdateSPEDivSpecific(suppEvents.ContractorLabSuppEvents, MiscStrings.TermSptLaborContractor, EstimateSupportingEvents);
            UpdateSPEDivSpecific(suppEvents.MatSuppEvents, MiscStrings.TermSptMaterials, EstimateSupportingEvents);
            UpdateSPEDivSpecific(suppEvents.EquSuppEvents, MiscStrings.TermSptEquipment, EstimateSupportingEvents);
            UpdateSPEDivSpecific(suppEvents.HomeownerLabSuppEvents, MiscStrings.TermSptLaborHomeowner, EstimateSupportingEvents);
        }

        /// <summary>
        /// Finds the supporting event items and populates the estimate supporting event collection.
        /// </summary>
        /// <param name="sptDiv">The supporting event item.</param>
        /// <param name="laborCode">The labor code shown for the items.</param>
        /// <param name="items">The collection to load.</param>
        private void UpdateSPEDivSpecific(
            [NotNull] SuppEventDivDoc sptDiv, string laborCode,
            [NotNull]IList<EstimateSupportingEventListItem> items)
        {
            SuppEventDoc item;
            if (sptDiv.GetFirst(out item))
            {
                // The division is read from the first event and used for every event in this list.
                var division = item.Div;
                do
                {
                    // The first labour efficiency type used for this event picks which description
                    // and rate the row shows and edits.
                    LaborEfficienciesType laborEfficienciesType = ED.GetFirstLaborEfficienciesUsedForSpt(item.ID, division);
                    EstimateSupportingEventListItem newItem = CreateRow(item, division, laborCode, laborEfficienciesType);

                    items.Add(newItem);
                } while (sptDiv.GetNext(ref item));
            }
        }

        private EstimateSupportingEventListItem CreateRow([NotNull] SuppEventDoc suppEvent, string div, string laborCode, LaborEfficienciesType laborEfficienciesType)
        {
            // Labour (division "L") uses a description formatter that takes no division.
            bool isLabor = div == "L";
            Translator translator = Translator;
            string desc = isLabor
                              ? translator.SptLaborDescToDisplay(suppEvent.Code, suppEvent.GetDesc(laborEfficienciesType))
                              : translator.SptDescToDisplay(div, suppEvent.Code, suppEvent.GetDesc(laborEfficienciesType));
            // Descriptions are cut to 300 characters for display; a longer text is truncated, not
            // rejected.
            if (desc.Length > 300)
            {
                desc = desc.Substring(0, 300);
            }

            EstimateSupportingEventListItem item =
                new EstimateSupportingEventListItem(suppEvent, laborCode,
                                                    translator.SptCodeToDisplay(suppEvent.Div, suppEvent.Code), desc,
                                                    laborEfficienciesType);
            return item;
        }

        #endregion
    }
}
