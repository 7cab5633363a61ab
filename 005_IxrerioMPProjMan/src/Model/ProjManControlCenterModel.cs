using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Holds only the application state for the project-management control centre.
    /// </summary>
    public class ProjManControlCenterModel : IModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjManControlCenterModel"/> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public ProjManControlCenterModel([NotNull] IXm8State state)
        {
            Xm8State = state;
        }

        /// <summary>
        /// Gets or sets the Ixrerio state.
        /// </summary>
        /// <value>The Ixrerio state.</value>
        [NotNull]
        public IXm8State Xm8State { get; set; }
    }
}
