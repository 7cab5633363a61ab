/*
 * Wraps a FormulaHandFramedTieInRoofModel so a view can edit a roof length, rafter length, fascia
 * length, quantity and name, and choose rafter centre and width values from lists. The constructor
 * passes the model to the base presenter and subscribes to PropertyChanged, so the model's named
 * change notices reach the inherited OnChange. Every property reads or writes the model on each
 * call.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    public class FormulaHandFramedTieInRoofPresenter : BaseFormulaControlPresenter
    {
        public FormulaHandFramedTieInRoofPresenter([NotNull] FormulaHandFramedTieInRoofModel model)
            : base(model)
        {
            // Subscribing to the model is what lets its own changes reach the base presenter.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// Casts _model to FormulaHandFramedTieInRoofModel on each access; the cast fails with
        /// InvalidCastException if _model is another type.
        /// </summary>
        public double RoofLength
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).RoofLength; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).RoofLength = value; }
        }

        public double RafterLength
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).RafterLength; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).RafterLength = value; }
        }

        /// <summary>
        /// Fascia length sits next to roof and rafter length; all three are doubles stored only in
        /// the model.
        /// </summary>
        public double FasciaLength
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).FasciaLength; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).FasciaLength = value; }
        }

        /// <summary>
        /// An int, so fractional input cannot be stored here.
        /// </summary>
        public int Quantity
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).Quantity; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).Quantity = value; }
        }
        /// <summary>
        /// Name needs no cast because _model itself exposes it.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        /// <summary>
        /// Gives back the list object from the model's own property; setting it replaces that list
        /// on the model.
        /// </summary>
        public List<XPertItemsSource> RafterCenterCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).RafterCenterCBSource; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).RafterCenterCBSource = value; }
        }

        public double RafterCenterCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).RafterCenterCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).RafterCenterCBSelectedValue = value; }
        }

        public List<XPertItemsSource> RafterWidthCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).RafterWidthCBSource; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).RafterWidthCBSource = value; }
        }

        /// <summary>
        /// The chosen width is a separate double on the model, not taken from RafterWidthCBSource
        /// here.
        /// </summary>
        public double RafterWidthCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedTieInRoofModel)_model).RafterWidthCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedTieInRoofModel)_model).RafterWidthCBSelectedValue = value; }
        }
    }
}
