namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using System;
    using System.Runtime.Serialization;

    /// <summary>IDatabase.ITableKey for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(MessageData))]
    [KnownType(typeof(MessageSelectionItem))]
    public class MessageKey : InstanceXidKey
    {
        #region Public Properties

        /// <summary>Gets or sets the user code.</summary>
        /// <value>The user code.</value>
        [DataMember]
        public virtual string UserCode { get; set; }

        /// <summary>Gets or sets the code.</summary>
        [DataMember]
        public virtual string Code { get; set; }

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MessageKey class.</summary>
        public MessageKey()
        {
        }

        /// <summary>Initializes a new instance of the MessageKey class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MessageKey(MessageKey peer)
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the MessageKey class.</summary>
        /// <param name="instance">          Instance number.</param>
        /// <param name="xid">               The xactnet identifier.</param>
        /// <param name="userCode">          The user code.</param>
        /// <param name="code">              The code.</param>
        /// <param name="generateCodeIfNull">true to generate code if null.</param>
        public MessageKey(int instance, long xid, string userCode, string code, bool generateCodeIfNull = false)
            : base(instance, xid)
        {
            // A code is generated only when asked for and none was given; an empty string is kept
            // as given.
            if (code == null && generateCodeIfNull)
                code = GenerateUniqueCode();

            UserCode = userCode;
            Code = code;
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        public override object LeafValue
        {
            get => Code;
            set => Code = value as string;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // User code and code each follow a pipe, in the same order as the comparison.
            return $"{base.ToString()}|{UserCode}|{Code}";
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

            var mcKey = other as MessageKey;
            // Any key of another type sorts after this one.
            if (mcKey == null)
                return 1; //not a message code key

            // Within equal base fields, keys sort by user code, then by code.
            check = string.Compare(UserCode, mcKey.UserCode, comparisonType);
            if (check != 0)
                return check; //ahead or behind

            return string.Compare(Code, mcKey.Code, comparisonType);
        }

        /// <summary>Loads the from.</summary>
        /// <param name="key">The key.</param>
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var msKey = key as MessageKey;
            if (msKey == null)
                return;
            UserCode = msKey.UserCode;
            Code = msKey.Code;
        }

        /// <summary>
        /// Converts this key to a filter, keeping as much as possible.
        /// </summary>
        /// <returns></returns>
        public override ITableFilter ToFilter()
        {
            // The null inbox leaves the inbox criterion unset, so the filter matches either box.
            return new MessageFilter(Instance, Xid, false, UserCode, null, Code);
        }

        /// <summary>Generates a unique code.</summary>
        /// <returns>The unique code.</returns>
        public static string GenerateUniqueCode()
        {
            // Ticks divided by 32768 in hex change about every 3.3 ms, so two calls inside that
            // span return the same code.
            return $"{DateTime.Now.Ticks / 32768L:X}";
        }

        #endregion
    }
}
