using System.Collections.Generic;
using System.Linq;

namespace VALDANOR.Forms.Busi.Utils
{
    public static class Validation
    {
        /// <summary>
        /// Joins the error lists of child elements into one list, in order; null lists are skipped.
        /// </summary>
        public static List<ValidationError> AggregateValidationErrors(IEnumerable<List<ValidationError>> errorLists)
        {
            return errorLists?.Where(errors => errors != null).SelectMany(errors => errors).ToList()
                ?? new List<ValidationError>();
        }
    }
}
