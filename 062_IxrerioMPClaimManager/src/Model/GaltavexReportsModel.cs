using Core.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Core.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary> The model class for GaltavexReports. </summary>
    /// <remarks> Contains all of the data of the GaltavexReports estimate. </remarks>
    public class GaltavexReportsModel : ClaimManagerModel
    {
        #region Constructors

        /// <summary> Create a new GaltavexReportsModel from a <see cref="EstData"/> object.</summary>
        /// <remarks> </remarks>
        /// <param name="estData">GaltavexReportsModel estimate</param>
        public GaltavexReportsModel( [NotNull] EstData estData )
            : base( estData )
        {
            // Snapshot of the stored report flags taken once here; later change checks compare
            // against it.
            OriginalFlags = (GaltavexReportFlag)Xm8State.XCUserData.GaltavexReportFlags;
            // Writes back the same value, leaving the stored int unchanged.
            Flags = OriginalFlags;
        }
        #endregion

        #region Properties

        /// <summary> Gets/sets the galtavex report flags from the XCUserData. </summary>
        /// <remarks> </remarks>
        public GaltavexReportFlag Flags
        {
            // Read straight from XCUserData on every access, so there is no cached value to go
            // stale.
            get { return (GaltavexReportFlag)Xm8State.XCUserData.GaltavexReportFlags; }
            // Persists as an int in XCUserData; bits beyond the enum's named values survive
            // unchanged.
            set { Xm8State.XCUserData.GaltavexReportFlags = (int)value; }
        }

        /// <summary> Gets the estimate's Xm8State object. </summary>
        /// <remarks> </remarks>
        [NotNull]
        public IXm8State Xm8State
        {
            // Both Flags accessors depend on this state object existing.
            get { return EstData.Xm8State; }
        }

        /// <summary> Gets the name of the window. </summary>
        /// <remarks> </remarks>
        public override string Template
        {
            // Empty template name: this model has no report template of its own.
            get { return string.Empty; }
        }

        /// <summary> Gets the original Galtavex report flags of the estimate. </summary>
        /// <remarks> </remarks>
        public GaltavexReportFlag OriginalFlags { get; private set; }

        /// <summary> Returns true if the flags have been modified as compared to the original flags. </summary>
        /// <remarks> </remarks>
        public bool HaveFlagsChanged
        {
            // True when any bit differs from the constructor snapshot, even if it was later set
            // back and then changed again.
            get { return Flags != OriginalFlags;  }
        }

        #endregion

        #region Methods

        /// <summary> Gets the <paramref name="flag"/> state from the Galtavex Reports flags. </summary>
        /// <remarks> </remarks>
        /// <param name="flag">Galtavex Reports flag</param>
        public bool GetFlag( GaltavexReportFlag flag )
        {
            // Requires all bits of the argument to be set; a zero mask always reports true.
            return (Flags & flag) == flag;
        }

        /// <summary> Compares the original state of the <paramref name="flag" /> to determine if it changed. </summary>
        /// <remarks> </remarks>
        /// <param name="flag">Galtavex Reports flag</param>
        public bool HasFlagChanged( GaltavexReportFlag flag )
        {
            // Only bits inside the mask are compared, so changes to other flags do not affect the
            // result.
            return ((Flags & flag) != (OriginalFlags & flag));
        }

        /// <summary> Sets <paramref name="flag"/> to the given state (true = visible; false = hidden). </summary>
        /// <remarks> </remarks>
        /// <param name="flag">Galtavex Reports flag</param>
        /// <param name="state"></param>
        public void SetFlag( GaltavexReportFlag flag, bool state )
        {
            // Only the bits in flag change; the rest of the stored value is preserved.
            if( state )
            {
                Flags = (Flags | flag);
            }
            else
            {
                // Clears only the masked bits, e.g. 0b1100 & ~0b0100 gives 0b1000.
                Flags = (Flags & ~flag);
            }
        }
        #endregion
    }
}
