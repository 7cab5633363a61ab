/*
 * Groups transfer item documents into a numbered section with a header. The constructor starts
 * Items as an empty list, never null.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;
using EldeRex.Items.Search;

namespace EldeRex.Items
{
    public class ItemListSection
    {
        public int Id { get; set; }
        public ItemListHeaderData Header { get; set; }
        public List<TransferItemDoc> Items { get; set; }

        public ItemListSection()
        {
            Items = new List<TransferItemDoc>();
        }
    }
}
