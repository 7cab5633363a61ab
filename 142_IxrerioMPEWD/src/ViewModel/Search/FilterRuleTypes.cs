using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    /// <summary>
    /// Data object that is used as the DataContext for visibility converters that 
    /// determine whether a filter listbox entry should be enabled.
    /// </summary>
    public struct FilterRuleTypes
    {
        /// <summary>
        /// Value type, so every copy has its own fields and setting a property changes only that
        /// copy.
        /// </summary>
        private FilterOptions.Filter _filterOptionType;
        private FilterBindingObject.FilterBaseType _filterBaseType;

        /// <summary>
        /// Create a FilterRuleTypes.
        /// </summary>
        /// <param name="filterOptionType">The type of filter that is being applied.</param>
        /// <param name="baseType">The vendor producttype (hiererarchial base rule) being filtered on.</param>
        public FilterRuleTypes(FilterOptions.Filter filterOptionType, FilterBindingObject.FilterBaseType baseType)
        {
            _filterOptionType = filterOptionType;
            _filterBaseType = baseType;
        }

        /// <summary>
        /// The type of filter that is being applied.
        /// The FilterOptions.Filter enum identifies the filter that we should test.
        /// </summary>
        /// <remarks>
        /// e.g. When using this object as the DataContext to see if the 'Add Similar Line Items' vendor filter 
        /// box should be enabled, we should set this to the FilterOptions.SIMILAR_LINES option.
        /// </remarks>
        public FilterOptions.Filter FilterOptionType
        {
            get { return _filterOptionType; }
            set { _filterOptionType = value; }
        }

        /// <summary>
        /// The vendor producttype (hiererarchial base rule) being filtered on.
        /// If this is not the same as the value we set up here on construction, then we 
        /// we do not enable the filter.
        /// </summary>
        public FilterBindingObject.FilterBaseType FilterBaseType
        {
            get { return _filterBaseType; }
            set { _filterBaseType = value; }
        }
    }

}
