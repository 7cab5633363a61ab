/*
 * Describes a form template available to add. The display name prefers the description and falls
 * back to the item name. The template id is always the item's name, and MaxAllowed can be changed
 * only within the assembly.
 */
using Shared.Forms.Interface;
using Ixrerio.Interface.ITables;

namespace Shared.Forms.Xml
{
    public class AvailableXmlFormSelectionItem : IAvailableFormSelectionItem
    {
        public string Name { get; }
        public string TemplateId { get; }
        public int MaxAllowed { get; internal set; }

        public AvailableXmlFormSelectionItem(FormSelectionItem item, int maxAllowed)
        {
            Name = !string.IsNullOrEmpty(item.Description) ? item.Description : item.Name;
            TemplateId = item.Name;
            MaxAllowed = maxAllowed;
        }

        public override string ToString() => $"{typeof(AvailableXmlFormSelectionItem)}: Name = {Name}, TemplateId = {TemplateId}";
    }
}
