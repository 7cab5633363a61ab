/*
 * Describes a unit of measure whose equality and hash use Code, while sorting and ToString use
 * DisplayCode. As a result, two units can sort as equal yet be unequal.
 */
namespace Ixrerio.Busi.EDPL
{
    using System;
    using Core.Sys;

/// <summary>
/// Contains code and display code information for a unit of measure.
/// </summary>
public class UnitOfMeasureInfo : IEquatable<UnitOfMeasureInfo>, IComparable<UnitOfMeasureInfo>
{
    public string Code
    {
        get; set;
    }

    public string DisplayCode
    {
        get; set;
    }

    public string Description
    {
        get;
        private set;
    }

    public UnitOfMeasureInfo(string code, string displayCode, string description)
    {
        Code = code;
        DisplayCode = displayCode;
        Description = description;
    }

    public override bool Equals([CanBeNull]object obj)
    {
        UnitOfMeasureInfo rhs = obj as UnitOfMeasureInfo;
        return rhs != null && Equals(rhs);
    }

    public bool Equals([CanBeNull]UnitOfMeasureInfo peer)
    {
        return peer != null && Code == peer.Code;
    }

    /// <summary>
    /// Code is settable, so changing it on an instance already in a hash-based collection leaves
    /// that instance under its old hash.
    /// </summary>
    public override int GetHashCode()
    {
        return Code == null ? 0 : Code.GetHashCode();
    }

    /// <summary>
    /// Uses culture-sensitive string comparison; both other and this instance's DisplayCode must be
    /// non-null.
    /// </summary>
    public int CompareTo(UnitOfMeasureInfo other)
    {
        return DisplayCode.CompareTo(other.DisplayCode);
    }

    public override string ToString()
    {
        return DisplayCode;
    }
}
}
