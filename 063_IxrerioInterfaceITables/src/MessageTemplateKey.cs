namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using System;
    using System.Runtime.Serialization;

    /// <summary>An ITableKey relative to an ITableData.</summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(MessageTemplateData))]
    [KnownType(typeof(MessageTemplateSelectionItem))]
    public class MessageTemplateKey : InstanceXidKey
    {
        #region Fields

        /// <summary>The name.</summary>
        private string _name;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MessageTemplateKey class.</summary>
        public MessageTemplateKey()
        {
        }

        /// <summary>Initializes a new instance of the MessageTemplateKey class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MessageTemplateKey(MessageTemplateKey peer)
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the MessageTemplateKey class.</summary>
        /// <param name="instance">Instance number.</param>
        /// <param name="xid">     The xactnet identifier.</param>
        /// <param name="code">The name of the message template.</param>
        public MessageTemplateKey(int instance, long xid, string code) : base(instance, xid)
        {
            // The code parameter becomes the name; the key has no separate code.
            _name = code;
        }

        #endregion

        #region Public Properties

        /// <summary>Gets or sets the name.</summary>
        ///
        /// <value>The name.</value>
        [DataMember]
        public virtual string Name
        {
            get => _name;
            set => _name = value;
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        public override object LeafValue
        {
            get => Name;
            // A non-string value clears the name to null rather than throwing.
            set => Name = value as string;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // The name is appended after the base text with a pipe.
            return $"{base.ToString()}|{Name}";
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

            var tlKey = other as MessageTemplateKey;
            // Any key of another type sorts after this one.
            if (tlKey == null)
                return 1; //not a message template key

            // Within equal base fields, keys sort by name alone.
            return string.Compare(Name, tlKey.Name, comparisonType);
        }

        /// <summary>Loads the from.</summary>
        /// <param name="key">The key.</param>
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var tlKey = key as MessageTemplateKey;
            if (tlKey == null)
                return;
            // Base fields are copied even when the source is not a template key, in which case the
            // name keeps its old value.
            Name = tlKey.Name;
        }

        /// <summary>
        /// Converts this key to a filter, keeping as much as possible.
        /// </summary>
        /// <returns></returns>
        public override ITableFilter ToFilter()
        {
            // The false argument makes the filter require both instance and xid; the name becomes
            // the filter code.
            return new MessageTemplateFilter(Instance, Xid, false, Name);
        }

        #endregion
    }
}
