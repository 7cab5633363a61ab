/*
 * Presents one PLCatModel in the category dialog. It owns a SmartListPresenter built over the same
 * model, and its ShowCategoryForm and CloseForm events are pass-through subscriptions on the
 * model. Name and SmartlistMadeVisible are forwarded as well.
 */
namespace Ixrerio.MP.Proj.Presenter.CategorySL
{


    using Core.MP.Presenter;
    using Core.Sys;

    using Ixrerio.MP.Proj.Model.CategorySL;


	public class PLCatPresenter : PresenterDialog<PLCatModel>
	{
        private SmartListPresenter _slPresenter;
        public SmartListPresenter SlPresenter
        {
            get
            {
                return _slPresenter;
            }
        }

        /// <summary>
        /// Adding and removing go straight to the model's event, so the model raises
        /// ShowCategoryForm itself. A handler stays attached until it is removed through here or
        /// through the model.
        /// </summary>
        public event PLCatModel.ShowCategoryFormDelegate ShowCategoryForm
        {
            add
            {
                _model.ShowCategoryForm += value;
            }
            remove
            {
                _model.ShowCategoryForm -= value;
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


        public PLCatPresenter(PLCatModel model)
            : base(model)
		{
            this._slPresenter = new SmartListPresenter(_model, false);
        }


        public override void Initialized()
        {
        }


        /// <summary>
        /// Only the notice is forwarded; no visibility state is kept on this presenter.
        /// </summary>
        public void SmartlistMadeVisible()
        {
            _model.SmartlistMadeVisible();
        }


        public string Name
        {
            get
            {
                return _model.Name;
            }
        }
	}
}
