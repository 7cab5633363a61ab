/*
 * Maps coverage kinds to and from their resource display strings, and carries the small row and
 * value types used when coverages are listed, sorted and compared. Coverage's static methods
 * translate CovBaseType and AdditionalCovType values into RS strings and back by exact string
 * match, with fallbacks for unknown input. CoverageDataRow orders rows by ID, sub-coverage ID,
 * name, type and additional flag, and its equality rests entirely on that ordering. CoverageData
 * is an immutable name-and-type pair with value equality. SharedPolicyLimitCovList is a list of
 * coverage IDs tagged with one shared limit and a main coverage ID.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    /// <summary>
    /// Only static helpers live here; the instance constructor has no state to set.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class Coverage
    {
        public Coverage()
        {

        }

        #region Methods

        /// <summary>
        /// PlaceHolder yields an empty string. Any value without its own case, for example a member
        /// added to the enum later, falls back to the structural text.
        /// </summary>
        public static string GetDescriptionFromType(CovBaseType type)
        {
            switch (type)
            {
                case CovBaseType.Structural:
                    {
                        return RS.COV_BASE_STRUCTURAL;
                    }
                case CovBaseType.Contents:
                    {
                        return RS.COV_BASE_CONTENTS;
                    }
                case CovBaseType.OtherStructures:
                    {
                        return RS.COV_BASE_OTHER_STRUCTURES;
                    }
                case CovBaseType.PlaceHolder:
                    {
                        return string.Empty;
                    }
                default:
                    {
                        return RS.COV_BASE_STRUCTURAL;
                    }
            }
        }

        /// <summary>
        /// None and any unlisted value both give RS.NONE, so the returned text alone cannot tell an
        /// unknown type from None.
        /// </summary>
        public static string GetDescriptionFromType(AdditionalCovType type)
        {
            switch (type)
            {
                case AdditionalCovType.CodeUpgrade:
                {
                    return RS.ADDL_COV_CODE_UPGRADE;
                }

                case AdditionalCovType.GreenUpgrade:
                {
                    return RS.ADDL_COV_GREEN_UPGRADE;
                }

                case AdditionalCovType.Upgrade:
                {
                    return RS.ADDL_COV_UPGRADE;
                }

                case AdditionalCovType.Additional:
                {
                    return RS.ADDL_COV_ADDITIONAL;
                }

                case AdditionalCovType.None:
                {
                    return RS.NONE;
                }

                default:
                {
                    return RS.NONE;
                }
            }
        }

        #endregion
        #region FromDescription
        /// <summary>
        /// Inverse of the AdditionalCovType overload. It uses == against each resource string, so
        /// matching is ordinal and case-sensitive, and text that matches nothing gives None.
        /// </summary>
        public static AdditionalCovType GetAddlCovTypeFromDescription(string dispDesc)
        {
            if (dispDesc == RS.NONE)
            {
                return AdditionalCovType.None;
            }
            if (dispDesc == RS.ADDL_COV_CODE_UPGRADE)
            {
                return AdditionalCovType.CodeUpgrade;
            }
            if (dispDesc == RS.ADDL_COV_GREEN_UPGRADE)
            {
                return AdditionalCovType.GreenUpgrade;
            }
            if (dispDesc == RS.ADDL_COV_UPGRADE)
            {
                return AdditionalCovType.Upgrade;
            }
            if (dispDesc == RS.ADDL_COV_ADDITIONAL)
            {
                return AdditionalCovType.Additional;
            }
            return AdditionalCovType.None;
        }

        /// <summary>
        /// PlaceHolder has no branch here, so it is never returned. Text that matches none of the
        /// three resource strings gives Structural.
        /// </summary>
        public static CovBaseType GetTypeFromDescription(string dispDesc)
        {
            if (dispDesc == RS.COV_BASE_STRUCTURAL)
            {
                return CovBaseType.Structural;
            }
            if (dispDesc == RS.COV_BASE_CONTENTS)
            {
                return CovBaseType.Contents;
            }
            if (dispDesc == RS.COV_BASE_OTHER_STRUCTURES)
            {
                return CovBaseType.OtherStructures;
            }
            return CovBaseType.Structural;
        }

        /// <summary>
        /// True only for Structural, Contents and OtherStructures; PlaceHolder and any other value
        /// give false.
        /// </summary>
        public static bool SublimitsSupportedForCoverageType(CovBaseType covType)
        {
            switch (covType)
            {
                case CovBaseType.Structural:
                case CovBaseType.Contents:
                case CovBaseType.OtherStructures:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Contents is the only kind that gives false; every other value, PlaceHolder included,
        /// gives true.
        /// </summary>
        public static bool AdditionalCoveragesSupportedForCoverageType(CovBaseType covType)
        {
            switch (covType)
            {
                case CovBaseType.Contents:
                    return false;
                default:
                    return true;
            }
           
        }
        #endregion
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class CoverageDataRow : IComparable, IEquatable<CoverageDataRow>
    {
        public bool IsAdditionalCoverage { get; set; }


        /// <summary>
        /// String form of the Name property's name; renaming Name without changing this string
        /// breaks anything that looks the property up by it.
        /// </summary>
        public const string DISPLAY_MEMBER = "Name";

        private int _covID;

        private string _name;

        private CovBaseType _type;

        /// <summary>
        /// Zero marks a main coverage; IsSubCoverage treats only positive values as sub-coverages.
        /// </summary>
        private int _subCovID;

        /// <summary>
        /// Builds a main-coverage row with the sub-coverage ID fixed at zero.
        /// </summary>
        public CoverageDataRow(int covID, string name, CovBaseType type, bool isAddlCov)
            : this(covID, name, type, isAddlCov, 0)
        {
        }

        public CoverageDataRow(int covID, string name, CovBaseType type, bool isAddlCov, int subCovID)
        {
            _covID = covID;
            _name = name;
            _type = type;
            IsAdditionalCoverage = isAddlCov;
            _subCovID = subCovID;
        }

        public int CoverageID
        {
            get { return _covID; }
            set
            {
                _covID = value;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Throws NullReferenceException when the row was built with a null name.
        /// </summary>
        public string NameTrimmed
        {
            get { return _name.Trim(); }
        }

        public CovBaseType Type
        {
            get { return _type; }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Sub coverage number, for example 0, 1, 2, 3. Zero if this Coverage is a main coverage.
        /// </summary>
        public int SubCoverageID
        {
            get { return _subCovID; }
            set
            {
                _subCovID = value;
            }
        }

        public bool IsSubCoverage
        {
            get { return _subCovID > 0; }
        }


        /// <summary>
        /// Compares fields in priority order and stops at the first difference. Anything that is
        /// not a CoverageDataRow, null included, gives 1, so this row sorts after it. Example: rows
        /// (5, sub 0) and (5, sub 2) tie on ID and then split on sub ID, with the first sorting
        /// earlier. The sub-ID step runs only when at least one side has a positive sub ID, so two
        /// rows with zero or negative sub IDs are never told apart by it.
        /// </summary>
        public int CompareTo(object obj)
        {
            CoverageDataRow cov = obj as CoverageDataRow;
            if (cov == null)
                return 1;

            int rslt;

            // Coverage ID
            rslt = _covID.CompareTo(cov._covID);
            if (rslt != 0)
                return rslt;

            // Sub Coverage ID
            if (IsSubCoverage || cov.IsSubCoverage)
            {
                rslt = _subCovID.CompareTo(cov.SubCoverageID);
                if (rslt != 0)
                    return rslt;
            }

            // Name
            rslt = _name.CompareTo(cov._name);
            if (rslt != 0)
                return rslt;

            // Type
            rslt = _type.CompareTo(cov._type);
            if (rslt != 0)
                return rslt;

            // IsAdditionalCoverage
            rslt = IsAdditionalCoverage.CompareTo(cov.IsAdditionalCoverage);
            return rslt;
        }

        /// <summary>
        /// Equal means CompareTo returns zero, so every compared field must match; null compares as
        /// 1 and so gives false.
        /// </summary>
        public bool Equals(CoverageDataRow other)
        {
            return this.CompareTo(other) == 0 ? true : false;
        }

        public override bool Equals( [CanBeNull] object obj)
        {
            return this.CompareTo(obj) == 0 ? true : false;
        }

        public override int GetHashCode()
        {
            // Hash uses the fields CompareTo matches exactly; the name is left out because its
            // comparison is culture-aware.
            unchecked
            {
                // unchecked lets the multiply wrap on overflow. Example: covID 5, sub ID 2 gives 5
                // * 397 = 1985, then 1985 ^ 2 = 1987 before the type and flag are mixed in.
                int hash = _covID;
                // A row that is not a sub-coverage contributes zero, in line with CompareTo
                // skipping sub IDs when neither side is a sub-coverage.
                hash = (hash * 397) ^ (IsSubCoverage ? _subCovID : 0);
                hash = (hash * 397) ^ _type.GetHashCode();
                hash = (hash * 397) ^ IsAdditionalCoverage.GetHashCode();
                return hash;
            }
        }
    }

    /// <summary>
    /// Immutable pair whose equality and hash both use name and type, so equal instances always
    /// hash alike.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CoverageData : IEquatable<CoverageData>
    {
        private readonly string _name;
        private readonly CovBaseType _type;
        public CoverageData([NotNull] string displayName, [NotNull] CovBaseType type)
        {
            _name = displayName;
            _type = type;
        }

        /// <summary>
        /// this is the display name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        public CovBaseType Type
        {
            get { return _type; }
        }

       public bool Equals(CoverageData other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other)) return true;

            // string.Equals here is ordinal; a null Name on this instance throws.
            return Name.Equals(other.Name) && Type.Equals(other.Type);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // The exact type check means an instance of a derived class never equals a
            // CoverageData.
            if (obj.GetType() != typeof(CoverageData)) return false;
            return Equals((CoverageData)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null display name throws here, even though the constructor marks it NotNull.
                return (_name.GetHashCode() * 397) ^ (_type.GetHashCode());
            }
        }
        /// <summary>
        /// object.Equals checks for the same reference and for null on either side before calling
        /// the virtual Equals. Two nulls are therefore equal, and one null is unequal.
        /// </summary>
        public static bool operator ==(CoverageData left, CoverageData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(CoverageData left, CoverageData right)
        {
            return !Equals(left, right);
        }
    }

    /// <summary>
    /// List of coverage IDs that share one policy limit. The limit and main coverage ID can only be
    /// set at construction because their setters are private.
    /// </summary>
    public class SharedPolicyLimitCovList : List<int>
    {
        #region Properties

        public double SharedPolicyLimit { get; private set; }

        public int MainCoverageID { get; private set; }

        #endregion Properties

        #region Constructor(s)

        public SharedPolicyLimitCovList(double sharedPolicyLimit, int mainCoverageID)
        {
            this.SharedPolicyLimit = sharedPolicyLimit;
            this.MainCoverageID = mainCoverageID;
        }

        /// <summary>
        /// Copies the limit, the main ID and every listed ID. The IDs are ints, so later changes to
        /// peer's list do not reach this one.
        /// </summary>
        public SharedPolicyLimitCovList([NotNull]SharedPolicyLimitCovList peer)
        {
            SharedPolicyLimit = peer.SharedPolicyLimit;
            MainCoverageID = peer.MainCoverageID;
            AddRange(peer);
        }

        #endregion Constructor(s)
    }
}
