using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// Defines behaviour for an 'Estimate Writer' tab item.
    /// </summary>
    public interface IEstimateWriterTab
    {
        /// <summary>
        /// The time-stamped name of the currently loaded price list.
        /// </summary>
        string CurrentPriceList { get; set; }

        /// <summary>
        /// The name of a data mode filter to apply to price list loaded within hosting control; 
        /// set to null to not filter.
        /// </summary>
        string CurrentPricelistFilter { get; set; } 

        /// <summary>
        /// Performs update behaviour on the target control.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Indicates that any longer-than-trivial (blocking) updates are finished. 
        /// Any and all banners Should be closed at this point and regular operation retunred to.
        /// </summary>
        void FinishRefresh();

        /// <summary>
        /// The price list loaded into the presenter. Used to determine if the
        /// selected price list is loaded so that it can be applied, ensures 
        /// the price list isn't changed twice or that the same price list
        /// is reloaded on a tab change.
        /// </summary>
        EDPL EstDataPriceList { get; }
    }
}
