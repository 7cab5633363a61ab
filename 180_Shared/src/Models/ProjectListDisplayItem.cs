/*
 * Base for project rows in a list, with identity defined by the pair of project code and profile
 * code compared ordinally. Subclasses supply the project fields, while this class derives the
 * display name and makes Equals, GetHashCode and the == and != operators agree on that pair.
 */
using System;
using Core.Sys;
using Shared.Interfaces;

namespace Shared.Models
{
    public abstract class ProjectListDisplayItem : ListDisplayItem, IEquatable<ProjectListDisplayItem>, IExpandableDataItem
    {
        /// <summary>
        /// Subclasses fill this with the full notes; until then it is null and IsFullNoteDownloaded
        /// reports false.
        /// </summary>
        protected string _fullNotes;

        public bool IsInProgress { get; set; }
        public float Progress { get; set; }

        public string ProjectName
        {
            get
            {
                // Falls back to the project code when the insured name is null, empty or
                // whitespace.
                return string.IsNullOrWhiteSpace(InsuredName) ? ProjectCode : InsuredName;
            }
        }

        public abstract string InsuredName { get; }

        public abstract string ProjectCode { get; set; }

        public abstract string ProfileCode { get; set; }

        public abstract string ProjectGUID { get; set; }

        public abstract string ClaimNumber { get; set; }

        public abstract XWDateTime CreationDate { get; set; }

        public abstract string JobType { get; }

        public virtual string RejectionExplanation { get; set; }

        public abstract string Notes { get; set; }

        public bool IsFullNoteDownloaded
        {
            get { return _fullNotes != null; }
        }

        protected ProjectListDisplayItem(string sortKey) : base(sortKey) {} //call base constructor

        public bool AreProjectsEqual(string projectCode, string profileCode)
        {
            // The ordinal comparison is case-sensitive, so "ab1" and "AB1" count as different
            // projects.
            return string.Equals(ProjectCode, projectCode, StringComparison.Ordinal) &&
                   string.Equals(ProfileCode, profileCode, StringComparison.Ordinal);
        }

        private string GetUniqueName(string projectCode, string profileCode)
        {
            return profileCode + projectCode;
        }

        public virtual bool IsExpanded { get; set; }

        #region Equality

        public bool Equals(ProjectListDisplayItem other)
        {
            if (other == null)
            {
                return false;
            }

            return AreProjectsEqual(other.ProjectCode, other.ProfileCode);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ProjectListDisplayItem))
            {
                return false;
            }

            return Equals((ProjectListDisplayItem)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the concatenation, so equal pairs always hash alike. Distinct pairs such as
            // "A"+"BC" and "AB"+"C" can share a hash, but Equals still tells them apart.
            return (ProjectCode + ProfileCode).GetHashCode();
        }

        /// <summary>
        /// Gives comparisons made through the base ListDisplayItem type the same code-and-profile
        /// identity.
        /// </summary>
        public override bool Equals(ListDisplayItem other)
        {
            if (other == null || !(other is ProjectListDisplayItem))
            {
                return false;
            }

            return Equals((ProjectListDisplayItem)other);
        }

        // If equals() returns true for a pair of objects 
        // then operator== should return true (or null, null).
        public static bool operator ==(ProjectListDisplayItem lhs, ProjectListDisplayItem rhs)
        {
            if ((object)lhs == null && (object)rhs == null)
                return true;

            if ((object)lhs == null && (object)rhs != null)
                return false;

            // Reached only with a non-null lhs; a null rhs then gives false through Equals.
            return lhs.Equals(rhs);
        }

        public static bool operator !=(ProjectListDisplayItem lhs, ProjectListDisplayItem rhs)
        {
            if ((object)lhs == null && (object)rhs == null)
                return false;

            if ((object)lhs == null && (object)rhs != null)
                return true;

            return !lhs.Equals(rhs);
        }

        #endregion
    }
}
