/*
 * Holds the outcome of an update-drive dialog: the chosen update path and whether the dialog was
 * accepted, both set only inside the assembly.
 */
namespace Ixrerio.MP.Proj.Model.UI
{
    using Core.Sys;

    public class UpdateDriveModel : IModel
    {
        #region Properties

        [CanBeNull]
        private string _updatePath;
        [CanBeNull]
        public string UpdatePath
        {
            get { return _updatePath; }
            internal set { _updatePath = value; }
        }

        #endregion

        #region IModel Members

        public bool DialogAccepted { get; internal set; }

        #endregion
    }
}
