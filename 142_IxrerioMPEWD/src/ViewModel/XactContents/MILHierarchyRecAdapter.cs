/*
 * Wraps a hierarchy record in an XML-serializable object and copies the record's name, IDs and
 * type into public properties. The type string is parsed case-insensitively into a level enum, and
 * the enum's order also serves as a sort score. When the ID matches the country's contents group,
 * the displayed name is replaced by a shared all-departments label. Adapters compare equal by
 * HierarchyID only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
  [XmlRoot]
  public class MILHierarchyRecAdapter
  {
    public enum HeirarchyType
    {
      Group,
      Department,
      Category,
      Type
    }

    string _name;
    [XmlIgnore]
    public MILHierarchyRec MILHierarchyRec { get; private set; }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances, and instances made
    /// this way keep the default country type.
    /// </summary>
    public MILHierarchyRecAdapter()
    {

    } 

    public MILHierarchyRecAdapter(MILHierarchyRec rec,CountryType countryType )
    {
      MILHierarchyRec = rec;
      Name = rec.Name;
      HierarchyID = rec.HierarchyID;
      ParentID = rec.ParentID;
      _countryType = countryType;
      HeirarchyType newType = HeirarchyType.Group;
      // When the text matches no member, TryParse sets newType to the enum's default member,
      // Group, so Type falls back to Group.
      Enum.TryParse(MILHierarchyRec.Type, true, out newType);
      Type =   newType;
    }

    public string Name
    {
      get
      {
        if (HierarchyID == SearchResultItem.GetContentsGroupId(_countryType))
          return RS.ALL_DEPARTMENTS;
        return _name;
      }
      set
      {
        _name = value ;
      }
    }
    public decimal HierarchyID { get; set; }
    public decimal ParentID { get; set; }

    public HeirarchyType Type { get; set; }

    [XmlIgnore]
    public int HierarchySortScore
    {
      // The enum's order gives Group 0, Department 1, Category 2 and Type 3.
      get { return (int)Type; }
    }
    public override string ToString()
    {
      return Name ;
    }
        static IEqualityComparer<MILHierarchyRecAdapter> _comparer;
        Core.Sys.CountryType _countryType;

        public static IEqualityComparer<MILHierarchyRecAdapter> EqualityComparer
        {
            get { return _comparer ?? (_comparer = new MILHierarchyRecAdapterEqualityComparer()); }
        }

        private class MILHierarchyRecAdapterEqualityComparer : IEqualityComparer<MILHierarchyRecAdapter>
        {
            public bool Equals(MILHierarchyRecAdapter x, MILHierarchyRecAdapter y)
            {
                return x.HierarchyID.Equals(y.HierarchyID );
            }
            public int GetHashCode(MILHierarchyRecAdapter obj)
            {
                return obj.HierarchyID.GetHashCode();
            }
        }
    }
}
