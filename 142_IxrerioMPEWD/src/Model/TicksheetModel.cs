using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class TicksheetModel : IModel
    {
        /// <summary>
        /// edpl is used without a null check, so a null argument throws NullReferenceException
        /// here.
        /// </summary>
        public TicksheetModel([NotNull] EDPL edpl, int groupID)
        {
            ED = edpl.ED;
            EdPL = edpl;
            GroupID = groupID;
        }

        /// <summary>
        /// Primary EstData object.
        /// </summary>
        [NotNull]
        internal EstData ED
        {
            get;
            private set;
        }

        /// <summary>
        /// Xm8State.
        /// </summary>
        [NotNull]
        internal IXm8State Xm8State
        {
            // Read through ED on every access, so it follows the state held by the EstData.
            get { return ED.Xm8State; }
        }

        /// <summary>
        /// EDPL object.
        /// </summary>
        [NotNull]
        internal EDPL EdPL { get; private set; }

        /// <summary>
        /// Group ID (typically a justification code)
        /// </summary>
        internal int GroupID { get; private set; }
        
        /// <summary>
        /// Assume dialog not accepted unless OnOK() sets it to true
        /// </summary>
        public bool DialogAccepted
        {
            // Stays false by default; only internal code can set it.
            get;
            internal set;
        }
    }
}
