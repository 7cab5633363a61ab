/*
 * Backs a project smart list row with one dictionary keyed by property name, so its many
 * properties need no fields of their own. Each property passes its own name to Get or Set through
 * CallerMemberName. Set stores the value and calls OnChange only when the value differs from the
 * stored one. ColumnKeys names profile code and name as the row's key columns, and GetColVal reads
 * any public property by column name through reflection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Global.Model
{
	/// <summary>
	/// One project of the project smart list: the values of its EstimateSelectionItem as the list shows them.
	/// A row is known by its profile and project name; each change is announced under the property's name.
	/// </summary>
	public class ProjectSLRow : SmartListRow, IPagedSmartListRow
	{
		/// <summary>
		/// A property has no entry until its first set.
		/// </summary>
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		private T Get<T>([CallerMemberName] string name = null)
		{
			object value;
			// A property never set reads as default(T): null, 0 or false. The cast holds because
			// each property uses the same T for both get and set.
			return _values.TryGetValue(name, out value) ? (T)value : default(T);
		}

		private void Set<T>(T value, [CallerMemberName] string name = null)
		{
			object old;
			// The first assignment always stores the value and raises a change, even one equal to
			// the default. For example, setting Label to 0 on a new row raises OnChange, though
			// Label already read 0.
			if (_values.TryGetValue(name, out old) && Equals(old, value))
				return;
			_values[name] = value;
			OnChange(name);
		}

		/// <summary>The selection item the row was made from (null for rows made from another list).</summary>
		public EstimateSelectionItem Item { get { return Get<EstimateSelectionItem>(); } set { Set(value); } }
		public string Name { get { return Get<string>(); } set { Set(value); } }
		public string Desc { get { return Get<string>(); } set { Set(value); } }
		public int Label { get { return Get<int>(); } set { Set(value); } }
		public int Status { get { return Get<int>(); } set { Set(value); } }
		public string StatusDisplay { get { return Get<string>(); } set { Set(value); } }
		public int ProjectType { get { return Get<int>(); } set { Set(value); } }
		public string ProjectTypeDisplay { get { return Get<string>(); } set { Set(value); } }
		public ValuationType ValuationType { get { return Get<ValuationType>(); } set { Set(value); } }
		public string ValuationId { get { return Get<string>(); } set { Set(value); } }
		public int LCMType { get { return Get<int>(); } set { Set(value); } }
		public string JobType { get { return Get<string>(); } set { Set(value); } }
		public int LineItemTotal { get { return Get<int>(); } set { Set(value); } }
		public double GrandTotal { get { return Get<double>(); } set { Set(value); } }
		public string GrandTotalDisplay { get { return Get<string>(); } set { Set(value); } }
		/// <summary>The user the project belongs to.</summary>
		public string ID { get { return Get<string>(); } set { Set(value); } }
		/// <summary>The project's own id (guid).</summary>
		public string ProjectID { get { return Get<string>(); } set { Set(value); } }
		public string Estimator { get { return Get<string>(); } set { Set(value); } }
		public string BranchFileNum { get { return Get<string>(); } set { Set(value); } }
		public string Company { get { return Get<string>(); } set { Set(value); } }
		public string ClaimNum { get { return Get<string>(); } set { Set(value); } }
		public string ProfileCode { get { return Get<string>(); } set { Set(value); } }
		public string ProfileDisplay { get { return Get<string>(); } set { Set(value); } }
		public XWDateTime CreationDate { get { return Get<XWDateTime>(); } set { Set(value); } }
		public XWDateTime LastModified { get { return Get<XWDateTime>(); } set { Set(value); } }
		public string HomePhone { get { return Get<string>(); } set { Set(value); } }
		public int Flags { get { return Get<int>(); } set { Set(value); } }
		public string AsgnName { get { return Get<string>(); } set { Set(value); } }
		public bool ProgressLock { get { return Get<bool>(); } set { Set(value); } }
		public bool Collaborate { get { return Get<bool>(); } set { Set(value); } }
		public bool IsUnOpened { get { return Get<bool>(); } set { Set(value); } }
		/// <summary>A project tied to a valuation (it has a valuation id).</summary>
		public bool IsValuation { get { return !string.IsNullOrEmpty(ValuationId); } }

		public const string COL_PROFILE_CODE = "ProfileCode";
		public const string COL_NAME = "Name";
		/// <summary>
		/// The same array instance is returned to every caller of ColumnKeys.
		/// </summary>
		private static readonly string[] _keyColumns = { COL_PROFILE_CODE, COL_NAME };

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}

		public override object GetColVal(string columnName)
		{
			// The column name must match a public property name exactly, and inherited public
			// properties count too. Value-type results come back boxed, and an unknown name throws
			// ArgumentException rather than returning null.
			var property = GetType().GetProperty(columnName);
			if (property == null)
				throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			return property.GetValue(this, null);
		}
	}
}
