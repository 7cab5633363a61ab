/*
 * Wraps a FormulaHipRoofModel so a view can read and edit three roofs' lengths and rafter lengths,
 * a first-roof width, bundles and two tie-in flags. The constructor hands the model to the base
 * presenter and subscribes to its PropertyChanged, forwarding each named change to the inherited
 * OnChange. Properties keep no state and go to the model on every access. AreBothTieInRoofs can
 * only be read here.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    public class FormulaHipRoofPresenter : BaseFormulaControlPresenter
    {
        public FormulaHipRoofPresenter([NotNull] FormulaHipRoofModel model)
            : base(model)
        {
            // Nothing here removes this handler, so the model holds on to the presenter through
            // its event.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// Each property casts _model to FormulaHipRoofModel on every access; it throws
        /// InvalidCastException if _model is another type.
        /// </summary>
        public double Roof1Length
        {
            get { return ((FormulaHipRoofModel)_model).Roof1Length; }
            set { ((FormulaHipRoofModel)_model).Roof1Length = value; }
        }

        public double Roof1RafterLength
        {
            get { return ((FormulaHipRoofModel)_model).Roof1RafterLength; }
            set { ((FormulaHipRoofModel)_model).Roof1RafterLength = value; }
        }

        public double Roof2Length
        {
            get { return ((FormulaHipRoofModel)_model).Roof2Length; }
            set { ((FormulaHipRoofModel)_model).Roof2Length = value; }
        }

        /// <summary>
        /// Only the first roof has a width here, unlike the gable presenter, where the second and
        /// third roofs do.
        /// </summary>
        public double Roof1Width
        {
            get { return ((FormulaHipRoofModel)_model).Roof1Width; }
            set { ((FormulaHipRoofModel)_model).Roof1Width = value; }
        }


        public double Roof2RafterLength
        {
            get { return ((FormulaHipRoofModel)_model).Roof2RafterLength; }
            set { ((FormulaHipRoofModel)_model).Roof2RafterLength = value; }
        }

        public double Roof3Length
        {
            get { return ((FormulaHipRoofModel)_model).Roof3Length; }
            set { ((FormulaHipRoofModel)_model).Roof3Length = value; }
        }


        public double Roof3RafterLength
        {
            get { return ((FormulaHipRoofModel)_model).Roof3RafterLength; }
            set { ((FormulaHipRoofModel)_model).Roof3RafterLength = value; }
        }

        public double Bundles
        {
            get { return ((FormulaHipRoofModel)_model).Bundles; }
            set { ((FormulaHipRoofModel)_model).Bundles = value; }
        }

        /// <summary>
        /// The two tie-in flags are set one at a time; the combined value comes from the model.
        /// </summary>
        public bool IsTieInRoof
        {
            get { return ((FormulaHipRoofModel)_model).IsTieInRoof; }
            set { ((FormulaHipRoofModel)_model).IsTieInRoof = value; }
        }

        public bool IsSecondTieInRoof
        {
            get { return ((FormulaHipRoofModel)_model).IsSecondTieInRoof; }
            set { ((FormulaHipRoofModel)_model).IsSecondTieInRoof = value; }
        }

        /// <summary>
        /// There is no setter, so this can change only through the model, for example after one of
        /// the two flags above is set.
        /// </summary>
        public bool AreBothTieInRoofs
        {
            get { return ((FormulaHipRoofModel)_model).AreBothTieInRoofs; }
        }

        /// <summary>
        /// Name reads and writes _model directly, without a cast.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }
    }
}
