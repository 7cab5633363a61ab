/*
 * Wraps a FormulaHandFramedRoofModel so a view can edit a roof length, rafter length, quantity and
 * name, and choose rafter centre and rafter width values from lists. The constructor passes the
 * model to the base presenter and subscribes to its PropertyChanged, so changes the model raises
 * are forwarded by name to the inherited OnChange. Each list property hands over whatever list
 * object the model's own property returns. Each selected value is a separate double property.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    public class FormulaHandFramedRoofPresenter : BaseFormulaControlPresenter
    {
        public FormulaHandFramedRoofPresenter([NotNull] FormulaHandFramedRoofModel model)
            : base(model)
        {
            // Changes reported by the model, including ones not caused through this presenter, are
            // forwarded by name through OnChanged.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// The getter and setter cast _model to FormulaHandFramedRoofModel each time, so the value
        /// lives only in the model.
        /// </summary>
        public double RoofLength
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).RoofLength; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).RoofLength = value; }
        }

        public double RafterLength
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).RafterLength; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).RafterLength = value; }
        }

        /// <summary>
        /// Quantity is an int, unlike the double lengths, so a view binding to it can only supply
        /// whole numbers.
        /// </summary>
        public int Quantity
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).Quantity; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).Quantity = value; }
        }
        /// <summary>
        /// Name is read and written on _model without a cast.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        /// <summary>
        /// Returns whatever list object the model's property returns, and the setter replaces it on
        /// the model.
        /// </summary>
        public List<XPertItemsSource> RafterCenterCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).RafterCenterCBSource; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).RafterCenterCBSource = value; }
        }

        /// <summary>
        /// The chosen value is kept in its own property on the model, apart from
        /// RafterCenterCBSource.
        /// </summary>
        public double RafterCenterCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).RafterCenterCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).RafterCenterCBSelectedValue = value; }
        }



        public List<XPertItemsSource> RafterWidthCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).RafterWidthCBSource; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).RafterWidthCBSource = value; }
        }

        public double RafterWidthCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofModel)_model).RafterWidthCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedRoofModel)_model).RafterWidthCBSelectedValue = value; }
        }
    }
}
