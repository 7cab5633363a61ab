/*
 * Root of the response tree: a form name, a completion flag and groups keyed by string.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Responses.Data
{
	public class FormResponseDTO
	{
		public bool IsCompleted { get; set; }
		public string Name { get; set; }
		public Dictionary<string, ResponseGroupDTO> Groups { get; set; }
	}
}
