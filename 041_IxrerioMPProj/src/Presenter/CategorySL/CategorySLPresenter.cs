/*
 * Presents the category smart-list dialog by wrapping a CategorySLModel. It forwards the model's
 * property-change notices through OnChange and closes the window when the model raises Close. It
 * exposes the model's child presenters, state, dialog result and title. It also builds its own
 * MultiSmartListPresenter over the same model and hides it when the state reports
 * IsXactContentsOnline.
 */
namespace Ixrerio.MP.Proj.Presenter.CategorySL
{

    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.MP.Presenter;
    using Core.Sys;

    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj.Model.CategorySL;


	public class CategorySLPresenter : PresenterDialog<CategorySLModel>
	{
        private MultiSmartListPresenter _multiSmartListPresenter;
	    public CategorySLPresenter(CategorySLModel model)
            : base(model)
		{
            model.PropertyChanged += _model_PropertyChanged;
            _model.Close += (sender, args) => CloseWindow();

            // The multi-list presenter is created and its visibility decided once, here. A later
            // change to IsXactContentsOnline does not show or hide it again.
            _multiSmartListPresenter = new MultiSmartListPresenter(_model);
            if (model.Xm8State.IsXactContentsOnline)
            {
                this._multiSmartListPresenter.IsVisible = false;
            }
        }


        public override void Initialized()
        {
        }


        /// <summary>
        /// The property name is passed on unchanged, so listeners on this presenter see the same
        /// names the model reports.
        /// </summary>
        void _model_PropertyChanged(string propertyName)
        {
            OnChange(propertyName);
        }


        public Result DialogResult
        {
            get
            {
                return _model.DialogResult;
            }
        }


        /// <summary>
        /// The child presenters are owned by the model and only read through here, unlike the multi
        /// smart list, which this class creates itself.
        /// </summary>
        public PLCatPresenter PLCatPresenter
        {
            get
            {
                return _model.PLCatPresenter;
            }
        }


        public SelPresenter SelPresenter
        {
            get
            {
                return _model.SelPresenter;
            }
        }


        public CmpPresenter CmpPresenter
        {
            get
            {
                return _model.CmpPresenter;
            }
        }


        public MILPresenter MILPresenter
        {
            get
            {
                return _model.MILPresenter;
            }
        }


        public MultiSmartListPresenter MultiSmartListPresenter 
        {
            get
            {
                return _multiSmartListPresenter;
            }
        }


        public IXm8State State
        {
            get
            {
                return _model.Xm8State;
            }
        }

		
        /// <summary>
        /// The setter writes straight through to the model, and nothing is stored on this
        /// presenter.
        /// </summary>
        public string Title
        {
            get
            {
                return _model.Title;
            }
            set
            {
                _model.Title = value;
            }
        }
	}
}
