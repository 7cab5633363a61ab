using System;

namespace VALDANOR.Forms.Busi.ExternalData
{
    /// <summary>
    /// A bound value; only the member matching the kind asked for is filled.
    /// </summary>
    public class ExternalDataResponse
    {
        public ExternalDataResult Result { get; set; }

        public double? DoubleValue { get; set; }

        public string StringValue { get; set; }

        public bool? BoolValue { get; set; }

        public DateTime? DateTimeValue { get; set; }
    }
}
