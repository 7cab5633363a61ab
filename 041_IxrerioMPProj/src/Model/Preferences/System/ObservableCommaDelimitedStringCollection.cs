namespace Ixrerio.MP.Proj.Model.Preferences.System
{
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Diagnostics;
    using global::System.Text;

    /// <summary>
    /// An observable collection of strings that can be built from and written to a comma delimited string.
    /// </summary>
    [DebuggerDisplay("Count: {Count}")]
    public class ObservableCommaDelimitedStringCollection : ObservableCollection<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableCommaDelimitedStringCollection"/> class.
        /// </summary>
        /// <param name="commaDelimitedString">The comma delimited string.</param>
        public ObservableCommaDelimitedStringCollection(string commaDelimitedString)
        {
            // Empty entries are dropped and each entry is trimmed. For example, "A, ,B," becomes
            // "A", " ", "B" after splitting, and trimming turns the middle entry into an empty
            // string, so empty strings can still get through.
            var entries = commaDelimitedString.Split(new[] { ',' }, global::System.StringSplitOptions.RemoveEmptyEntries);
            var numEntries = entries.Length;
            for (int i = 0; i < numEntries; i++)
            {
                // we want to make sure there's no excess whitespace
                this.Add(entries[i].Trim());
            }            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableCommaDelimitedStringCollection"/> class.
        /// </summary>
        /// <param name="copy">A collection to copy.</param>
        public ObservableCommaDelimitedStringCollection(IEnumerable<string> copy) : base(copy)
        {            
        }

        /// <summary>
        /// Returns this collection as a comma delimited string.
        /// </summary>
        /// <returns>string.</returns>
        public string ToCommaDelimitedString()
        {
            StringBuilder builder = new StringBuilder();

            // we should de-dupe them just in case
            var copy = new HashSet<string>(this);

            foreach (var item in copy)
            {
                builder.Append(item).Append(',');
            }

            if (builder.Length > 0)
            {
                // The trailing comma is removed. For example, "A,B," becomes "A,B". An empty
                // collection gives an empty string.
                builder.Remove(builder.Length - 1, 1);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns this collection as a comma delimited string.
        /// </summary>
        /// <returns>string.</returns>
        public override string ToString()
        {
            return this.ToCommaDelimitedString();
        }
    }
}
