namespace Ixrerio.MP.ClaimManager.Model
{
    using System;

    using Core.Sys;
    using Core.Data;

    /// <summary>
    /// Single row data for an item in a RtfTemplateSl Smart List.
    /// </summary>
    public class RtfTemplateSlRow : SmartListRow
    {
        /// <summary>
        /// Column key enums. Make sure they are in the order of appearence. (Currently
        /// there is only one.)
        /// </summary>
        internal const string CODE_COL = "Code";

        /// <summary>
        /// Initializes a new instance of the <see cref="RtfTemplateSlRow"/> class.
        /// </summary>
        /// <param name="code">Code.</param>
        public RtfTemplateSlRow([NotNull] string code)
        {
            this._code = code;
        }

        /// <summary>Gets or sets the underlying RTF Code</summary>
        [NotNull]
        public string Code
        {
            get
            {
                return this._code;
            }

            set
            {
                // The change notice fires only when the value really differs, so setting the same
                // code raises no event.
                if (this._code != value)
                {
                    this._code = value;
                    this.OnChange(RtfTemplateSlRow.CODE_COL);
                }
            }
        }

        /// <summary>Gets key columns for each row and column.</summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// Shared across all rows; the array must list the same keys that GetColVal accepts.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { RtfTemplateSlRow.CODE_COL };

        /// <summary>Function must be defined to return bound values (see use in SmartListView values).</summary>
        /// <param name="columnName">The column name.</param>
        /// <returns>The column names associated value's column which will exist within the list.</returns>
        /// <exception cref="ArgumentException"><paramref name="columnName"/> is not a valid ColumnKey</exception>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return this.Code;
                default:
                    // Any key other than CODE_COL is rejected, so adding a column means adding a
                    // case here too.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// The underlying RTF code
        /// </summary>
        [NotNull]
        private string _code;
    }
}
