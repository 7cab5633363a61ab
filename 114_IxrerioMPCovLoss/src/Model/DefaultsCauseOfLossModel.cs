/*
 * Links the base cause-of-loss model to a LossDefaultsDoc. The constructor loads the document's
 * code and free text into the base properties, and the two overrides write each later change back
 * to the document.
 */
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;


namespace Ixrerio.MP.CovLoss.Model {
    public class DefaultsCauseOfLossModel : CauseOfLossBaseModel {
        private readonly LossDefaultsDoc _lossDefaultsDoc;

        public DefaultsCauseOfLossModel([NotNull] LossDefaultsDoc doc, [NotNull] IXm8State state)
            : base(state) {
            _lossDefaultsDoc = doc;

            string tolCode = _lossDefaultsDoc.CauseOfLoss;
            string tolCodeDesc = _lossDefaultsDoc.CauseOfLossTxt;

            // A null or empty code selects unspecified; otherwise the display text comes from the
            // translator, with tolCode given as both arguments.
            if (string.IsNullOrEmpty(tolCode)) SetUnspecified();
            else {
                CauseOfLoss = new CauseOfLoss { Desc = tolCode, DescToDisplay = state.Translator.TOLCodeToDisplay(tolCode, tolCode)};
            }

            OtherCauseText = tolCodeDesc;
        }
        /// <summary>
        /// Free text is cleared unless the new cause is _other; clearing the selection nulls the
        /// stored code and clears the text too.
        /// </summary>
        protected override void CauseOfLossChanged([CanBeNull] CauseOfLoss newCauseOfLoss) {
            if (newCauseOfLoss != null) {
                _lossDefaultsDoc.CauseOfLoss = newCauseOfLoss.Desc;
                if (newCauseOfLoss.Desc != _other)
                    OtherCauseText = string.Empty;
            } else {
                _lossDefaultsDoc.CauseOfLoss = null;
                OtherCauseText = string.Empty;
            }
        }

        protected override void OtherCaseTextChanged([CanBeNull] string newOtherCause) {
            _lossDefaultsDoc.CauseOfLossTxt = newOtherCause;
        }
    }
}
