namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using System;
    using System.Runtime.Serialization;

    /// <summary>IDatabase.ITableKey for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(MacroDocData))]
    [KnownType(typeof(MacroSelectionItem))]
    public class MacroKey : InstanceXidKey
    {
        #region Public Properties

        /// <summary>Gets or sets the name of the macro.</summary>
        /// <value>The name of the macro.</value>
        [DataMember]
        public virtual string Name { get; set; }

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MacroKey class.</summary>
        public MacroKey()
        {
        }

        /// <summary>Initializes a new instance of the MacroKey class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MacroKey(MacroKey peer)
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default instead of throwing.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the MacroKey class.</summary>
        /// <param name="instance">Instance number.</param>
        /// <param name="xid">     The xactnet identifier.</param>
        /// <param name="name">    The name of the macro.</param>
        public MacroKey(int instance, long xid, string name) : base(instance, xid)
        {
            Name = name;
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        public override object LeafValue
        {
            get => Name;
            set => Name = value as string;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // The name goes last after a pipe, which FromString relies on when it splits at the
            // last pipe.
            return $"{base.ToString()}|{Name}";
        }

        /// <inheritdoc />
        public override bool FromString(string text)
        {
            if (text == null)
                return false;

            //search for the last pipe character
            int iPipe = text.LastIndexOf('|');
            if (iPipe == -1)
                return false;

            // A trailing pipe gives an empty name; "1|2|Roof" gives the name "Roof" and passes
            // "1|2" to the base.
            Name = iPipe == text.Length-1 ? "" : text.Substring(iPipe+1);
            // The name is set even when the base parse then fails and false is returned.
            return base.FromString(iPipe==0 ? "" : text.Substring(0, iPipe));
        }

        /// <summary>Comparison based on the sorting fields.</summary>
        /// <param name="other">         The other.</param>
        /// <param name="fields">        The fields.</param>
        /// <param name="comparisonType">The comparison type.</param>
        /// <returns>-1 if this instance is lessThan the parameter, 1 if greater, 0 if equal.</returns>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            int check = base.Compare(other, fields, comparisonType);

            if (check != 0)
                return check; //ahead or behind

            var hKey = other as MacroKey;
            // Any key of another type sorts after this one.
            if (hKey == null)
                return 1; //not a macro key

            return string.Compare(Name, hKey.Name, comparisonType);
        }

        /// <summary>Loads the from.</summary>
        /// <param name="key">The key.</param>
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var mKey = key as MacroKey;
            if (mKey == null)
                return;
            Name = mKey.Name;
        }

        /// <summary>
        /// Converts this key to a filter, keeping as much as possible.
        /// </summary>
        /// <returns></returns>
        public override ITableFilter ToFilter()
        {
            // The false argument makes the filter require both instance and xid; the name becomes
            // the filter code.
            return new MacroFilter(Instance, Xid, false, Name);
        }

        #endregion
    }
}
