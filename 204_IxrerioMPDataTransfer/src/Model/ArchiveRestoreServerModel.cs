/*
 * Holds the project text, project mask and dashes option for archive or restore work against a
 * server, along with the state object given at construction.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class ArchiveRestoreServerModel : IModel
    {
        #region Fields
        private string _projectMask;
        #endregion

        #region Properties
        [NotNull]
        public string ProjectText { get; [NotNull]set; }

        [NotNull]
        public string ProjectMask { get { return _projectMask; } [NotNull]set { _projectMask = value; } }
        public bool DashesChecked { get; set; }
        [NotNull]
        internal IXm8State Xm8State { get; set; }

        #endregion

        public ArchiveRestoreServerModel([NotNull]  IXm8State xm8State)
        {
            Xm8State = xm8State;
        }
    }
}
