namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    /// <summary>
    /// The event handler for the priceListChanged event.
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">Arguments containing the PriceListChangedEventArgs.</param>
    public delegate void PLChangedEventHandler(object sender, PLChangedEventArgs e);
}
