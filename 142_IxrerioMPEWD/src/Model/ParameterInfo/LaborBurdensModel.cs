/*
 * Builds display rows for labor burdens from the estimate's contractor labor components: one
 * Burden per component, plus the tax lines of the selected one. The constructor fills the trade
 * list, selects its first entry and then loads that entry's taxes. FillLBTaxTable can be called
 * again after SelectedBurden changes to reload the tax list.
 */
namespace Ixrerio.MP.EWD.Model.ParameterInfo {
    using System.Collections.Generic;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjPLShared;

    public class LaborBurdensModel : IModel {
        private EstData _estData;
        public LaborBurdensModel(EstData data) {
            this._estData=data;
            TaxBurdens=new List<LBTax>();
            TradeSpecificBurdens=new List<Burden>();
            FillOtherLBTable();
            // This is skipped when there are no components, which leaves SelectedBurden null and
            // TaxBurdens empty; FillLBTaxTable dereferences SelectedBurden, so it must not run in
            // that state.
            if (HasBurdens) {
                SelectedBurden=TradeSpecificBurdens[0];
                FillLBTaxTable();
            }
        }

        #region Properties
        public List<Burden> TradeSpecificBurdens { get; set; }

        public List<LBTax> TaxBurdens { get; set; }

        #endregion

        #region Additional Properties
        public bool HasBurdens { get { return TradeSpecificBurdens.Count!=0; } }

        #endregion

        #region Selected Items
        public Burden SelectedBurden { get; set; }
        #endregion


        internal void FillLBTaxTable() {
            TaxBurdens.Clear();
            var compDoc=new ComponentDoc();
            BurdenTaxDoc burdenDoc;
            // The component is found by prefixing SelectedBurden.ComponentID with
            // ComponentDoc.IDPrefix; if it is not found or has no taxes, the list stays empty
            // after the Clear.
            if (_estData.Components.ContractorLabComponents.GetDocFromID(ComponentDoc.IDPrefix+SelectedBurden.ComponentID, compDoc) && compDoc.BurdenTaxes.GetFirst(out burdenDoc))
            {
                do {
                    var type=burdenDoc.Type;
                    var text=_estData.Xm8State.Translator.BurdenTaxDescToDisplay(type);
                    TaxBurdens.Add(new LBTax(text,burdenDoc.Percent));
                } while (compDoc.BurdenTaxes.GetNext(ref burdenDoc));
            }
        }

        private void FillOtherLBTable() {
            TradeSpecificBurdens.Clear();
            ComponentDoc compDoc;
            var container=_estData.Components.ContractorLabComponents;
            if (container.GetFirst(out compDoc)) {

                do {
                    var trade=compDoc.Code;
                    var text=_estData.Xm8State.Translator.CmpCodeToDisplay("L", trade);

                    // WorkersCompAmount holds either an amount or a percent, depending on
                    // WorkersCompType, and the other slot gets 0; with type Percent and 5, the
                    // percent is 5 and the amount is 0.
                    var workersCompAmount=compDoc.WorkersCompType==WorkersCompType.Amount ? compDoc.WorkersCompAmount : 0;
                    var workersCompPercent=compDoc.WorkersCompType==WorkersCompType.Percent ? compDoc.WorkersCompAmount : 0;
                    // The accumulated tax rate is scaled by 100, so 0.075 is shown as 7.5.
                    TradeSpecificBurdens.Add(new Burden(compDoc.ID,text,string.Empty,compDoc.FringeBenefitsPercent,compDoc.FringeBenefitsAmount,
                        workersCompPercent,workersCompAmount,compDoc.GeneralLiabilityPercent,compDoc.BurdenTaxes.AccumulatedRate*100));
                } while (container.GetNext(ref compDoc));
            }
        }
    }
}
