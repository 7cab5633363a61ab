/*
 * Describes how a project list is sorted and grouped, and supplies the date used for grouping.
 * Grouping applies only when sorting by creation date or by last-modified date.
 */
using System;

namespace Shared.Models
{
	public class SortCriteria
	{
		public const string ProjectName = "ProjectName";
		public const string InsuredName = "InsuredName";
		public const string ClaimNumber = "ClaimNumber";
		public const string CreationDate = "CreationDate";
		public const string ProjectLastModified = "ProjectLastModified";
		public const string ProjectCode = "ProjectCode";

		public virtual string PropertyNameToSortOn { get; set; }
		public string SecondaryPropertyNameToSortOn { get; set; }
		public bool GroupingIsOn { get; set; }
		public bool CanGroup => PropertyNameToSortOn == ProjectLastModified ||
			PropertyNameToSortOn == CreationDate;

		/// <summary>
		/// Grouping stays inactive while the list is sorted on a non-date property, even when it is
		/// turned on.
		/// </summary>
		public bool GroupingIsActive => GroupingIsOn && CanGroup;
		public SortDirection Direction { get; set; }
		public SortView View { get; set; }

		/// <summary>
		/// Items that are not estimates have no last-modified date and get DateTime.MinValue. So do
		/// all items when the sort property is not a date.
		/// </summary>
		public DateTime SortingDate(ProjectListDisplayItem project)
		{
			switch (PropertyNameToSortOn)
			{
				case CreationDate:
					return project.CreationDate.DateTime;
				case ProjectLastModified:
					if (!(project is EstimateProjectListDisplayItem estimateProject))
					{
						return DateTime.MinValue;
					}
					return estimateProject.ProjectLastModified.DateTime;
				default:
					return DateTime.MinValue;
			}
		}

		public SortCriteria Clone()
		{
			// MemberwiseClone copies every field, subclass fields included. CopyFrom copies only
			// the five listed properties and does nothing when the source is null.
			return (SortCriteria)MemberwiseClone();
		}

		public void CopyFrom(SortCriteria other)
		{
			if (other != null)
			{
				PropertyNameToSortOn = other.PropertyNameToSortOn;
				SecondaryPropertyNameToSortOn = other.SecondaryPropertyNameToSortOn;
				GroupingIsOn = other.GroupingIsOn;
				Direction = other.Direction;
				View = other.View;
			}
		}
	}
}
