/*
 * Holds the shared state and estimate data for emailing vendor items. Both arrive through the
 * constructor, must be non-null, and can be replaced only inside the class.
 */
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class EmailVendorItemsModel : IModel
    {
        public EmailVendorItemsModel(
            [NotNull] IXm8State xm8State, 
            [NotNull] EstData estData)
        {
            EstimateData = estData;
            State = xm8State;
        }

        [NotNull]
        internal EstData EstimateData { get; private set; }

        [NotNull]
        internal IXm8State State { get; private set; }
    }
}
