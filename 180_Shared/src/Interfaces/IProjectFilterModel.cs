/*
 * Declares a project-list filter that extends IFilterModel. It holds a ProjFilterDoc, a
 * local-versus-cloud flag, a profile selection and per-status show switches. It also holds a date
 * range and optional minimum and maximum totals, along with save, async update, reset and
 * per-profile membership calls. OnUpdateComplete is a settable callback slot.
 */
using System;
using System.Threading.Tasks;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Shared.Interfaces
{
    public interface IProjectFilterModel : IFilterModel
    {
        bool IsLocal { get; set; }
        ProjFilterDoc FilterDoc { get; set; }
        Action OnUpdateComplete { get; set; }

        bool AllProfiles { get; set; }
        string[] Profiles { get; set; }
        bool ShowAssignments { get; set; }
        bool ShowEstimates { get; set; }
        bool ShowNew { get; set; }
        bool ShowCompleted { get; set; }
        bool ShowInProgress { get; set; }
        bool ShowPending { get; set; }
        bool ShowClosed { get; set; }
        bool ShowUploaded { get; set; }
        bool ShowReview { get; set; }
        bool ShowReassigned { get; set; }
        XWDateTime FromDate { get; set; }
        XWDateTime ToDate { get; set; }
        /// <summary>
        /// Both bounds are nullable, so either side can be left without a value independently of
        /// the other.
        /// </summary>
        long? MinTotal { get; set; }
        long? MaxTotal { get; set; }

        bool SaveFilter();
        /// <summary>
        /// Gives two results: a bool return and the document through the out parameter, which C#
        /// requires every implementation to assign.
        /// </summary>
        bool SaveFilterDoc(out ProjFilterDoc doc);
        Task UpdateProjectFilterDoc();
        void SetProfileFilteredState(string profileCode, bool inFilter);
        bool AddProfileToFilterIfNecessary(string profileCode);
        void ResetFilter();
    }
}
