/*
 * Wraps a hierarchy record for display and XML serialization, copying its name and ids and parsing
 * its type text into HeirarchyType. Name is resolved on each read: the contents group for the
 * country, or a record with no parent, shows the all-departments label instead. Adapters compare
 * equal by HierarchyID and expose their type's level as a sort score.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Core.Data;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using CountryType = Core.Sys.CountryType;

namespace Ixrerio.Busi.Search
{
	[XmlRoot]
	public class MILHierarchyRecAdapter
	{
		/// <summary>
		/// XmlSerializer builds instances through this constructor, leaving MILHierarchyRec null
		/// and _countryType at its default.
		/// </summary>
		public MILHierarchyRecAdapter()
		{
		}
		public MILHierarchyRecAdapter(MILHierarchyRec rec, CountryType countryType)
		{
			MILHierarchyRec = rec;
			if (rec != null)
			{
				Name = rec.Name;
				HierarchyID = rec.HierarchyID;
				ParentID = rec.ParentID;
				HeirarchyType t;
				// Parsing ignores case; if the text matches no member, t stays 0, so Type becomes
				// Group.
				Enum.TryParse(MILHierarchyRec.Type, true, out t);
				Type = t;
			}
			_countryType = countryType;
		}

		[XmlIgnore]
		public MILHierarchyRec MILHierarchyRec { get; private set; } 

		private string _name;

		private CountryType _countryType;

		public string Name
		{
			get
			{
				// Both checks run on every read, e.g. a record with ParentID 0 reads as the
				// all-departments label whatever name was stored.
				if (HierarchyID == SearchResultItem.GetContentsGroupId(_countryType) || ParentID == 0)
				{
					return RS.ALL_DEPARTMENTS;
				}

				return _name;
			}
			set { _name = value; }
		}
		public string DisplayResultsInNameStr
		{
			get { return RS.DISPLAY_RESULTS_IN_(Name); }
		}
		
		public Decimal HierarchyID { get; set; }
		public Decimal ParentID { get; set; }
		public HeirarchyType Type { get; set; }

		[XmlIgnore]
		public int HierarchySortScore
		{
			get
			{
				// Group gives 0, Department 1, Category 2, Type 3.
				return (int) Type;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public enum HeirarchyType : int
		{
			Group = 0,			 
			Department = 1,
			Category = 2,
			Type = 3
		}

		private class MILHierarchyRecAdapterEqualityComparer: IEqualityComparer<MILHierarchyRecAdapter>
		{
			public bool Equals(MILHierarchyRecAdapter x, MILHierarchyRecAdapter y)
			{
				return x.HierarchyID.Equals(y.HierarchyID);
			}

			public int GetHashCode(MILHierarchyRecAdapter obj)
			{
				return obj.HierarchyID.GetHashCode();
			}
		}

		private static IEqualityComparer<MILHierarchyRecAdapter> _comparer;
		public static IEqualityComparer<MILHierarchyRecAdapter> EqualityComparer
		{
			get { return _comparer ?? (_comparer = new MILHierarchyRecAdapterEqualityComparer()); } 
		}
	}
}
