/*
 * Extends instance tables with a profile code that narrows the filter conditions. The profile
 * comes from the constructor or a peer copy and can be changed later through Profile, which
 * affects every filter built afterwards. Subclasses name the column it is compared against.
 */
using System;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
    [Serializable]
    public abstract class BaseInstanceProfileTable : BaseInstanceTable, IProfileDbTable
    {
        protected bool _allowEmptyProfile;
        protected string _profile;

        protected BaseInstanceProfileTable([NotNull] TableLayout layout,
                                           [CanBeNull] Core.Db.Database.Database database,
                                           [CanBeNull] string tableOwner,
                                           int baseInstance,
                                           string profileCode)
            : base(layout, database, tableOwner, baseInstance)
        {
            _profile = profileCode;
        }

        protected BaseInstanceProfileTable([NotNull] BaseInstanceProfileTable peer)
            : base(peer)
        {
            _profile = peer._profile;
        }

        /// <summary>
        /// Returns true on every path; its only work is passing the profile to
        /// CoreStateBase.CheckProfile unless empty profiles are allowed.
        /// </summary>
        protected bool IsFilterSet()
        {
            if (!_allowEmptyProfile)
            {
                CoreStateBase.CheckProfile(_profile, "IsFilterSet");
            }

            return true;
        }

        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            return GetFilterConditions(filterLevel, _profile);
        }

        /// <summary>
        /// Uses the ALL filter level with an explicitly given profile rather than the stored one.
        /// </summary>
        [NotNull]
        protected WhereConditions GetFilterConditions([CanBeNull] string profile)
        {
            return GetFilterConditions(FilterLevelEnum.ALL, profile);
        }

        /// <summary>
        /// Starts from the base instance filter and appends profile equality on ProfileColumn only
        /// when the level includes profiles and a profile is given; a null profile leaves rows of
        /// all profiles in scope.
        /// </summary>
        [NotNull]
        protected WhereConditions GetFilterConditions(FilterLevelEnum filterLevel, [CanBeNull] string profile)
        {
            WhereConditions conditions = base.GetFilterConditions(filterLevel);

            if (FilterIncludesProfile(filterLevel) && profile != null)
            {
                conditions.And(new WhereCondition(ProfileColumn, profile));
            }

            return conditions;
        }

        [CanBeNull]
        public string Profile
        {
            get => _profile;
            set => _profile = value;
        }

        public abstract int ProfileColumn { get; }
    }
}
