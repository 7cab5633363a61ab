namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    /// <summary>
    /// the event handler for the jurisCode changed event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data for this event.</param>
    public delegate void JurisChangedEventHandler(object sender, JurisChangedEventArgs e);
}
