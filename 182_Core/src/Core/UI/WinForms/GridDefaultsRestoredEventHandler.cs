using System;


namespace Core.UI.WinForms
{
    /// <summary>
    /// Fired after the user clicks the restore defaults using 
    /// the list of samrt list and the smart list is restored to defaults.
    /// </summary>
    public delegate void GridDefaultsRestoredEventHandler( object sender, EventArgs e );
}
