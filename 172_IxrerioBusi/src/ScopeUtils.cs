/*
 * Data carriers for scope handling. ScopeImportEventArgs hands a list of ScopeImportOptions to
 * event handlers, each option set describing one import. The DragContainer classes carry a project
 * and profile code pair through a drag operation.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;
using Core.Busi.SollaTro;
using Core.Data;
using Core.Data.SollaTro;

namespace Ixrerio.Busi
{
    public class ScopeImportEventArgs : EventArgs
    {
        public List<ScopeImportOptions> ImportOptions { get; set; }

        public ScopeImportEventArgs(List<ScopeImportOptions> options)
        {
            ImportOptions = options;
        }
    }

    [Serializable]
    public class ScopeImportOptions
    {
        public bool NewProject { get; set; }
        public string ExistingProjectName { get; set; }
        public string ExistingProfileCode { get; set; }
        public string ScopeName { get; set; }
        public string ScopeProfileCode { get; set; }
        public bool ImportAdminInfo { get; set; }
        public bool OverwriteFormData { get; set; }
        public bool OpenProject { get; set; }
        public string User { get; set; }
        public LabelColor.ColorEnum Color { get; set; }
    }

    [Serializable]
    public class DragContainer
    {
        /// <summary>
        /// The constructor is protected, so only derived containers can be created, and the codes
        /// can be set only here.
        /// </summary>
        protected DragContainer(string projectCode, string profileCode)
        {
            ProjectCode = projectCode;
            ProfileCode = profileCode;
        }

        public bool Add { get; set; }
        public string ProjectCode { get; private set; }
        public string ProfileCode { get; private set; }

        public string DragDisplay
        {
            // Drag feedback shows just the project code, not the profile code.
            get { return ProjectCode; }
        }
    }

    [Serializable]
    public class ScopeDragContainer : DragContainer
    {
        public ScopeDragContainer(string projectCode, string profileCode, string user)
            : base(projectCode, profileCode)
        {
            User = user;
        }

        public string User{ get; private set; }
    }

    /// <summary>
    /// The [Serializable] attribute on DragContainer is not inherited, and unlike
    /// ScopeDragContainer this class does not declare it itself.
    /// </summary>
    public class ProjectsDragContainer : DragContainer
    {
        public ProjectsDragContainer(string projectCode, string profileCode)
            : base(projectCode, profileCode)
        {
        }
    }
}
