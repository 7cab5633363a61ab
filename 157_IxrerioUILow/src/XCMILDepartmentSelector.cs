namespace Ixrerio.UI.Low
{
    /// <summary>
    /// Callback that is called when the selection changes for <see cref="XCMILDepartmentSelector"/>.
    /// </summary>
    public delegate void XCMILDepartmentSelectorChangedCallback();
}
