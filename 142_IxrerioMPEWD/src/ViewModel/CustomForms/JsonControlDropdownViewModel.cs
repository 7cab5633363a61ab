/*
 * Dropdown control view model that exposes the model's selected index and the free "other" text as
 * two-way properties.
 */
using Core.Sys.NoRes;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlDropdownViewModel : JsonControlSelectionViewModel
    {
        private readonly JsonControlDropdownModel _dropdownModel;
        
        public JsonControlDropdownViewModel([NotNull] JsonControlDropdownModel model, JsonGroupViewModel parentGroup, EstData estData)
            : base(model, parentGroup, estData)
        {
            _dropdownModel = model;
        }
        
        public int SelectedIndex
        {
            get { return _dropdownModel.SelectedIndex; }
            // Hands every value to the model without checking whether it changed.
            set { _dropdownModel.SelectedIndex = value; }
        }

        public string OtherText
        {
            get { return _dropdownModel.OtherText; }
            set { _dropdownModel.OtherText = value; }
        }

        public bool ShowOtherTextEntry
        {
            get { return _dropdownModel.ShowOtherTextEntry; }
        }

        /// <summary>
        /// Replaces the per-option refresh of the selection base class. The model first matches its
        /// selection against the data. Then the index, the visibility of the other-text entry and
        /// the other text are raised, in that order.
        /// </summary>
        internal override void CallOnChangeForAnswer()
        {
            ((JsonControlSelectionModel)_dropdownModel).SetSelectionIfExistsInData();
            OnChange("SelectedIndex");
            OnChange("ShowOtherTextEntry");
            OnChange("OtherText");
        }
    }
}
