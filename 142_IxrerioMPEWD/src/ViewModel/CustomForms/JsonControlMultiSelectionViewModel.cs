/*
 * Multi-selection control view model: it reuses the options of the selection base class and
 * changes only how answers are read back.
 */
using Core.Sys.NoRes;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlMultiSelectionViewModel : JsonControlSelectionViewModel
    {
        private readonly JsonControlMultiSelectionModel _multiSelectionModel;

        public JsonControlMultiSelectionViewModel([NotNull] JsonControlMultiSelectionModel model, JsonGroupViewModel parentGroup, EstData estData)
            : base(model, parentGroup, estData)
        {
            _multiSelectionModel = model;
        }

        /// <summary>
        /// Works like the base refresh, except that the multi-selection model's
        /// SetSelectionsIfExistsInData first matches several selections against the data. Each
        /// option then copies its state from the model before raising its notifications.
        /// </summary>
        internal override void CallOnChangeForAnswer()
        {
            _multiSelectionModel.SetSelectionsIfExistsInData();
            Options.ForEach(o =>
            {
                o.SetSelectedSilentlyFromModel();
                o.SetOtherTextSilentlyFromModel();
                o.CallOnChangeForOption();
            });
        }
    }
}
