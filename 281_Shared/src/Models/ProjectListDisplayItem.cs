/*
 * Abstract base for a project row in a list, adding project identity and equality on top of
 * ListDisplayItem. Subclasses supply the project fields; every form of equality, including the
 * ListDisplayItem override and the operators, ends in AreProjectsEqual, which compares estimate
 * keys built by ToKey. The hash code combines ProjectCode and ProfileCode instead.
 */
using System;
using Shared.Interfaces;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public abstract class ProjectListDisplayItem : ListDisplayItem, IEquatable<ProjectListDisplayItem>, IExpandableDataItem, IEstimateKeyPlus, IEstimateKeyPlusNoInstance
    {

        #region fields

        /// <summary>
        /// Null means the full notes have not been downloaded yet; IsFullNoteDownloaded reports
        /// exactly that.
        /// </summary>
        protected string _fullNotes;

        #endregion fields

        protected ProjectListDisplayItem(string sortKey) : base(sortKey)
        {
        }

        public bool IsInProgress { get; set; }

        public float Progress { get; set; }

        public string ProjectName => ProjectCode;

        /// <summary>
        /// Falls back to the project code when the insured name is null, empty or whitespace.
        /// </summary>
        public string InsuredNameOrProjectCode => string.IsNullOrWhiteSpace(InsuredName) ? ProjectCode : InsuredName;

        public abstract string InsuredName { get; }

        public string ProjectID => ProjectGUID;

        public abstract int Instance { get; set; }

        public abstract string ProjectCode { get; set; }

        public abstract string ProfileCode { get; set; }

        public abstract string ProjectGUID { get; set; }

        public abstract string ClaimNumber { get; set; }

        public abstract Core.Sys.XWDateTime CreationDate { get; set; }

        public abstract Core.Sys.XWDateTime AppointmentDate { get; set; }

        public abstract string JobType { get; }

        public abstract string Notes { get; set; }

        public virtual string RejectionExplanation { get; set; }

        public bool IsFullNoteDownloaded => _fullNotes != null;

        #region methods

        /// <summary>
        /// Keys match when CompareEstKeys returns zero.
        /// </summary>
        public bool AreProjectsEqual(EstimatePrimaryKey estKey)
        {
            return this.ToKey().CompareEstKeys(estKey) == 0;
        }

        private string GetUniqueName(string projectCode, string profileCode)
        {
            return $"{profileCode}{projectCode}";
        }

        #endregion methods

        public virtual bool IsExpanded { get; set; }

        #region IEquatable implementation

        public bool Equals(ProjectListDisplayItem other)
        {
            if (other == null)
                return false;

            return AreProjectsEqual(other.ToKey());
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj is ProjectListDisplayItem == false)
            {
                return false;
            }
            var other = obj as ProjectListDisplayItem;
            return Equals(other);
        }

        /// <summary>
        /// Built from the code fields rather than from the compared key, so two items that are
        /// equal share a hash only when their codes also match.
        /// </summary>
        public override int GetHashCode()
        {
            return (ProjectCode + ProfileCode).GetHashCode();
        }

        #endregion

        #region ListDisplayItem implementation

        public override bool Equals(ListDisplayItem other)
        {
            if (other == null || other is ProjectListDisplayItem == false)
            {
                return false;
            }
            return Equals((ProjectListDisplayItem)other);
        }

        #endregion

        #region operators

        public static bool operator ==(ProjectListDisplayItem lhs, ProjectListDisplayItem rhs)
        {
            // Two nulls are equal; a null left side with a non-null right is not; otherwise Equals
            // decides, and it returns false for a null right side.
            if (ReferenceEquals(lhs, rhs) && ReferenceEquals(lhs, null))
            {
                return true;
            }

            if (ReferenceEquals(lhs, null) && !ReferenceEquals(rhs, null))
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(ProjectListDisplayItem lhs, ProjectListDisplayItem rhs)
        {
            // Mirrors == with every result inverted.
            if (ReferenceEquals(lhs, rhs) && ReferenceEquals(lhs, null))
            {
                return false;
            }

            if (ReferenceEquals(lhs, null) && !ReferenceEquals(rhs, null))
            {
                return true;
            }

            return !lhs.Equals(rhs);
        }

        #endregion
    }
}
