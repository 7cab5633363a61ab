/*
 * Wraps a FormulaGambrelModel so a view can read and edit its lower and upper widths, length,
 * bundles and waste. The constructor gives the model to the base presenter and forwards every
 * named change the model raises to the inherited OnChange. The properties hold nothing themselves
 * and read or write the model on each call.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    public class FormulaGambrelPresenter : BaseFormulaControlPresenter
    {
        public FormulaGambrelPresenter([NotNull] FormulaGambrelModel model)
            : base(model)
        {
            // Without this subscription, changes made inside the model would not reach OnChange.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// The cast to FormulaGambrelModel runs on every get and set; it throws if _model is not
        /// that type.
        /// </summary>
        public double LowerRoofWidth
        {
            get { return ((FormulaGambrelModel)_model).LowerRoofWidth; }
            set { ((FormulaGambrelModel)_model).LowerRoofWidth = value; }
        }

        public double UpperRoofWidth
        {
            get { return ((FormulaGambrelModel)_model).UpperRoofWidth; }
            set { ((FormulaGambrelModel)_model).UpperRoofWidth = value; }
        }

        public double RoofLength
        {
            get { return ((FormulaGambrelModel)_model).RoofLength; }
            set { ((FormulaGambrelModel)_model).RoofLength = value; }
        }

        public double Bundles
        {
            get { return ((FormulaGambrelModel)_model).Bundles; }
            set { ((FormulaGambrelModel)_model).Bundles = value; }
        }

        public double Waste
        {
            get { return ((FormulaGambrelModel)_model).Waste; }
            set { ((FormulaGambrelModel)_model).Waste = value; }
        }

        /// <summary>
        /// Name is declared on the type of _model itself, so no cast is needed.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }
    }
}
