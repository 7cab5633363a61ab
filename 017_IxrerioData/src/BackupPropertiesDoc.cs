using System;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Backup properties doc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class BackupPropertiesDoc : XactDoc
	{
		#region Private Members

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("BACKUP_PROP");
		private static readonly XMLTag ATTR_LIMIT_TYPE = XMLTagStrings.GetTag("LimitType");
		private static readonly XMLTag ATTR_DAYS = XMLTagStrings.GetTag("Days");
		private static readonly XMLTag ATTR_DISK_SIZE = XMLTagStrings.GetTag("DiskSize");
		private static readonly XMLTag ATTR_REC_NUM = XMLTagStrings.GetTag("RecNum");
		#endregion

        #region Nested Enumerations

		/// <summary>
		/// Backup Limits for how much is kept.  Determined by limit type.
		/// </summary>
		public enum LimitType
		{
			/// <summary>
			/// All records will be backed up for the quantity of days specified.
			/// </summary>
			Days,

			/// <summary>
			/// All records will be backed up until the given disk size is reached.
			/// </summary>
			DiskSize,

			/// <summary>
			/// Only the number of records specified will be backed up.
			/// </summary>
			RecordNum
		}
		#endregion

        #region Class Constructor

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public BackupPropertiesDoc() : base(TAG_ID)
		{
			// The default limit is 5 days; DiskSize and RecordNum stay unset until a caller writes
			// them.
			UsingLimitType = LimitType.Days;
			Days = 5;
		}
		#endregion

		#region Class Properties
		/// <summary>
		/// Limit Type for the backups
		/// </summary>
        public LimitType UsingLimitType
        {
			get
			{
				// Stored as the enum's integer, so reordering or inserting LimitType members
				// changes the meaning of saved values.
				return (LimitType)ReadInt(ATTR_LIMIT_TYPE);
			}
			set
			{
				// Written as an int to match the cast in the getter; both sides must change
				// together.
				Write(ATTR_LIMIT_TYPE, (int)value);
			}
        }

		/// <summary>
		/// The number of days to store the backups.
		/// </summary>
		public int Days
		{
			get
			{
				return ReadInt(ATTR_DAYS);
			}
			set
			{
				Write(ATTR_DAYS, value);
			}
		}

		/// <summary>
		/// Backup Disk Size
		/// </summary>
		public double DiskSize
		{
			get
			{
				// Disk size is stored as a double with no unit recorded in this class; callers
				// must agree on the unit.
				return ReadDouble(ATTR_DISK_SIZE);
			}
			set
			{
				Write(ATTR_DISK_SIZE, value);
			}
		}

		/// <summary>
		/// Number of records that are being backed up.
		/// </summary>
		public int RecordNumber
		{
			get
			{
				// Only meaningful when UsingLimitType is RecordNum; the other limits ignore it.
				return ReadInt(ATTR_REC_NUM);
			}
			set
			{
				Write(ATTR_REC_NUM, value);
			}
		}
		#endregion
	}
}
