// Written for the build from its caller (157 Ixrerio.UI.Low's Xm8Form, which hands its state to the child controls
// that implement it); the core-state counterpart of Ixrerio.UI.Low's IXm8StateControl.
using Core.Interface.ITables;

namespace Core.UI
{
    /// <summary>
    /// A Windows Forms control that works on the <see cref="ICoreState" /> its form hands it.
    /// </summary>
    public interface ICoreStateControl
    {
        /// <summary>The core state this control uses; null until Initialize.</summary>
        ICoreState CoreState { get; }

        /// <summary>Hands the control its core state.</summary>
        void Initialize(ICoreState coreState);
    }
}
