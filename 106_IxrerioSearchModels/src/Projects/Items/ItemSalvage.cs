/*
 * Salvage details for one item: its kind, an amount and free text.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public class ItemSalvage
    {
        public SalvageType Type { get; set; }
        public double Amount { get; set; }
        public string Description { get; set; }
    }
}
