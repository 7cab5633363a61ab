#region Includes
using System;

#endregion
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Event argument class to be used with selection manager
    /// </summary>
    public class SearchItemClickedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public SearchItemClickedEventArgs()
        {

        }

        /// <summary>
        /// Overloaded constructor used by search manager to pass node path
        /// </summary>
        /// <param name="nodePath">Node path of selected item</param>
        public SearchItemClickedEventArgs(string nodePath) : base()
        {
            //Set the node path
            NodePath = nodePath;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the node path.
        /// </summary>
        /// <value>The node path.</value>
        public string NodePath { get; set; }

        #endregion
    }
}
