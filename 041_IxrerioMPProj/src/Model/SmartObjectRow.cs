/*
 * Holds one row of a smart object list, with display values such as name, sender, recipient, date
 * and size for one item. Each setter compares with the stored value and calls OnChange with the
 * column constant only on a real change, while GetColVal maps the same constants back to property
 * values. Setting TypeInt also derives SmartObjectType, a short group code, from the type sets in
 * SmartObjectInfo. Rows are matched on Name and Stamp together.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using SmartObjectTypeEnum = Core.Interface.ITables.SmartObjectTypeEnum;

namespace Ixrerio.MP.Proj.Model
{
	public class SmartObjectRow : SmartListRow
	{
		#region Constants

		/// <summary>
		/// These column names are shared by the setters, GetColVal and the column definitions in
		/// SmartObjectSLModelBase, so a rename here changes all three in step.
		/// </summary>
		internal const string BOX_COL = "Box";
		internal const string BRANCH_NUM_COL = "BranchNum";
		internal const string CLAIM_NUM_COL = "ClaimNum";
		internal const string DATE_COL = "Date";
		internal const string FILE_COL = "File";
		internal const string FROM_COL = "From";
		internal const string INSURED_COL = "Insured";
		internal const string NAME_COL = "Name";
		internal const string PROFILE_COL = "Profile";
		internal const string PROPERTIES_COL = "Properties";
		internal const string SEND_COL = "Send";
		internal const string SIZE_COL = "Size";
		internal const string STAMP_COL = "Stamp";
		internal const string TO_COL = "To";
		internal const string TYPE_COL = "Type";
		internal const string TYPE_INT_COL = "TypeInt";
		internal const string SMART_OBJECT_TYPE_COL = "SmartObjectType";
		/// <summary>
		/// Group codes stored in SmartObjectType; a type outside all three groups yields an empty
		/// string.
		/// </summary>
		internal const string PROJECT_TYPE = "PJ";
		internal const string PRICELIST_TYPE = "PR";
		internal const string MESSAGE_TYPE = "M";

		#endregion

		#region Fields

		private string _boxCol;
		private string _branchNumCol;
		private string _claimNumCol;
		private XWDateTime _dateCol;
		private string _fileCol;
		private string _fromCol;
		private string _insuredCol;
		private string _nameCol;
		private string _profileCol;
		private string _propertiesCol;
		private bool _sendCol;
		private string _sizeCol;
		private string _stampCol;
		private string _toCol;
		private string _typeCol;
		private int _typeIntCol;
		private string _smartObjectTypeCol;

		#endregion

		#region Public Properties

		public string Box
		{
			get { return _boxCol; }
			set
			{
				// Skipping equal values keeps OnChange from firing when a property is set to what
				// it already holds, and every setter below follows the same rule.
				if (value != _boxCol)
				{
					_boxCol = value;
					OnChange(BOX_COL);
				}
			}
		}

		public string BranchNum
		{
			get { return _branchNumCol; }
			set
			{
				if (value != _branchNumCol)
				{
					_branchNumCol = value;
					OnChange(BRANCH_NUM_COL);
				}
			}
		}

		public string ClaimNum
		{
			get { return _claimNumCol; }
			set
			{
				if (value != _claimNumCol)
				{
					_claimNumCol = value;
					OnChange(CLAIM_NUM_COL);
				}
			}
		}

		public XWDateTime Date
		{
			get { return _dateCol; }
			set
			{
				if (value != _dateCol)
				{
					_dateCol = value;
					OnChange(DATE_COL);
				}
			}
		}

		public string File
		{
			get { return _fileCol; }
			set
			{
				if (value != _fileCol)
				{
					_fileCol = value;
					OnChange(FILE_COL);
				}
			}
		}

		public string From
		{
			get { return _fromCol; }
			set
			{
				if (value != _fromCol)
				{
					_fromCol = value;
					OnChange(FROM_COL);
				}
			}
		}

		public string Insured
		{
			get { return _insuredCol; }
			set
			{
				if (value != _insuredCol)
				{
					_insuredCol = value;
					OnChange(INSURED_COL);
				}
			}
		}

		public string Name
		{
			get { return _nameCol; }
			set
			{
				if (value != _nameCol)
				{
					_nameCol = value;
					OnChange(NAME_COL);
				}
			}
		}

		public string Profile
		{
			get { return _profileCol; }
			set
			{
				if (value != _profileCol)
				{
					_profileCol = value;
					OnChange(PROFILE_COL);
				}
			}
		}

		public string Properties
		{
			get { return _propertiesCol; }
			set
			{
				if (value != _propertiesCol)
				{
					_propertiesCol = value;
					OnChange(PROPERTIES_COL);
				}
			}
		}

		public bool Send
		{
			get { return _sendCol; }
			set
			{
				if (value != _sendCol)
				{
					_sendCol = value;
					OnChange(SEND_COL);
				}
			}
		}

		public string Size
		{
			get { return _sizeCol; }
			set
			{
				if (value != _sizeCol)
				{
					_sizeCol = value;
					OnChange(SIZE_COL);
				}
			}
		}

		public string Stamp
		{
			get { return _stampCol; }
			set
			{
				if (value != _stampCol)
				{
					_stampCol = value;
					OnChange(STAMP_COL);
				}
			}
		}

		public string To
		{
			get { return _toCol; }
			set
			{
				if (value != _toCol)
				{
					_toCol = value;
					OnChange(TO_COL);
				}
			}
		}

		public string Type
		{
			get { return _typeCol; }
			set
			{
				if (value != _typeCol)
				{
					_typeCol = value;
					OnChange(TYPE_COL);
				}
			}
		}

		public int TypeInt
		{
			get { return _typeIntCol; }
			set
			{
				// SetSmartObjectType runs before OnChange so listeners already see the new group
				// code; no separate change is raised for the SmartObjectType column.
				if (value != _typeIntCol)
				{
					_typeIntCol = value;
					SetSmartObjectType();
					OnChange(TYPE_INT_COL);
				}
			}
		}

		/// <summary>
		/// Read-only and changed only through TypeInt; a row whose TypeInt never moves from 0 keeps
		/// this null rather than empty, since the setter does nothing without a change.
		/// </summary>
		public string SmartObjectType
		{
			get { return _smartObjectTypeCol; }
		}

		#endregion

		#region Overrides

		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case BOX_COL:
					return this.Box;
				case BRANCH_NUM_COL:
					return this.BranchNum;
				case CLAIM_NUM_COL:
					return this.ClaimNum;
				case DATE_COL:
					return this.Date;
				case FILE_COL:
					return this.File;
				case FROM_COL:
					return this.From;
				case INSURED_COL:
					return this.Insured;
				case NAME_COL:
					return this.Name;
				case PROFILE_COL:
					return this.Profile;
				case PROPERTIES_COL:
					return this.Properties;
				case SEND_COL:
					return this.Send;
				case SIZE_COL:
					return this.Size;
				case STAMP_COL:
					return this.Stamp;
				case TO_COL:
					return this.To;
				case TYPE_COL:
					return this.Type;
				case TYPE_INT_COL:
					return this.TypeInt;
				case SMART_OBJECT_TYPE_COL:
					return this.SmartObjectType;
				default:
					// Any name without a case here throws ArgumentException, so a new column needs
					// both a constant and a case.
					throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

		/// <summary>
		/// Name and Stamp together identify a row, so two rows with the same name but different
		/// stamps count as different rows.
		/// </summary>
		private static readonly string[] _keyColumns = new string[] { NAME_COL, STAMP_COL };

		/// <summary>
		/// Defines which columns used to compare two rows.
		/// </summary>
		public override string[] ColumnKeys
		{
			get
			{
				return _keyColumns;
			}
		}
		#endregion

		#region Helpers
		private void SetSmartObjectType()
		{
			// Groups are checked in the order project, price list, message, so a type found in
			// more than one set takes the first match; a type in ProjectTypes gives PJ.
			var objectType = (SmartObjectTypeEnum)TypeInt;
			if (SmartObjectInfo.ProjectTypes.Contains(objectType))
			{
				this._smartObjectTypeCol = PROJECT_TYPE;
			}
			else if (SmartObjectInfo.PriceListTypes.Contains(objectType))
			{
				this._smartObjectTypeCol = PRICELIST_TYPE;
			}
			else if (SmartObjectInfo.MessageTypes.Contains(objectType))
			{
				this._smartObjectTypeCol = MESSAGE_TYPE;
			}
			else
			{
				this._smartObjectTypeCol = string.Empty;
			}
		}
		#endregion
	}
}
