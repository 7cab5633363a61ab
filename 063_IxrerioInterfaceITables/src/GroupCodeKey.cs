namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using System;
    using System.Runtime.Serialization;

    /// <summary>IDatabase.ITableKey for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(GroupCodeData))]
    [KnownType(typeof(GroupCodeSelectionItem))]
    public class GroupCodeKey : InstanceXidProfileKey
    {
        #region Fields

        /// <summary>The code.</summary>
        private string _code;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the GroupCodeKey class.</summary>
        public GroupCodeKey()
        {
        }

        /// <summary>Initializes a new instance of the GroupCodeKey class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public GroupCodeKey(GroupCodeKey peer)
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default instead of throwing.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the GroupCodeKey class.</summary>
        /// <param name="instance">The instance.</param>
        /// <param name="xid">    The xid.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="code">   The code.</param>
        public GroupCodeKey(int instance, long xid, string profile, string code) : base(instance, xid, profile)
        {
            _code = code;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        [DataMember]
        public virtual string Code
        {
            get => _code;
            set => _code = value;
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        public override object LeafValue
        {
            get => Code;
            // A non-string value clears the code to null rather than throwing.
            set => Code = value as string;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // The code is appended after the base text with a pipe, so a code that itself holds a
            // pipe cannot be told apart from the separator.
            return $"{base.ToString()}|{Code}";
        }

        /// <summary>Comparison based on the sorting fields.</summary>
        /// <param name="other">         The other.</param>
        /// <param name="fields">        The fields.</param>
        /// <param name="comparisonType">The comparison type.</param>
        /// <returns>-1 if this instance is lessThan the parameter, 1 if greater, 0 if equal.</returns>
        public override int
            Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            // Base fields decide the order first; the code only breaks ties.
            int check = base.Compare( other, fields, comparisonType );

            if (check != 0)
                return check; //ahead or behind

            var tother = other as GroupCodeKey;
            // Any key of another type sorts after this one, so the comparison is not symmetric
            // across key types.
            if (tother == null)
                return 1; //not a group code key

            // string.Compare orders a null code before any non-null code.
            return string.Compare(Code, tother.Code, comparisonType);
        }

        /// <summary>Loads the from.</summary>
        /// <param name="key">The key.</param>
        public override void LoadFrom(ITableKey key)
        {
            // Base fields are copied even when the source is not a GroupCodeKey, in which case
            // Code keeps its old value.
            base.LoadFrom(key);
            var rKey = key as GroupCodeKey;
            if (rKey == null)
                return;
            Code = rKey.Code;
        }

        /// <summary>
        /// Converts this key to a filter, keeping as much as possible.
        /// </summary>
        /// <returns></returns>
        public override ITableFilter ToFilter()
        {
            // The false argument makes the filter require both instance and xid rather than either
            // one.
            return new GroupCodeFilter( Instance, Xid, false, Profile, Code );
        }

        #endregion
    }
}
