/*
 * Presents a concrete-beam formula model. Dimension, quantity and name properties read and write
 * through to the model, and change names raised by the model are forwarded to the base presenter.
 * A nested CalcBoxPresenter is built once over the model's CalcBoxModel.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.MP.Presenter;
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaConcreteBeamUIPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaConcreteBeamControl.</summary>
        public FormulaConcreteBeamUIPresenter([NotNull] FormulaConcreteBeamUIModel model)
            : base(model) {
            // Subscribing first in the constructor body lets change names raised by the model
            // reach the base through OnChanged.
            model.PropertyChanged += OnChanged;
            // The calculator box presenter wraps the beam model's CalcBoxModel; its setter is
            // private, so outside this class it cannot be replaced after construction.
            CalcBoxPresenter = new CalcBoxPresenter(model.CalcBoxModel);
        }

        /// <summary>
        /// Passes the model's property name straight to the base OnChange.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Calculator Box Presenter.</summary>
        [NotNull] public CalcBoxPresenter CalcBoxPresenter { get; private set; }

        /// <summary>Length (inches).</summary>
        public double Length { get { return ((FormulaConcreteBeamUIModel)_model).Length; } set { ((FormulaConcreteBeamUIModel)_model).Length = value; } }

        /// <summary>Width (inches).</summary>
        public double Width { get { return ((FormulaConcreteBeamUIModel)_model).Width; } set { ((FormulaConcreteBeamUIModel)_model).Width = value; } }

        /// <summary>Height (inches).</summary>
        public double Height { get { return ((FormulaConcreteBeamUIModel)_model).Height; } set { ((FormulaConcreteBeamUIModel)_model).Height = value; } }

        /// <summary>Quantity [piece].</summary>
        public int Quantity { get { return ((FormulaConcreteBeamUIModel)_model).Quantity; } set { ((FormulaConcreteBeamUIModel)_model).Quantity = value; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return ((FormulaConcreteBeamUIModel)_model).Name; } set { ((FormulaConcreteBeamUIModel)_model).Name = value; } }
    }
}
