/*
 * Keeps a LossDefaultsDoc's type-of-loss code in step with the selected type of loss, reading it
 * at construction and writing each change back.
 */
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Data;

namespace Ixrerio.MP.CovLoss.Model
{
    public class DefaultTypeOfLossModel : TypeOfLossBaseModel
    {

        public DefaultTypeOfLossModel([Core.Sys.NotNull]IXm8State state, [Core.Sys.NotNull]LossDefaultsDoc lossDefaultsDoc) : base(state)
        {
            // Must be assigned before SelectedTypeOfLoss is set, because that setter calls
            // SelectedTypeOfLossWasChanged, which writes the same code straight back to this
            // document.
            _lossDefaultsDoc = lossDefaultsDoc;
            string lossType = _lossDefaultsDoc.TypeOfLoss;
            SelectedTypeOfLoss = new TypeOfLossInfo() { Code = lossType };
            
        }


        protected override void SelectedTypeOfLossWasChanged(TypeOfLossInfo typeOfLossInfo)
        {
            _lossDefaultsDoc.TypeOfLoss = typeOfLossInfo == null ? string.Empty : typeOfLossInfo.Code;
        }

        private readonly LossDefaultsDoc _lossDefaultsDoc;

    }
}
