using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;

namespace Ixrerio.Data.ProjPLShared
{
    // The documents of this part as the interfaces that the transfer and price-calculation code works
    // through. The item document already holds the interface's members under the same names. Items is
    // a live list over the container's child elements; CreateItem gives an unattached item to add to Items.

    public partial class SalesTaxItemListDoc : ISalesTaxItemListDoc { }

    public partial class SalesTaxItemListsDocShared : ISalesTaxItemListsDocShared
    {
        public IList<ISalesTaxItemListDoc> Items => new XactDocList<ISalesTaxItemListDoc, SalesTaxItemListDoc>(this);
        public ISalesTaxItemListDoc CreateItem() => new SalesTaxItemListDoc();
    }
}
