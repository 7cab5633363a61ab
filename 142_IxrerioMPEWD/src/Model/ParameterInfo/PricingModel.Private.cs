/*
 * Holds the private state behind the pricing model. This includes the price-list records cached by
 * price-list validation and the lazily built list of valid price lists. It also holds the full
 * selection list and fetch time that list is filtered from, the parameter document most properties
 * read and write, and the map from activity codes to selectable activities.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using PriceList = Ixrerio.Busi.PL.PriceList;

namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    public partial class PricingModel
    {
        /// <summary>
        /// Set only by ValidatePriceList on a valid checkpoint lookup; with _priceListRecord it
        /// feeds the currency check when the checkpoint changes.
        /// </summary>
        private PriceListRecord _checkPointRecord;
        private PriceListRecord _priceListRecord;
        private BatchObservableCollection<string> _validPriceLists;
        private PrmDoc _prm;

        private Busi.EstimateData.EstData EstData;

        private Dictionary<string, LegalActivity> _actToLegalActivity;

        private List<PriceListSelectionItem> _allPriceListSelectionItems;

        /// <summary>
        /// MinValue makes the first comparison with the manager's refresh time count as a refresh.
        /// </summary>
        private DateTime _lastTimePLsRetrieved = DateTime.MinValue;

        #region Declared for databinding purposes.
        // This needs to stay private 

        // Checkpoint pricelist messages 
        private string _checkpointPlErrorText;
        private bool _checkpointPlErrorVisible;

        //Estimating pricelist messages
        private string _plErrorText;
        private bool _plErrorVisible;

        //Jurisdiction messages
        private string _jurisdictionErrorText;
        private bool _jurisdictionErrorVisible;

        /// <summary>
        /// LegalActivity that is selected from the list.
        /// </summary>
        private LegalActivity _selectedActivity;
        #endregion
    }
}
