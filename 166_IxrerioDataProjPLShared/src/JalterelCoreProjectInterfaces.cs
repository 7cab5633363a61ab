using System.Collections.Generic;
using Core.Sys;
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

    // The sales taxes as Jalterel.Core.Pricelist's interfaces (the payment tracker's and the price-list
    // rules' SalesTaxes). The enums hold the same members with the same numbers; PLId, which the
    // documents lacked, is written on its attribute, as Ixrerio.Data.ProjDoc's components hold it.

    public partial class SalesTaxDoc : ISalesTaxDoc
    {
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plID");

        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }

        Jalterel.Core.Pricelist.ItemsToTaxType ISalesTaxDoc.ItemsToTax
        {
            get { return (Jalterel.Core.Pricelist.ItemsToTaxType)ItemsToTax; }
            set { ItemsToTax = (ItemsToTaxType)value; }
        }

        Jalterel.Core.Pricelist.TaxOPType ISalesTaxDoc.TaxOP
        {
            get { return (Jalterel.Core.Pricelist.TaxOPType)TaxOP; }
            set { TaxOP = (TaxOPType)value; }
        }

        Jalterel.Core.Pricelist.TaxJobType ISalesTaxDoc.TaxJob
        {
            get { return (Jalterel.Core.Pricelist.TaxJobType)TaxJob; }
            set { TaxJob = (TaxJobType)value; }
        }

        IExceptionsDoc ISalesTaxDoc.Exceptions => Exceptions;
        public IExceptionsDoc CreateExceptionsDoc() => new ExceptionsDoc();
    }

    public partial class SalesTaxesDoc : ISalesTaxesDoc
    {
        public IList<ISalesTaxDoc> Items => new XactDocList<ISalesTaxDoc, SalesTaxDoc>(this);
        public ISalesTaxDoc CreateItem() => new SalesTaxDoc();
    }

    public partial class ExceptionDoc : IExceptionDoc
    {
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plID");

        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }

        Jalterel.Core.Pricelist.TaxableType IExceptionDoc.Taxable
        {
            get { return (Jalterel.Core.Pricelist.TaxableType)Taxable; }
            set { Taxable = (TaxableType)value; }
        }

        Jalterel.Core.Pricelist.PortionTaxableType IExceptionDoc.PortionTaxable
        {
            get { return (Jalterel.Core.Pricelist.PortionTaxableType)PortionTaxable; }
            set { PortionTaxable = (PortionTaxableType)value; }
        }

        IExceptionItemsDoc IExceptionDoc.ExceptionItems => ExceptionItems;
        public IExceptionItemsDoc CreateExceptionItemsDoc() => new ExceptionItemsDoc();
    }

    public partial class ExceptionsDoc : IExceptionsDoc
    {
        public IList<IExceptionDoc> Items => new XactDocList<IExceptionDoc, ExceptionDoc>(this);
        public IExceptionDoc CreateItem() => new ExceptionDoc();

        Jalterel.Core.Pricelist.TaxableDefault IExceptionsDoc.TaxDefault
        {
            get { return (Jalterel.Core.Pricelist.TaxableDefault)TaxDefault; }
            set { TaxDefault = (TaxableDefault)value; }
        }
    }

    public partial class ExceptionItemDoc : IExceptionItemDoc
    {
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plID");

        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }

        Jalterel.Core.Pricelist.SelectorsToTaxType IExceptionItemDoc.SelectorsToTax
        {
            get { return (Jalterel.Core.Pricelist.SelectorsToTaxType)SelectorsToTax; }
            set { SelectorsToTax = (SelectorsToTaxType)value; }
        }
    }

    public partial class ExceptionItemsDoc : IExceptionItemsDoc
    {
        public IList<IExceptionItemDoc> Items => new XactDocList<IExceptionItemDoc, ExceptionItemDoc>(this);
        public IExceptionItemDoc CreateItem() => new ExceptionItemDoc();
    }
}
