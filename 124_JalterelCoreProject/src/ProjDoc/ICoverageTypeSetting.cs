/*
 * A coverage selection flag with its read-only set of print filters.
 */
using System.Xml.Serialization;

namespace Jalterel.Core.Project.ProjDoc
{
	public interface ICoverageTypeSetting
	{
		bool CoverageSelect { get; set; }
		ICoveragePrintFilters CoveragePrintFilters { get; }
	}
}
