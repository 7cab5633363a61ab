/*
 * Holds one formula object with a new button list and an OK-clicked flag; the formula can be set
 * only through the constructor.
 */
using Core.MP.ViewModel;
using Core.Sys;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaModel : IModel
    {
        public FormulaModel([NotNull] Ixrerio.Data.ProjCalcFormula.BaseFormula formula)
        {
            ButtonList = new ButtonListModel();
            Formula = formula; 
        }
        [NotNull]
        public Ixrerio.Data.ProjCalcFormula.BaseFormula Formula { get; private set; }

        [NotNull]
        internal ButtonListModel ButtonList { get; set; }
        
        /// <summary>
        /// Starts false and is changed only by callers.
        /// </summary>
        public bool OkClicked { get; set; }
    }
}
