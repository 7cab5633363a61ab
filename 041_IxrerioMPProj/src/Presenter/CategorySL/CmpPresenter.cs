/*
 * Presents one CmpModel within the category dialog. Its three events are pass-through: subscribing
 * attaches the handler directly to the model's event, and the model raises it. It also owns a
 * SmartListPresenter built over the same model, and it forwards Name and SmartlistMadeVisible to
 * the model.
 */
namespace Ixrerio.MP.Proj.Presenter.CategorySL
{


    using Core.Data.Enums;
    using Core.MP.Model;
    using Core.MP.Presenter;
    using Core.Sys;

    using Ixrerio.MP.Proj.Model.CategorySL;


	public class CmpPresenter : PresenterDialog<CmpModel>
	{
        /// <summary>
        /// Adding and removing go straight to the model, so a handler stays attached for as long as
        /// the model's event holds it. Detaching through this presenter removes it from the model.
        /// </summary>
        public event SmartListModel.MessageDelegate WarningMessage
        {
            add
            {
                _model.WarningMessage += value;
            }
            remove
            {
                _model.WarningMessage -= value;
            }
        }


        public event CmpModel.ShowItemActivityFormDelegate ShowItemActivityForm
        {
            add
            {
                _model.ShowItemActivityForm += value;
            }
            remove
            {
                _model.ShowItemActivityForm -= value;
            }
        }


        public event CategorySLModel.CloseFormDelegate CloseForm
        {
            add
            {
                _model.CloseForm += value;
            }
            remove
            {
                _model.CloseForm -= value;
            }
        }


        /// <summary>
        /// This is created once in the constructor over the same model and is never replaced.
        /// </summary>
        private SmartListPresenter _slPresenter;
        public SmartListPresenter SlPresenter
        {
            get
            {
                return _slPresenter;
            }
        }


        public CmpPresenter(CmpModel model)
            : base(model)
		{
            this._slPresenter = new SmartListPresenter(_model, false);
        }


        public override void Initialized()
        {
        }


        public string Name
        {
            get
            {
                return _model.Name;
            }
        }


        /// <summary>
        /// Only the notice is forwarded; this presenter keeps no visibility state of its own.
        /// </summary>
        public void SmartlistMadeVisible()
        {
            _model.SmartlistMadeVisible();
        }
	}
}
