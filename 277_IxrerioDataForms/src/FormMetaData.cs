/*
 * Holds a form template's metadata in a shape that both data-contract and Json.NET serialization
 * can read and write.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Claims.Services.FormBuilder.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixrerio.Data.Forms
{
	[DataContract]
	public class FormMetaData
	{
		[DataMember]
		public string Id { get; set; }

		[DataMember]
		public TranslatableTextDTO Name { get; set; }

		[DataMember]
		public TranslatableTextDTO Description { get; set; }

		[DataMember]
		public string ActiveVersionId { get; set; }

		[DataMember]
		public int CompatibilityNumber { get; set; }

		[DataMember]
		public DateTime? LastPublishedOn { get; set; }

		/// <summary>
		/// Json.NET puts any JSON property with no matching member here and writes it back on save,
		/// so unknown fields are kept.
		/// </summary>
		[JsonExtensionData]
		private IDictionary<string, JToken> _additionalData;
	}
}
