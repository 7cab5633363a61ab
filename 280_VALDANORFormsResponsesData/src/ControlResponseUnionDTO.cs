/*
 * Holds one control's answer, with typed slots for text, number, date, blob, a single option,
 * several options and attachments, plus whether the control was shown.
 */
using System;
using System.Collections.Generic;

namespace VALDANOR.Forms.Responses.Data
{
	public class ControlResponseUnionDTO
	{
		public string ControlId { get; set; }
		public bool IsShown { get; set; }
		public string TextValue { get; set; }
		public double? DoubleValue { get; set; }
		public DateTime? DateValue { get; set; }
		public string BlobValue { get; set; }
		
		// Thumb
		public string FormatType { get; set; }
		
		// Slider
		public string Component { get; set; }
		
		// Currency
		public string CurrencyType { get; set; }

		/// <summary>
		/// Nothing here stops several value slots from being filled at once.
		/// </summary>
		public OptionResponseDTO SingleOptionValue { get; set; }
		public List<OptionResponseDTO> MultipleOptionsValue { get; set; }
		public List<AttachmentResponseDTO> AttachmentsValue { get; set; }
	}
}
