using System.Collections.Generic;
using System.ComponentModel;

namespace IdentityModel.WPF
{
    public static class ObjectToDictionaryHelper
    {
        /// <summary>
        /// A null source gives an empty dictionary, so callers such as UriHelper can pass null
        /// route values.
        /// </summary>
        public static IDictionary<string, string> ToDictionary(this object source)
        {
            var result = new Dictionary<string, string>();

            if (source != null)
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(source))
                {
                    var value = descriptor.GetValue(source);

                    // Null property values are skipped rather than stored, so new { a = 1, b =
                    // (string)null } yields only a mapped to "1".
                    if (value != null)
                        result.Add(descriptor.Name, value.ToString());
                }
            }

            return result;
        }
    }
}
