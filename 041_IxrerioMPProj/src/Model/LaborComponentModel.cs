/*
 * Turns a labor component document and a price list into a flat set of properties for display,
 * copying each value once in the constructor. Initialize reads every field straight from the
 * document, except the burden, which the price list derives from the document. The model keeps
 * references to both inputs but reads them only while it is being built. LaborTotal is not stored:
 * it is recomputed on every read from the current base, overhead and burden, so changes made
 * through the internal setters show up in it at once.
 */
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.MP.Proj.Model
{
    public class LaborComponentModel : IModel
    {
        private Ixrerio.Busi.PL.PriceList _priceList;
        private LaborComponentDoc _laborComponentDoc;

        public LaborComponentModel(Ixrerio.Busi.PL.PriceList pl, LaborComponentDoc cmpDoc)
        {
            _priceList = pl;
            _laborComponentDoc = cmpDoc;
            // The properties are filled here because they are auto-properties holding copies;
            // later edits to the document are not seen by this model.
            Initialize();
        }

        private void Initialize()
        {
            BaseServiceChargeDescription = _laborComponentDoc.BSCDesc;
            BaseServiceChargeHours = _laborComponentDoc.BSCQty;
            Code = _laborComponentDoc.Code;
            Description = _laborComponentDoc.Desc;
            IsTaxable = _laborComponentDoc.Taxable;
            LaborBase = _laborComponentDoc.LabBase;
            // The burden is the one value not taken directly from the document; the price list
            // computes it from the whole document.
            LaborBurden = _priceList.GetLaborBurden(_laborComponentDoc);
            LaborOverhead = _laborComponentDoc.LabMarkup;
            Unit = _laborComponentDoc.Unit;
        }

        // ReSharper disable UnusedAutoPropertyAccessor.Local
        public bool DialogAccepted { get; internal set;}
        // ReSharper restore UnusedAutoPropertyAccessor.Local

        public string BaseServiceChargeDescription
        {
            get; internal set;
        }

        public double BaseServiceChargeHours
        {
            get;
            internal set;
        }

        public string Code
        {
            get;
            internal set;
        }

        public string Description
        {
            get;
            internal set;
        }

        public bool IsTaxable
        {
            get;
            internal set;
        }

        public double LaborBase
        {
            get;
            internal set;
        }

        public double LaborBurden
        {
            get;
            internal set;
        }

        public double LaborOverhead
        {
            get;
            internal set;
        }

        public double LaborTotal
        {
            // The total is calculated on each access rather than cached, so it always matches the
            // three values it is built from.
            get { return Ixrerio.Busi.Monetary.Calculate.Lab(LaborBase, LaborOverhead, LaborBurden); }
        }

        public string Unit
        {
            get;
            internal set;
        }
    }
}
