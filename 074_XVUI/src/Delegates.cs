/*
 * Event delegates for user-defined features and focus-row changes; only
 * FocusRowChangedEventHandler passes typed arguments, the rest carry plain EventArgs.
 */
using System;

namespace XV.UI
{
    public delegate void UserDefinedFeatureItemChangedEventHandler(object sender, EventArgs e);
    public delegate void UserDefinedFeatureChangedEventHandler(object sender, EventArgs e);
    public delegate void UserDefinedFeatureAddRemoveClickedEventHandler(object sender, EventArgs e);
    public delegate void FocusRowChangedEventHandler(object sender, FocusRowChangedEventArgs e);
}
