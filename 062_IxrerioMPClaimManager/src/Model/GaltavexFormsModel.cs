using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary> The model class for GaltavexForms. </summary>
    /// <remarks> Contains all of the data of the GaltavexForms estimate. </remarks>
    public class GaltavexFormsModel : ClaimManagerModel
    {
        #region Constructors

        /// <summary> Create a new GaltavexFormsModel from a <see cref="EstData"/> object.</summary>
        /// <remarks> </remarks>
        /// <param name="estData">GaltavexFormsModel estimate</param>
        public GaltavexFormsModel( [NotNull] EstData estData )
            : base( estData )
        {
            // Snapshot of the stored flags taken once at construction; HaveFlagsChanged and
            // HasFlagChanged compare against it.
            OriginalFlags = ((GaltavexFormFlag)Xm8State.XCUserData.GaltavexFormFlags);
            // Writes the same value back, so the stored int is unchanged but now passes through
            // the enum round trip.
            Flags = OriginalFlags;
       }
        #endregion

        #region Properties

        /// <summary> Gets/sets the galtavex form flags from the XCUserData. </summary>
        /// <remarks> </remarks>
        public GaltavexFormFlag Flags
        {
            // Flags are not cached: every read goes to XCUserData, so changes made elsewhere to
            // the stored int show up here.
            get { return (GaltavexFormFlag)Xm8State.XCUserData.GaltavexFormFlags; }
            // Stored as an int; any bits outside the defined enum values are kept as they are.
            set { Xm8State.XCUserData.GaltavexFormFlags = (int)value; }
        }

        /// <summary> Gets the estimate's Xm8State object. </summary>
        /// <remarks> </remarks>
        [NotNull]
        public IXm8State Xm8State
        {
            // Shortcut used by Flags; every flag read and write depends on this state object being
            // present.
            get { return EstData.Xm8State; }
        }

        /// <summary> Gets the name of the window. </summary>
        /// <remarks> </remarks>
        public override string Template
        {
            // Empty template name: this model is not tied to a named report template.
            get { return string.Empty; }
        }

        /// <summary> Gets the original galtavex form flags of the estimate. </summary>
        /// <remarks> </remarks>
        public GaltavexFormFlag OriginalFlags { get; private set; }

        /// <summary> Returns true if the flags have been modified as compared to the original flags. </summary>
        /// <remarks> </remarks>
        public bool HaveFlagsChanged
        {
            // Compares every bit at once; it is true when any flag differs, e.g. original 0b0101
            // and current 0b0111.
            get { return Flags != OriginalFlags; }
        }

        #endregion

        #region Methods

        /// <summary> Gets the <paramref name="flag"/> state from the Galtavex Forms flags. </summary>
        /// <remarks> </remarks>
        /// <param name="flag">Galtavex Forms flag</param>
        public bool GetFlag( GaltavexFormFlag flag )
        {
            // True only when every bit of the argument is set, so a combined mask needs all its
            // bits; a zero mask always returns true.
            return (Flags & flag) == flag;
        }

        /// <summary> Compares the original state of the <paramref name="flag" /> to determine if it changed. </summary>
        /// <remarks> </remarks>
        /// <param name="flag">Galtavex Forms flag</param>
        public bool HasFlagChanged( GaltavexFormFlag flag )
        {
            // Compares just the masked bits, e.g. mask 0b0010 with current 0b0111 and original
            // 0b0101 gives 0b0010 vs 0b0000, so changed.
            return ((Flags & flag) != (OriginalFlags & flag));
        }

        /// <summary> Sets <paramref name="flag"/> to the given state (true = visible; false = hidden). </summary>
        /// <remarks> </remarks>
        /// <param name="flag">Galtavex Forms flag</param>
        /// <param name="state"></param>
        public void SetFlag( GaltavexFormFlag flag, bool state )
        {
            // Setting or clearing touches only the bits in flag; all other bits keep their current
            // value.
            if( state )
            {
                Flags = (Flags | flag);
            }
            else
            {
                // Clears the masked bits, e.g. 0b0111 & ~0b0010 gives 0b0101.
                Flags = (Flags & ~flag);
            }
        }
        #endregion

    }
}
