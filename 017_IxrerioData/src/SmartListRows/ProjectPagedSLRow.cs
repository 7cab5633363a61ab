/*
 * Holds one project's summary values as a data-contract row for a paged smart list, implementing
 * IPagedSmartListRow. Each property passes straight through to its private field, with no change
 * notification and no validation, so setting a value never triggers a callback. Several values
 * come in pairs: a raw value and a separate display string, which the row stores independently.
 * Unset fields keep their type defaults, such as null strings, false flags and zero numbers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.SmartListRows
{
	/// <summary>
	/// This code for ProjectPagedSLRow must not be modified.  It is generated from the xml tag of the same name within
	/// the Ixrerio.Data.SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
	/// auto-generated code.
	/// </summary>
	[DataContract]
	public class ProjectPagedSLRow : IPagedSmartListRow
	{
		#region variables
		/// <summary>
		/// Only the property setters below write these fields. The class declares no constructor,
		/// so a new row starts with every field at its default until a caller fills it.
		/// </summary>
		private string _asgnName;
		private string _branchFileNum;
		private string _claimNum;
		private bool _collaborate;
		private string _company;
		private XWDateTime _creationDate;
		private string _desc;
		private string _estimator;
		private int _flags;
		private double _grandTotal;
		/// <summary>
		/// Kept apart from _grandTotal, and nothing here formats one from the other, so whoever
		/// fills the row must set both to keep them consistent. The same holds for the profile,
		/// project type and status pairs.
		/// </summary>
		private string _grandTotalDisplay;
		private string _homePhone;
		private string _id;
		private bool _isUnOpened;
		private bool _isValuation;
		private string _jobType;
		private int _label;
		private XWDateTime _lastModified;
		/// <summary>
		/// Stored as the enum but serialized only through the integer LCMType property, since this
		/// field carries no DataMember attribute.
		/// </summary>
		private LCMChoice _lcmChoice;
		private int _lineItemTotal;
		private string _name;
		private string _profileCode;
		private string _profileDisplay;
		private bool _progressLock;
		private int _projectType;
		private string _projectTypeDisplay;
		private int _status;
		private string _statusDisplay;
		#endregion

		#region properties

		/// <summary/>
		[DataMember]
		public string AsgnName
		{
			get { return _asgnName; }
			set { _asgnName = value; }
		}

		/// <summary/>
		[DataMember]
		public string BranchFileNum
		{
			get { return _branchFileNum; }
			set { _branchFileNum = value; }
		}

		/// <summary/>
		[DataMember]
		public string ClaimNum
		{
			get { return _claimNum; }
			set { _claimNum = value; }
		}

		/// <summary/>
		[DataMember]
		public bool Collaborate
		{
			get { return _collaborate; }
			set { _collaborate = value; }
		}

		/// <summary/>
		[DataMember]
		public string Company
		{
			get { return _company; }
			set { _company = value; }
		}

		/// <summary/>
		[DataMember]
		public XWDateTime CreationDate
		{
			get { return _creationDate; }
			set { _creationDate = value; }
		}

		/// <summary/>
		[DataMember]
		public string Desc
		{
			get { return _desc; }
			set { _desc = value; }
		}

		/// <summary/>
		[DataMember]
		public string Estimator
		{
			get { return _estimator; }
			set { _estimator = value; }
		}

		/// <summary/>
		[DataMember]
		public int Flags
		{
			get { return _flags; }
			set { _flags = value; }
		}

		/// <summary/>
		[DataMember]
		public double GrandTotal
		{
			get { return _grandTotal; }
			set { _grandTotal = value; }
		}

		/// <summary/>
		[DataMember]
		public string GrandTotalDisplay
		{
			get { return _grandTotalDisplay; }
			set { _grandTotalDisplay = value; }
		}

		/// <summary/>
		[DataMember]
		public string HomePhone
		{
			get { return _homePhone; }
			set { _homePhone = value; }
		}

		/// <summary/>
		[DataMember]
		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary/>
		[DataMember]
		public bool IsUnOpened
		{
			get { return _isUnOpened; }
			set { _isUnOpened = value; }
		}

		/// <summary/>
		[DataMember]
		public bool IsValuation
		{
			get { return _isValuation; }
			set { _isValuation = value; }
		}

		/// <summary/>
		[DataMember]
		public string JobType
		{
			get { return _jobType; }
			set { _jobType = value; }
		}

		/// <summary/>
		[DataMember]
		public int Label
		{
			get { return _label; }
			set { _label = value; }
		}

		/// <summary/>
		[DataMember]
		public XWDateTime LastModified
		{
			get { return _lastModified; }
			set { _lastModified = value; }
		}

		/// <summary/>
		[DataMember]
		public int LineItemTotal
		{
			get { return _lineItemTotal; }
			set { _lineItemTotal = value; }
		}

		/// <summary/>
		[DataMember]
		public int LCMType
		{
			get { return (int)_lcmChoice; }
			// The cast does no range check. Any int, including one that matches no named LCMChoice
			// member, is stored as-is and read back unchanged by the getter.
			set { _lcmChoice = (LCMChoice)value; }
		}

		/// <summary/>
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary/>
		[DataMember]
		public string ProfileCode
		{
			get { return _profileCode; }
			set { _profileCode = value; }
		}

		/// <summary/>
		[DataMember]
		public string ProfileDisplay
		{
			get { return _profileDisplay; }
			set { _profileDisplay = value; }
		}

		/// <summary/>
		[DataMember]
		public bool ProgressLock
		{
			get { return _progressLock; }
			set { _progressLock = value; }
		}

		/// <summary/>
		[DataMember]
		public int ProjectType
		{
			get { return _projectType; }
			set { _projectType = value; }
		}

		/// <summary/>
		[DataMember]
		public string ProjectTypeDisplay
		{
			get { return _projectTypeDisplay; }
			set { _projectTypeDisplay = value; }
		}

		/// <summary/>
		[DataMember]
		public int Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary/>
		[DataMember]
		public string StatusDisplay
		{
			get { return _statusDisplay; }
			set { _statusDisplay = value; }
		}

		/// <summary>
		/// Every call returns 0, so this method treats any two rows, or a row and any other object
		/// including null, as equal and gives no ordering of its own.
		/// </summary>
		public int CompareTo([CanBeNull] object obj)
		{
			return 0;
		}

		#endregion
	}
}
