/*
 * Holds the estimate data and price list pair for the estimate writer, together with the optional
 * network communication object and the express-view flag passed to the constructor. EstData,
 * PriceList and State are all read through EstDataPriceList. Replacing that pair in DetachFromData
 * therefore changes what each of them returns afterwards. The two notification properties return
 * resource strings, and IsComplete checks the project status.
 */
#region

using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

#endregion

namespace Ixrerio.MP.EW.Model {
    /// <summary>
    /// Represents the state of ViewEstimate as abstract model
    /// that has no connection to the ViewModel or the underlying View!
    /// </summary>
    public class EstimateWriterModel : IModel {
        /// <summary>
        /// Set only in the constructor and in DetachFromData; every derived data property reads
        /// through it.
        /// </summary>
        internal EDPL EstDataPriceList { [NotNull] get; [NotNull] private set; }

        public EstData EstData {
            [NotNull]
            get {
                return this.EstDataPriceList.ED;
            }
        }

        internal PriceList PriceList {
            [NotNull]
            get {
                return this.EstDataPriceList.PL;
            }
        }

        /// <summary>
        /// Chains through EstData, so it follows any replacement of EstDataPriceList.
        /// </summary>
        internal IXm8State State {
            [NotNull]
            get {
                return this.EstData.Xm8State;
            }
        }

        internal IXnetCommunication XactNetCommunication {
            get;
            private set;
        }

        internal bool UseExpressView {
            get;
            private set;
        }

        /// <summary>
        ///   Constructor
        /// </summary>
        public EstimateWriterModel([NotNull] EDPL estDataPriceList, [CanBeNull] IXnetCommunication xnetCommunication, bool useExpressView) {
            this.EstDataPriceList = estDataPriceList;

            // May be null, as the CanBeNull attribute on the parameter allows.
            this.XactNetCommunication = xnetCommunication;

            this.UseExpressView = useExpressView;
        }

        public View CurrentView {
            get;
            set;
        }

        /// <summary>
        /// Notification
        /// </summary>
        public string LimitExceeded {
            get {
                return Ixrerio.Data.Res.RS.LIMIT_EXCEEDED;
            }
        }

        /// <summary>
        /// Notification
        /// </summary>
        public string Explanation {
            get {
                return Ixrerio.Data.Res.RS.GENERIC_COVERAGE_EXCEEDED;
            }
        }

        /// <summary>
        /// Estimate completeness.
        /// </summary>
        public bool IsComplete() {
            // Only the Completed status returns true; every other status returns false.
            return ((ProjectDoc)this.EstData).Info.Status == ProjectStatus.Completed;
        }

        /// <summary>
        ///   to give the model it's own copy of data
        /// </summary>
        internal void DetachFromData() {
            // A new EstData is constructed from the current Xm8State, and the existing price list
            // object is kept; later reads of EstData and State go to the new EstData.
            this.EstDataPriceList
                = new EDPL(new EstData(this.EstData.Xm8State), this.EstDataPriceList.PL);
        }
    }
}
