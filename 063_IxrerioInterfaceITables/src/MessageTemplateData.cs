using Core.Interface.IDatabase;
using System;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>Message template data.</summary>
    public class MessageTemplateData : MessageTemplateSelectionItem, ITableData
    {
        #region Public Fields

        /// <summary>The text.</summary>
        [DataMember]
        public string Text;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MessageTemplateData class.</summary>
        public MessageTemplateData()
        {
        }

        /// <summary>Initializes a new instance of the MessageTemplateData class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MessageTemplateData(MessageTemplateData peer)
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the MessageTemplateData class.</summary>
        /// <param name="text">Text describing the message template.</param>
        /// <param name="item">the selection item to base this off of.</param>
        public MessageTemplateData(MessageTemplateSelectionItem item, string text) : base(item)
        {
            Text = text;
        }

        #endregion

        #region Overrides

        /// <summary>Comparison based on the sorting fields.</summary>
        /// <param name="other">         The other.</param>
        /// <param name="fields">        The fields.</param>
        /// <param name="comparisonType">The comparison type.</param>
        /// <returns>-1 if this instance is lessThan the parameter, 1 if greater, 0 if equal.</returns>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.Data)
            {
                // In data mode the template text is compared before the key fields.
                var tData = other as MessageTemplateData;
                // Data of any other type sorts after this one.
                if (tData == null)
                    return 1; //not message template data at all

                // string.Compare orders a null text before any non-null text.
                int check = string.Compare(Text, tData.Text, comparisonType);
                if (check != 0)
                    return check;
            }

            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>Loads the from.</summary>
        /// <param name="item">Information describing the.</param>
        public virtual void LoadFrom(ITableData item)
        {
            // Key fields are copied first; if the source is not template data, Text keeps its old
            // value.
            base.LoadFrom(item);
            var tData = item as MessageTemplateData;
            if (tData == null)
                return;
            Text = tData.Text;
        }

        #endregion
    }
}
