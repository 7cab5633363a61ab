namespace Ixrerio.UI.Low
{
    using System.Windows.Controls;

    /// <summary>
    /// Event that is generated after the new <see cref="StackPanel"/> control has been created and added at the end of the Quick Access Toolbar.
    /// </summary>
    /// <param name="qb"><see cref="System.Windows.Controls.Panel"/> that has been added.</param>
    public delegate void QuickAccessInit(Panel qb);
}
