/*
 * Reads only the identifying template fields and the compatibility number; JsonExtensionData keeps
 * all unmapped JSON properties in RemainingProperties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixrerio.Data.Forms
{
	public class PartiallyDeserializedFormTemplate
	{
		public string FormTemplateId { get; set; }
		public string Id { get; set; }
		public int CompatibilityNumber { get; set; }

		[JsonExtensionData]
		public IDictionary<string, JToken> RemainingProperties { get; set; }
	}
}
