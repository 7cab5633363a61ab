/*
 * Exposes the project entry of an archive/restore model to a view. ProjectText reads and writes
 * the model, and ProjectName, ProjectMask and IsProjectEmpty derive their values from that text or
 * from the dashes flag. Setters notify the view through OnChange so bound fields refresh.
 */
using System;
using Ixrerio.MP.DataTransfer.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Global;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class ArchiveRestoreServerPresenter : Presenter<ArchiveRestoreServerModel>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model"></param>
        public ArchiveRestoreServerPresenter([NotNull] ArchiveRestoreServerModel model)
            : base(model)
        {
        }

        /// <summary>
        /// Initialized.
        /// </summary>
        public override void Initialized()
        { }

        #region Model Access Fields and Properties

        [NotNull]
        internal IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        /// <summary>
        /// Project Text.
        /// </summary>
        [NotNull]
        public string ProjectName
        {
            get
            {
                if (IsProjectEmpty())
                {
                    return string.Empty;
                }
                // The name is the text before the first space. For example, "AB12 Main site" has
                // its space at index 4 and gives "AB12", while "AB12" with no space is returned
                // whole.
                int separatorIndex = ProjectText.IndexOf(' ');
                if (separatorIndex == -1)
                {
                    return ProjectText; // only project name is typed
                }
                return ProjectText.Substring(0, separatorIndex);
            }
        }

        [NotNull]
        public string ProjectText
        {
            // A null in the model reads as empty, so ProjectName and IsProjectEmpty can call
            // string methods without null checks.
            get { return _model.ProjectText ?? string.Empty; }
            [NotNull]
            set
            {
                _model.ProjectText = value; OnChange("ProjectText"); 
            }
        }
        [NotNull]
        public string ProjectMask
        {
            get { return ProjectUtils.GetProjCodeMask(false, DashesChecked); }
        }

        public bool DashesChecked
        {
            get { return _model.DashesChecked; }
            set
            {
                // ProjectMask depends on this flag, so it is announced only on a real change,
                // while DashesChecked is announced on every set.
                if (_model.DashesChecked != value)
                {
                    _model.DashesChecked = value;
                    OnChange("ProjectMask");
                }
                OnChange("DashesChecked");
            }
        }

        /// <summary>
        /// Returns True if "Project ID" text box is empty.
        /// </summary>
        /// <returns></returns>
        public bool IsProjectEmpty()
        {
            // Dashes are stripped before trimming, so text made only of dashes and spaces, such as
            // "-- -", counts as empty.
            string s = ProjectText.Replace("-", "");
            s = s.Trim();
            return s.Length == 0;
        }
        #endregion
    }
}
