/*
 * Base view model for option-based controls: it wraps each option model in a JsonOptionViewModel
 * that points back to this control. It keeps those option view models in step with the model when
 * answers or read-only status change.
 */
using Core.Sys.NoRes;
using System.Collections.Generic;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlSelectionViewModel : JsonControlBaseViewModel
    {
        private readonly JsonControlSelectionModel _selectionModel;

        public JsonControlSelectionViewModel([NotNull] JsonControlSelectionModel model, JsonGroupViewModel parentGroup, EstData estData) 
            : base(model, parentGroup, estData)
        {
            _selectionModel = model;
            // Options stays null when the model has no options, so the members that iterate it
            // rely on a model that has them.
            if (_selectionModel.Options != null)
            {
                Options = new List<JsonOptionViewModel>();
                InitOptions();
            }
        }

        private void InitOptions()
        {
            // Option order follows the model's Options list.
            _selectionModel.Options.ForEach(o => { Options.Add(new JsonOptionViewModel(o, this)); });
        }

        public List<JsonOptionViewModel> Options { get; }
        
        public bool UseRowLayout
        {
            get { return _selectionModel.UseRowLayout; }
        }

        public bool DisplayInSingleRow
        {
            get { return _selectionModel.DisplayInSingleRow; }
        }

        internal override bool HasBinding
        {
            get { return ((JsonControlBaseModel)_selectionModel).HasBinding; }
        }

        internal override void RefreshForReadOnlyStatusChange()
        {
            base.RefreshForReadOnlyStatusChange();
            // After the control's own notifications, each option raises its editability properties
            // again.
            Options.ForEach(opt => { opt.RefreshForReadOnlyStatusChange(); });
        }

        /// <summary>
        /// The model matches its selection first. Each option then copies Selected and OtherText
        /// without writing back to the model, and only afterwards raises its notifications, so the
        /// bindings read the updated values.
        /// </summary>
        internal override void CallOnChangeForAnswer()
        {
            _selectionModel.SetSelectionIfExistsInData();
            Options.ForEach(o =>
            {
                o.SetSelectedSilentlyFromModel();
                o.SetOtherTextSilentlyFromModel();
                o.CallOnChangeForOption();
            });
        }
    }
}
