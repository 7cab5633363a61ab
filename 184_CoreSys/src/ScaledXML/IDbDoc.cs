/*
 * Contract for a document read from and written to zip bytes.
 */
using System;

namespace Core.Sys.ScaledXML
{
	public interface IDbDoc
	{
		ZipCentralHeader OriginalZipHeader { get; set; }
		
		bool LoadZip(byte[] bytes);

		bool SaveZip(out Byte[] bytes);

		string InternalFilename { get; }
	}
}
