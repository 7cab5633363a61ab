/*
 * Edits the quantity and unit cost of an incomplete transfer item, starting from the item's
 * current values, with the valid contents categories loaded for selection. SaveItem passes the
 * quantity through the estimate's formula evaluator. Only when that succeeds does it store the
 * result, the quantity text and the new unit cost. DialogResult starts at Cancel.
 */
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class IncompleteItemModel : IModel
    {
        private readonly EstData _ed;

        public EDPL Edpl { get; private set; }

        public Result DialogResult { get; internal set; }

        public IncompleteItemModel([NotNull] TransferItemDoc item, EDPL edpl)
        {
            Item = item;
            _ed = edpl.ED;
            Edpl = edpl;

            Quantity = item.Qty;
            UnitCost = Item.GetUnitPrice("+", _ed.QuickLookup.UnitPriceDecPlaces);
            DialogResult = Result.Cancel;
            CategoryCollection = new BatchObservableCollection<CategoryInfo>(Edpl.GetValidContentsCategoriesList());
        }

        public Translator Translator
        {
            get
            {
                return _ed.Xm8State.Translator;
            }
        }

        public BatchObservableCollection<CategoryInfo> CategoryCollection { get; private set; }
        
        public TransferItemDoc Item { get; set; }

        public double UnitCost { get; set; }

        public double Quantity { get; set; }

        public void SaveItem()
        {
            var outValue = 0.0;
            var outMeasFormula = false;
            var message = "";
            // The quantity becomes text with current-culture formatting, and that text is stored
            // as the item's Calc. For example, 2.5 may become "2.5" or "2,5".
            var newCalc = Quantity.ToString();

            // When evaluation fails nothing is written, not even the unit cost, so both edits are
            // discarded.
            if (_ed.EvaluateCalculationAndFormula(null, Item, newCalc, Item.RefGrpID, Item.RefItemID, out outValue, out outMeasFormula, false, true, out message, false))
            {
                Item.Qty = outValue;
                Item.Calc = newCalc;
                _ed.ChangeUnitCost(Item, UnitCost);
            }
        }
    }
}
