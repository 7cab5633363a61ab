namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaGablePresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaGableControl.</summary>
        public FormulaGablePresenter([NotNull] FormulaGableModel model)
            : base(model) { model.PropertyChanged += OnChanged; }

        /// <summary>
        /// Forwards model change notifications by name. AreBothTieInRoofs has no setter, so it
        /// refreshes in the view only if the model raises a change under that name when either
        /// tie-in flag changes.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Roof1 ridge Length (inches).</summary>
        public double Roof1Length { get { return ((FormulaGableModel)_model).Roof1Length; } set { ((FormulaGableModel)_model).Roof1Length = value; } }
        /// <summary>Roof1 ridge Rafter Length (inches).</summary>
        public double Roof1RafterLength { get { return ((FormulaGableModel)_model).Roof1RafterLength; } set { ((FormulaGableModel)_model).Roof1RafterLength = value; } }

        /// <summary>Roof2 ridge Length (inches).</summary>
        public double Roof2Length { get { return ((FormulaGableModel)_model).Roof2Length; } set { ((FormulaGableModel)_model).Roof2Length = value; } }
        /// <summary>Roof2 ridge Width (Gable) (inches).</summary>
        public double Roof2Width { get { return ((FormulaGableModel)_model).Roof2Width; } set { ((FormulaGableModel)_model).Roof2Width = value; } }
        /// <summary>Roof2 ridge Rafter Length (inches).</summary>
        public double Roof2RafterLength { get { return ((FormulaGableModel)_model).Roof2RafterLength; } set { ((FormulaGableModel)_model).Roof2RafterLength = value; } }

        /// <summary>Roof3 ridge Length (inches).</summary>
        public double Roof3Length { get { return ((FormulaGableModel)_model).Roof3Length; } set { ((FormulaGableModel)_model).Roof3Length = value; } }
        /// <summary>Roof3 ridge Width (Gable) (inches).</summary>
        public double Roof3Width { get { return ((FormulaGableModel)_model).Roof3Width; } set { ((FormulaGableModel)_model).Roof3Width = value; } }
        /// <summary>Roof3 ridge Rafter Length (inches).</summary>
        public double Roof3RafterLength { get { return ((FormulaGableModel)_model).Roof3RafterLength; } set { ((FormulaGableModel)_model).Roof3RafterLength = value; } }

        /// <summary>Bundles.</summary>
        public double Bundles { get { return ((FormulaGableModel)_model).Bundles; } set { ((FormulaGableModel)_model).Bundles = value; } }

        /// <summary>Is first Tie in Roof.</summary>
        public bool IsTieInRoof { get { return ((FormulaGableModel)_model).IsTieInRoof; } set { ((FormulaGableModel)_model).IsTieInRoof = value; } }
        /// <summary>Is second Tie in Roof.</summary>
        public bool IsSecondTieInRoof { get { return ((FormulaGableModel)_model).IsSecondTieInRoof; } set { ((FormulaGableModel)_model).IsSecondTieInRoof = value; } }
        /// <summary>Are both Ties in Roof.</summary>
        public bool AreBothTieInRoofs { get { return ((FormulaGableModel)_model).AreBothTieInRoofs; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return _model.Name; } set { _model.Name = value; } }
    }
}
