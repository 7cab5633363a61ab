namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.MP.Presenter;
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaDeckUIPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaDeckControl.</summary>
        public FormulaDeckUIPresenter([NotNull] FormulaDeckUIModel model)
            : base(model) {
            model.OnPropertyChange += OnChanged;

            // A calculator box is optional for decks. When the model has none, CalcBoxPresenter
            // stays null despite its NotNull marking, so callers must check it.
            if (model.CalcBoxModel != null) {
                CalcBoxPresenter = new CalcBoxPresenter(model.CalcBoxModel);
            }
        }

        /// <summary>
        /// The base relays model changes under the model's names; Thickness maps to the model's
        /// Thick, so a change of Thick is also raised as Thickness.
        /// </summary>
        private void OnChanged([NotNull] string name) { if (name == "Thick") base.OnChange("Thickness"); }
        /// <summary>Calculator Box Presenter.</summary>
        [NotNull] public CalcBoxPresenter CalcBoxPresenter { get; private set; }
        /// <summary>Thickness (inches).</summary>
        public double Thickness { get { return ((FormulaDeckUIModel)_model).Thick; } set { ((FormulaDeckUIModel)_model).Thick = value; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return _model.Name; } set { _model.Name = value; } }
        /// <summary>
        /// Waste is read and written through to the model. Its unit and range are whatever the deck
        /// model enforces.
        /// </summary>
        public double Waste { get => ((FormulaDeckUIModel)_model).Waste; set => ((FormulaDeckUIModel)_model).Waste = value; }
    }
}
