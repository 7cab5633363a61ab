namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaFootingPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaFootingControl.</summary>
        public FormulaFootingPresenter([NotNull] FormulaFootingModel model)
            : base(model) { model.OnPropertyChange += OnChanged; }

        /// <summary>
        /// The base relays model changes under the model's names; Thickness maps to the model's
        /// Thick, so a change of Thick is also raised as Thickness.
        /// </summary>
        private void OnChanged([NotNull] string name) { if (name == "Thick") base.OnChange("Thickness"); }

        /// <summary>Thickness (inches).</summary>
        [NotNull] public double Thickness { get { return ((FormulaFootingModel)_model).Thick; } set { ((FormulaFootingModel)_model).Thick = value; } }

        /// <summary>Width (inches).</summary>
        [NotNull] public double Width { get { return ((FormulaFootingModel)_model).Width; } set { ((FormulaFootingModel)_model).Width = value; } }

        /// <summary>Length (inches).</summary>
        [NotNull] public double Length { get { return ((FormulaFootingModel)_model).Length; } set { ((FormulaFootingModel)_model).Length = value; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return _model.Name; } set { _model.Name = value; } }
    }
}
