/*
 * Turns a priced component model into display strings for a dialog. This all happens once, in the
 * constructor. Code, description and unit are translated through the state's Translator using a
 * division code. The price is formatted to two decimals. A MaterialComponentModel also exposes its
 * contractor-supplied flag. Closing records acceptance on the model, then raises EventCloseForm.
 */
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Interface.ITables;
using Core.Data;

namespace Ixrerio.MP.Proj.Presenter
{
    public class SimplePriceComponentPresenter : PresenterDialog<SimpleComponentModelBase>
    {
        public delegate void DelegateCloseForm();
        /// <summary>
        /// Must be assigned before ClosePressed is called, because CloseForm invokes it without a
        /// null check.
        /// </summary>
        public DelegateCloseForm EventCloseForm { get; set; }

        private IXm8State _xm8State;

        //S9001
        public string Code
        { get; protected set; }

        //S9002
        public string Description
        { get; protected set; }

        //S9004
        public string UnitPrice
        { get; protected set; }

        //S9003
        public string Unit
        { get; protected set; }

        //S9005
        public bool Taxable
        { get; protected set; }

        //S9007
        public bool ContractorSupplied
        { get; private set; }

        //S9006
        public bool ShowContractorSuppliedInfo
        { get; private set; }

        //differs by what type of item (Material vs Labor etc.)
        private string _divType = "E";

        public SimplePriceComponentPresenter(SimpleComponentModelBase model, IXm8State xm8State)
            : base(model)
        {
            _xm8State = xm8State;
            InitializeProperties();
        }

        /// <summary>
        /// The division code stays "E" unless the model is a MaterialComponentModel, which switches
        /// it to "M" and turns on the contractor-supplied info. For a labor or equipment model,
        /// ShowContractorSuppliedInfo therefore stays false.
        /// </summary>
        public void InitializeProperties()
        {
            //handle issue with contractor supplied
            MaterialComponentModel mcm = _model as MaterialComponentModel;
            if (mcm != null)
            {
                ShowContractorSuppliedInfo = true;
                ContractorSupplied = mcm.ContractorSupplied;
                _divType = "M";
            }
                                     
            Translator translator = _xm8State.Translator;
            string unitCode = _model.Unit;

            //Translate to display
            Code = translator.CmpCodeToDisplay(_divType, _model.Code);
            Description = translator.CmpDescToDisplay(_divType, _model.Code, _model.Description);
            Unit = translator.UnitCodeToDisplay(unitCode);
            
            // For example, 1234.5 becomes "1,234.50" under en-US.
            UnitPrice = _model.UnitPrice.ToString("n2"); //include 2 decimal places
            Taxable = _model.Taxable;
        }

        public override void Initialized()
        { }

        public void ClosePressed()
        {
            // This dialog has no reject path: closing always marks the model as accepted.
            CloseForm(true);
        }

        private void CloseForm(bool accept)
        {
            _model.DialogAccepted = accept;
            EventCloseForm();
        }
    }
}
