/*
 * Presents a foundation-wall formula model. Length, height, thickness, segment count and name are
 * read and written straight through the model, and change names raised by the model are forwarded
 * to the base presenter. The presenter keeps no state of its own, and the casts of _model to
 * FormulaFoundationWallModel need _model to be the model given to the constructor.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaFoundationWallPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaFoundationWallControl.</summary>
        public FormulaFoundationWallPresenter([NotNull] FormulaFoundationWallModel model)
            : base(model) { model.PropertyChanged += OnChanged; }

        /// <summary>
        /// Passes each property name from the model's change event to the base OnChange unchanged.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Length (inches).</summary>
        public double Length { get { return ((FormulaFoundationWallModel)_model).Length; } set { ((FormulaFoundationWallModel)_model).Length = value; } }

        /// <summary>Height (inches).</summary>
        public double Height { get { return ((FormulaFoundationWallModel)_model).Height; } set { ((FormulaFoundationWallModel)_model).Height = value; } }

        /// <summary>Thickness (inches).</summary>
        public double Thickness { get { return ((FormulaFoundationWallModel)_model).Thickness; } set { ((FormulaFoundationWallModel)_model).Thickness = value; } }

        /// <summary>Number of segments.</summary>
        public int Segments { get { return ((FormulaFoundationWallModel)_model).Segments; } set { ((FormulaFoundationWallModel)_model).Segments = value; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return _model.Name; } set { _model.Name = value; } }
    }
}
