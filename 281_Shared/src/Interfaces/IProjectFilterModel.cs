/*
 * Extends the shared filter model with the project-list filter. It covers profile selection,
 * assignment and estimate kinds, nine project status flags, a date range and optional minimum and
 * maximum totals. Edits are persisted through SaveFilter or SaveFilterDoc, and
 * UpdateProjectFilterDoc runs asynchronously.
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

        /*
         *  Note:
         *  This is a reference to the doc in Core Tables, Do not alter the doc properties. Changes are saved by using the
         *  SaveFilter method.
         */
        ProjFilterDoc FilterDoc { get; set; }

        /// <summary>
        /// A settable callback, so the owner can supply its own handler for when an update
        /// completes.
        /// </summary>
        Action OnUpdateComplete { get; set; }

        bool AllProfiles { get; set; }
        string[] Profiles { get; set; }

        bool ShowAssignments { get; set; }
        bool ShowEstimates { get; set; }

        bool ShowNew { get; set; }
        bool ShowCompleted { get; set; }
        bool ShowInProgress { get; set; }
        bool ShowCheckedOut { get; set; }
        bool ShowPending { get; set; }
        bool ShowClosed { get; set; }
        bool ShowUploaded { get; set; }
        bool ShowReview { get; set; }
        bool ShowReassigned { get; set; }

        XWDateTime FromDate { get; set; }
        XWDateTime ToDate { get; set; }

        /// <summary>
        /// The totals are nullable, so either bound can be left unset.
        /// </summary>
        long? MinTotal { get; set; }
        long? MaxTotal { get; set; }

        bool SaveFilter();
        /// <summary>
        /// Reports success as a bool and returns a ProjFilterDoc through the out parameter.
        /// </summary>
        bool SaveFilterDoc(out ProjFilterDoc doc);
        Task UpdateProjectFilterDoc();
        void SetProfileFilteredState(string profileCode, bool inFilter);
        bool AddProfileToFilterIfNecessary(string profileCode);
        void ResetFilter();
    }
}
