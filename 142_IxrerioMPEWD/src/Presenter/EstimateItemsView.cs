namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// The views displayable in the estimate Items.
    /// </summary>
    public enum EstimateItemsView
    {
        /// <summary>
        /// See <see cref="Presenter.NoView"/>.
        /// </summary>
        None,
        /// <summary>
        /// See <see cref="Presenter.ItemsView"/>.
        /// </summary>
        Items,
        /// <summary>
        /// See <see cref="Presenter.ComponentsView"/>.
        /// </summary>
        Components,
        /// <summary>
        /// See <see cref="Presenter.SupportingEventsView"/>.
        /// </summary>
        SupportingEvents,
        /// <summary>
        /// See <see cref="Presenter.BaseServiceChargeView"/>.
        /// </summary>
        BaseServiceCharge,
        /// <summary>
        /// See <see cref="Presenter.LaborSummaryView"/>.
        /// </summary>
        LaborSummary,
        /// <summary>
        /// See <see cref="Presenter.PriceAdjustmentsView"/>.
        /// </summary>
        PriceAdjustments,
        /// <summary>
        /// See <see cref="Presenter.LaborMinimumsView"/>.
        /// </summary>
        LaborMinimums
    }
}
