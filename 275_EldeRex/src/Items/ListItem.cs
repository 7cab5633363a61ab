/*
 * A base list row that carries a section id, plus a row type that also holds header data.
 */
using EldeRex.Items.Search;

namespace EldeRex.Items
{
    public class ListItem
    {
        public int SectionId { get; set; }
    }

    public class HeaderListItem : ListItem
    {
        public ItemListHeaderData Header { get; set; }
    }
}
