/*
 * Declares importing a Document under an import ID, returning a 64-bit value.
 */
using System;
using Core.Sys.ScaledXML;
using NodaTime;

namespace Core.Busi
{
	public interface IPIData {
		Int64 ImportPIDataToPITab(Document roof, int importID);
	}
}
