/*
 * Defines a four-value internal enum of print choices.
 */
namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Project has value zero, so it is the default.
    /// </summary>
    internal enum ProjectTabPrintOption { Project, SmartListPreview, SmartList, BlankWorkOrder }
}
