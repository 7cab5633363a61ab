/*
 * Presents a labor component's fields for read-only display. Codes and descriptions go through the
 * IXm8State translator, with "L" passed as the component type argument, and numbers are formatted
 * as strings. Closing records acceptance on the model and then raises EventCloseForm, which must
 * be assigned.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class LaborComponentPresenter : PresenterDialog<LaborComponentModel>
    {
        private IXm8State _xm8State;

        public LaborComponentPresenter(LaborComponentModel model, IXm8State xm8State)
            : base(model)
        {
            _xm8State = xm8State;
        }

        public delegate void DelegateCloseForm(bool accept);

        public DelegateCloseForm EventCloseForm { get; set; }

        public override void Initialized()
        {
        }

        public string Code
        {
            get { return _xm8State.Translator.CmpCodeToDisplay("L", _model.Code); }
        }

        public string Description
        {
            get { return _xm8State.Translator.CmpDescToDisplay("L", _model.Code, _model.Description); }
        }

        public string LaborPrice
        {
            // "n2" adds group separators and exactly two decimals, while the "F" format used by
            // LaborPricePretty has no separators and uses the culture's default decimal digits.
            // For example, 1234.5 gives 1,234.50 and 1234.50 in an en-US culture.
            get { return _model.LaborTotal.ToString("n2"); }
        }

        public string LaborPricePretty
        {
            get { return _model.LaborTotal.ToString("F"); }
        }

        public string Unit
        {
            get
            {
                string unitCode = _model.Unit;
                return _xm8State.Translator.UnitCodeToDisplay(unitCode);
            }
        }

        public bool Taxable
        {
            get { return _model.IsTaxable; }
        }

        public string BaseServiceChargeHours
        {
            get { return _model.BaseServiceChargeHours.ToString("n2"); }
        }

        public string BaseServiceChargeDescription
        {
            // Unlike Code and Description, the base service charge description is translated
            // without the component type argument.
            get { return _xm8State.Translator.CmpBSCDescToDisplay(_model.Code, _model.BaseServiceChargeDescription); }
        }

        public string LaborBase
        {
            get { return _model.LaborBase.ToString("F"); }
        }

        public string LaborBurden
        {
            get { return _model.LaborBurden.ToString("F"); }
        }

        public string LaborOverhead
        {
            get { return _model.LaborOverhead.ToString("F"); }
        }

        public void ClosePressed()
        {
            CloseForm(true);
        }

        private void CloseForm(bool accept)
        {
            _model.DialogAccepted = accept;
            EventCloseForm(accept);
        }
    }
}
