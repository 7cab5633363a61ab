namespace Ixrerio.UI.Low
{
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Interface for <see cref="System.Windows.Forms" /> controls that use the <see cref="IXm8State" /> interface.
    /// </summary>
    public interface IXm8StateControl
    {
        /// <summary>
        /// Gets the Ixrerio state for this control.
        /// </summary>
        /// <value>A IXm8state object that is used by this control.</value>
        IXm8State Xm8State { get; }

        /// <summary>
        /// This method initializes the control.
        /// </summary>
        /// <param name="xm8State">Xm8state to add to control hierarchy.</param>
        /// <remarks>If the control needs to be in the tab order, <see cref="IController.AddTabGroup" />.</remarks>
        void Initialize(IXm8State xm8State);
    }
}
