/*
 * Presents one MILModel in the category dialog. It owns a SmartListPresenter built over the same
 * model, forwards CloseForm subscriptions straight to the model, and forwards Name and
 * SmartlistMadeVisible to the model.
 */
namespace Ixrerio.MP.Proj.Presenter.CategorySL
{


    using Core.MP.Presenter;
    using Core.Sys;

    using Ixrerio.MP.Proj.Model.CategorySL;


	public class MILPresenter : PresenterDialog<MILModel>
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
        /// The handler is attached to the model's own CloseForm, so the model raises it directly.
        /// </summary>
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


        public MILPresenter(MILModel model)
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
        /// This presenter keeps no visibility state; the call only forwards to the model.
        /// </summary>
        public void SmartlistMadeVisible()
        {
            _model.SmartlistMadeVisible();
        }
	}
}
