/*
 * The general loss report header: report number, attention line, and final, supplement and
 * reinspection flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IGLAdminDoc
	{
        bool IsFinal { get; set; }
        bool IsSupplement { get; set; }
        int ReportNumber { get; set; }
        string Attention { get; set; }
        bool IsReinspection { get; set; }
    }
}
