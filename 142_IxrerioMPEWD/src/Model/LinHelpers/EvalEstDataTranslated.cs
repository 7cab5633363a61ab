/*
 * Swaps in a translating evaluation handler whenever the estimate's translator has translation
 * switched on, and otherwise hands back the base handler unchanged.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Core.Sys;


namespace Ixrerio.MP.EWD.Model.LinHelpers
{
    // Controlling class for transferring between estimate and model for translation
    public class EvalEstDataTranslated : EvalEstData
    {
        private Translator _translator;
        private EvalEstDataHandler _handler;

        public EvalEstDataTranslated([NotNull] EstData estData, int grpID, int itemID)
            : base(estData, grpID, itemID, true)
        {
            _translator = estData.Translator;
        }

        /// <summary>
        /// Hides the base Handler with new, so only code that calls through this type can get the
        /// translating handler; that handler is created on first use and reused afterwards.
        /// </summary>
        new public EvalHandler Handler
        {
            get
            {
                if (_translator.TranslationActive == false)
                {
                    return base.Handler;
                }
                else
                {
                    if (_handler == null)
                    {
                        _handler = new EvalEstDataHandler(this, true);
                    }
                    return _handler;
                }
            }
        }
    }
}
