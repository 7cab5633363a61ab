using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Util
{
    public static class FixXAUtil
    {
        /// <summary>
        /// iOS and Android sometimes unintentionally convert a project to placeholder coverages. This happens.
        /// </summary>
        /// <param name="estData"></param>
        public static void FixPlaceHolderCoverageIfNeeded(EstData estData)
        {
            ProjInfoDoc projInfo = estData.EstimateDoc.Info;
            CoveragesDoc covs = estData.EstimateDoc.Adm.CoverageLossInfo.Coverages;

            if (projInfo.IsAsgn && covs.AllCoveragesIDLIst.Count == 1)
            {
                ICoverageDoc cov = covs.GetByID(covs.AllCoveragesIDLIst[0]);

                if (null != cov && (cov.Type == CovBaseType.PlaceHolder))
                {
                    IXm8State state = estData.Xm8State;

                    covs.Remove(cov);
                    // Default Coverage Loss, not a Placeholder.
                    EstData.AddDefaultCoverageLoss(estData.EstimateDoc, state.IsAvailable(Core.Interface.ITables.AvailableEnum.Asgn_CatCodeViaProjCode) ? projInfo.ProjCode : null, state);
                }
            }
        }

        /// <summary>
        /// Converts the type of loss code, description and cause of loss from their display form.
        /// </summary>
        /// <param name="estData"></param>
        public static void FixTypeOfLossTranslationsIfNeeded(EstData estData)
        {
            var translator = estData?.Translator;
            var tol = estData?.EstimateDoc?.Adm?.CoverageLossInfo?.TOL;

            if (tol != null && null != translator)
            {
                // Check if code is image name, and there is a description.
                string code = tol.Code;
                string desc = tol.Desc;

                if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(desc))
                {
                    tol.Code = translator.TOLCodeFromDisplay(code, desc);
                    tol.Desc = translator.TOLDescFromDisplay(code, desc);
                }

                // Check if cause is image name. There is no description.
                string cause = tol.CauseOfLossDoc?.Desc;
                if (!string.IsNullOrEmpty(cause))
                {
                    tol.CauseOfLossDoc.Desc = translator.TOLCodeFromDisplay(cause, string.Empty);
                }
            }
        }
    }
}
