/*
 * Holds the fields of one project for display, plus the fixed set of colour labels it can be
 * tagged with. The full constructor fills every field and picks SelectedLabel by matching the
 * given label text against that set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.Project
{
	/// <summary>
	/// ColorLabel is the text shown for an entry and ColorName the colour behind it; they match for
	/// every entry except Yellow, whose ColorName is Goldenrod.
	/// </summary>
	public class LabelEntry
	{
		public string ColorLabel { get; set; }

		public string ColorName { get; set; }
	}

	/// <summary>
	/// Model (ViewModel) project information. To be used to bind to the project information along with
	/// its respecitve UIs.
	/// </summary>
	public class ProjectInformationModel : IModel
	{
		public ProjectInformationModel()
		{
			LabelList = new ObservableCollection<LabelEntry>()
				{
					new LabelEntry() { ColorLabel = "None", ColorName = "None" },
					new LabelEntry() { ColorLabel = "Green", ColorName = "Green"},
					new LabelEntry() { ColorLabel = "Blue", ColorName = "Blue"},
					new LabelEntry() { ColorLabel = "Yellow", ColorName = "Goldenrod"},
					new LabelEntry() { ColorLabel = "Purple", ColorName = "Purple"},
					new LabelEntry() { ColorLabel = "Brown", ColorName = "Brown"},
					new LabelEntry() { ColorLabel = "Red", ColorName = "Red"}
				};
		}

		public ProjectInformationModel(string projectID, string profileCode, string company, string projectName, string insuredName,
			DateTime dateCreated, DateTime dateLastModified, string userAssignmentID, string assignmentStatus, string policyType,
			string label, string propertyAddress, double latitude, double longitude, string note, bool isTest)
			: this()
		{
			ProjectID = projectID;
			ProfileCode = profileCode;
			Company = company;
			ProjectName = projectName;
			InsuredName = insuredName;
			DateCreated = dateCreated;
			DateLastModified = dateLastModified;
			SelectedAssignmentID = userAssignmentID;
			AssignmentStatus = assignmentStatus;
			PolicyType = policyType;
			// The match uses ColorName, trimmed and lowercased on both sides: " goldenrod "
			// selects the Yellow entry, while "Yellow" matches nothing. With no match First throws
			// InvalidOperationException, and a null label throws NullReferenceException.
			SelectedLabel = LabelList.First(lEntry => lEntry.ColorName.Trim().ToLower() == label.Trim().ToLower());
			PropertyAddress = propertyAddress;
			LatitudeValue = latitude;
			LongitudeValue = longitude;
			NoteText = note;
			IsTest = isTest;
		}
		public string ProjectID { get; set; }

		public string ProfileCode { get; set; }

		public string Company { get; set; }

		public string ProjectName { get; set; }

		public string InsuredName { get; set; }

		public string PropertyAddress { get; set; }

		public DateTime DateCreated { get; set; }

		public DateTime DateLastModified { get; set; }

		public double LatitudeValue { get; set; }

		public double LongitudeValue { get; set; }

		public string SelectedAssignmentID { get; set; }

		public string AssignmentStatus { get; set; }

		public string NoteText { get; set; }

		public string PolicyType { get; set; }

		public LabelEntry SelectedLabel { get; set; }

		public ObservableCollection<LabelEntry> LabelList { get; set; }

		public bool IsTest { get; set; }
	}
}
