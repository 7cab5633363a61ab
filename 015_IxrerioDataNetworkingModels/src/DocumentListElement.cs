/*
 * Code and description pair. The description maps to the JSON name "desc" and sets the sort order.
 */
using System;
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class DocumentListElement : IComparable
    {
        public string Code { get; set; }

        [JsonProperty("desc")]
        public string Description { get; set; }

        /// <summary>
        /// Orders by Description using string.Compare. Anything that is not a DocumentListElement,
        /// including null, compares as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            var docList = obj as DocumentListElement;

            if (docList != null)
            {
                return string.Compare(Description, docList.Description);
            }

            return 0;
        }
    }
}
