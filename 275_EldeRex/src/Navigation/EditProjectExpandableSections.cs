/*
 * Two expandable sections of project editing: documents and advanced options.
 */
namespace EldeRex.Navigation
{
    public enum EditProjectExpandableSections
    {
        Documents,
        AdvancedOptions,
    }
}
