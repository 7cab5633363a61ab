namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    /// <summary>
    /// The event handler for the LabEfficiencyCodeChangedEvent.
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">The event data.</param>
    public delegate void LabEffChangedEventHandler(object sender, LabEffChangedEventArgs e);
}
