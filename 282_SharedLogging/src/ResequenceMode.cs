/*
 * Names the two ways line items can be reordered, as analytics strings whose text differs from the
 * property names.
 */
namespace Shared.Logging
{
    public class ResequenceMode : IAnalyticsString
    {
        public string Value { get; }

        private ResequenceMode(string mode)
        {
            Value = mode;
        }

        public static ResequenceMode FEMASort
        {
            get { return new ResequenceMode("FEMA Line Item Sort"); }
        }

        public static ResequenceMode Resequence
        {
            get { return new ResequenceMode("Resequence Line Items"); }
        }
    }
}
