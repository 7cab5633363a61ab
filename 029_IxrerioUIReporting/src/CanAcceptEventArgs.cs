using System;
using Core.Rpt.Data;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Event args for the CanAccept events.
    /// </summary>
    public class CanAcceptEventArgs : EventArgs
    {
        #region properties

        /// <summary>
        /// Get/set whether or not the document is acceptable to be
        /// dropped into the destination.
        /// </summary>
        public CanAcceptEnum CanAccept { get; set; }

        /// <summary>
        /// get/set the section being dragged into.
        /// </summary>
        public Section Destination { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dest">
        /// The destination section being dragged into.
        /// </param>
        public CanAcceptEventArgs(Section dest)
        {
            // CanAccept is not set here, so it keeps the enum's default zero value until an event
            // handler assigns one.
            Destination = dest;
        }

        #endregion
    }
}
