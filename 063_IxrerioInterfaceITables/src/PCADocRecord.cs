/*
 * Pairs a type and a code with a multi-language text document.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	public class PCADocRecord
	{
		public string Type { get; set; }

		public string Code { get; set; }

		public MultLangTextDoc Doc { get; set; }
	}
}
