/*
 * Connects the shared type-of-loss editor to the estimate's type-of-loss record. The constructor
 * builds the initial selection from the stored code and description, with display forms taken from
 * the translator. The override writes each new selection's code and description back to the
 * record.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;
using Core.Data;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Model
{
    public class EstimateTypeOfLossModel : TypeOfLossBaseModel, IInspectionModel
    {
        private readonly TOLDoc _typeOfLossDoc;

        public EstimateTypeOfLossModel([NotNull]EstData estData)
            : base(estData.Xm8State)
        {
            _typeOfLossDoc = estData.Adm.CoverageLossInfo.TOL;

            var code = _typeOfLossDoc.Code;
            var desc = _typeOfLossDoc.Desc;
            // A selection is built even when the stored code and description are empty. The
            // translator receives both values for each display form.
            SelectedTypeOfLoss = new TypeOfLossInfo
                {
                    Code = _typeOfLossDoc.Code,
                    Desc = _typeOfLossDoc.Desc,
                    CodeToDisplay = estData.Xm8State.Translator.TOLCodeToDisplay(code, desc),
                    DescToDisplay = estData.Xm8State.Translator.TOLDescToDisplay(code, desc)
                };
        }

        protected override void SelectedTypeOfLossWasChanged(TypeOfLossInfo typeOfLossInfo)
        {
            // A cleared selection blanks both fields rather than leaving the previous type stored.
            if (typeOfLossInfo == null)
            {
                _typeOfLossDoc.Code = string.Empty;
                _typeOfLossDoc.Desc = string.Empty;
                return;
            }

            _typeOfLossDoc.Code = typeOfLossInfo.Code;
            _typeOfLossDoc.Desc = typeOfLossInfo.Desc;
        }
    }
}
