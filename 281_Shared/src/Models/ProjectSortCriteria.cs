/*
 * Holds the sort settings for a project list on top of SortCriteria: the key to sort on, a view
 * and a grouping switch. Grouping takes effect only when the sort key is one of the three date
 * keys, and SortingDate then gives the date each project is placed by. CopyFrom carries the
 * grouping switch and view along with the base settings.
 */
using System;
using Core.Sys;
using Shared.Res;

namespace Shared.Models
{
    public class ProjectSortCriteria : SortCriteria
    {
        #region Public Constants

        /// <summary>
        /// Sort key strings compared against PropertyNameToSortOn; CanGroup and SortingDate both
        /// switch on these values.
        /// </summary>
        public const string ProjectName = "InsuredNameOrProjectCode";
        public const string InsuredName = "InsuredName";
        public const string ClaimNumber = "ClaimNumber";
        public const string CreationDate = "CreationDate";
        public const string ProjectLastModified = "ProjectLastModified";
        public const string ProjectCode = "ProjectCode";
        public const string AppointmentDate = "AppointmentDate";

        #endregion

        #region Public Properties

        public ProjectSortView View { get; set; }
        public bool GroupingIsOn { get; set; }
        public bool CanGroup
        {
            get
            {
                return (PropertyNameToSortOn == ProjectLastModified || 
                        PropertyNameToSortOn == CreationDate ||
                        PropertyNameToSortOn == AppointmentDate);
            }
        }
        /// <summary>
        /// True only when grouping is switched on and the sort key is a date; for example, sorting
        /// on ClaimNumber with GroupingIsOn true still gives false.
        /// </summary>
        public bool GroupingIsActive { get { return GroupingIsOn && CanGroup; } }

        #endregion

        #region Public Methods

        public DateTime? SortingDate(ProjectListDisplayItem project)
        {
            switch (PropertyNameToSortOn)
            {
                case CreationDate:
                    if (project.CreationDate == null) return default(DateTime?);
                    return project.CreationDate.DateTime;

                // Only estimate list items carry a last-modified date; other items, or a missing
                // date, fall back to DateTime.MinValue rather than null, unlike the creation and
                // appointment cases.
                case ProjectLastModified:
                    var displayItem = project as EstimateProjectListDisplayItem;
                    var dt = project is EstimateProjectListDisplayItem ? displayItem.ProjectLastModified?.DateTime : default(DateTime?);
                    var dateTime = dt ?? DateTime.MinValue;
                    return dateTime;

                case AppointmentDate:
                    if (project.AppointmentDate == null) return default(DateTime?);
                    return project.AppointmentDate.DateTime;

                default:
                    return DateTime.MinValue;
            }
        }

        public override void CopyFrom(SortCriteria other)
        {
            base.CopyFrom(other);

            // The grouping fields are copied only when the source is also a ProjectSortCriteria;
            // any other SortCriteria leaves them unchanged.
            var otherOject = other as ProjectSortCriteria;
            if (otherOject != null)
            {
                GroupingIsOn = otherOject.GroupingIsOn;
                View = otherOject.View;
            }
        }

        #endregion
    }
}
