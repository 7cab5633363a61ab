namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaGableSlopePresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaGableSlopeControl.</summary>
        public FormulaGableSlopePresenter([NotNull] FormulaGableSlopeModel model)
            : base(model) { model.PropertyChanged += OnChanged; }

        /// <summary>
        /// Relays model changes by name. This presenter mirrors the gable presenter, but each roof
        /// takes a rise where the gable presenter takes a rafter length, and Roof1 has a width.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Roof 1 ridge Length (inches).</summary>
        public double Roof1Length { get { return ((FormulaGableSlopeModel)_model).Roof1Length; } set { ((FormulaGableSlopeModel)_model).Roof1Length = value; } }
        /// <summary>Roof 1 Width (Gable Slope) (inches).</summary>
        public double Roof1Width { get { return ((FormulaGableSlopeModel)_model).Roof1Width; } set { ((FormulaGableSlopeModel)_model).Roof1Width = value; } }
        /// <summary>Roof 1 Rise (inches).</summary>
        public double Roof1Rise { get { return ((FormulaGableSlopeModel)_model).Roof1Rise; } set { ((FormulaGableSlopeModel)_model).Roof1Rise = value; } }

        /// <summary>Roof 2 ridge Length (inches).</summary>
        public double Roof2Length { get { return ((FormulaGableSlopeModel)_model).Roof2Length; } set { ((FormulaGableSlopeModel)_model).Roof2Length = value; } }
        /// <summary>Roof 2 Width (Gable Slope) (inches).</summary>
        public double Roof2Width { get { return ((FormulaGableSlopeModel)_model).Roof2Width; } set { ((FormulaGableSlopeModel)_model).Roof2Width = value; } }
        /// <summary>Roof 2 Rise (inches).</summary>
        public double Roof2Rise { get { return ((FormulaGableSlopeModel)_model).Roof2Rise; } set { ((FormulaGableSlopeModel)_model).Roof2Rise = value; } }

        /// <summary>Roof 3 ridge Length (inches).</summary>
        public double Roof3Length { get { return ((FormulaGableSlopeModel)_model).Roof3Length; } set { ((FormulaGableSlopeModel)_model).Roof3Length = value; } }
        /// <summary>Roof3 Width (Gable Slope) (inches).</summary>
        public double Roof3Width { get { return ((FormulaGableSlopeModel)_model).Roof3Width; } set { ((FormulaGableSlopeModel)_model).Roof3Width = value; } }
        /// <summary>Roof 3 Rise (inches).</summary>
        public double Roof3Rise { get { return ((FormulaGableSlopeModel)_model).Roof3Rise; } set { ((FormulaGableSlopeModel)_model).Roof3Rise = value; } }

        /// <summary>Bundles.</summary>
        public double Bundles { get { return ((FormulaGableSlopeModel)_model).Bundles; } set { ((FormulaGableSlopeModel)_model).Bundles = value; } }

        /// <summary>Is first Tie in Roof.</summary>
        public bool IsTieInRoof { get { return ((FormulaGableSlopeModel)_model).IsTieInRoof; } set { ((FormulaGableSlopeModel)_model).IsTieInRoof = value; } }
        /// <summary>Is second Tie in Roof.</summary>
        public bool IsSecondTieInRoof { get { return ((FormulaGableSlopeModel)_model).IsSecondTieInRoof; } set { ((FormulaGableSlopeModel)_model).IsSecondTieInRoof = value; } }
        /// <summary>Are both Ties in Roof.</summary>
        public bool AreBothTieInRoofs { get { return ((FormulaGableSlopeModel)_model).AreBothTieInRoofs; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return _model.Name; } set { _model.Name = value; } }
    }
}
